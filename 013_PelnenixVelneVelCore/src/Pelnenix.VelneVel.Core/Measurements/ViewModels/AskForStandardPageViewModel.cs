/*
 * A page view model that edits one standard value and returns it to whoever opened the page. The
 * starting value, a SemaphoreSlim and a save callback all arrive in the navigation parameters when
 * the page is shown, and the unit shown beside the value comes from the calculation service. When
 * the page is left, the current value goes to the callback and then the semaphore is released. A
 * caller waiting on that semaphore therefore resumes only after the value has been handed back.
 */
using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.Core.Base;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Prism.Events;
using Prism.Navigation;
using System;
using System.Threading;
using Xamarin.Forms;
using Pelnenix.VelneVel.Core.Infrastructure;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
    public class AskForStandardPageViewModel : ViewModelBaseNavigationAware
    {
        #region constructors and destructors

        public AskForStandardPageViewModel(INavigationService navigationService,
                                            ICalculationService calculationService) : base(navigationService)
        {
            _calculationService = calculationService;
        }

        #endregion

        #region fields

        private readonly ICalculationService _calculationService;

        private double _standardValue;
        private string _unit;
        /// <summary>
        /// Supplied by the opener through the navigation parameters and released once when this
        /// page is left; it may be absent.
        /// </summary>
        private SemaphoreSlim _closedSemaphore;

        /// <summary>
        /// Receives the final StandardValue on leaving the page; it is called without a null check,
        /// so the opener must pass one.
        /// </summary>
        private Action<double> _saveAction;

        #endregion

        #region properties
        public double StandardValue
        {
            set { SetProperty(ref _standardValue, value); }
            get { return _standardValue; }
        }

        public string Unit
        {
            set { SetProperty(ref _unit, value); }
            get { return _unit; }
        }

        #endregion

        #region methods (PageLifecycle)
        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            StandardValue = GetObjectFromNavigationContext<double>(parameters);
            _closedSemaphore = GetObjectFromNavigationContext<SemaphoreSlim>(parameters);
            _saveAction = GetObjectFromNavigationContext<Action<double>>(parameters);
            // The unit is looked up again on each visit, so it follows the calculation service's
            // current setting.
            Unit = BasisMasseinheitHelper.GetUnit(_calculationService);
            LogManager.DebugWriteLine($"Vorabwert={StandardValue}");
        }

        public override void OnNavigatedFrom(NavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            LogManager.DebugWriteLine($"Rueckgabe={StandardValue}");
            // The callback runs before the release below, so a caller woken by the semaphore
            // already sees the saved value.
            _saveAction(StandardValue);

            _closedSemaphore?.Release();
        }
        #endregion
    }
}
