/*
 * Adds navigation awareness to the view-model base. It keeps the injected navigation service for
 * subclasses, and it logs a tracking event with the runtime type name whenever a page is navigated
 * to or away from.
 */
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Prism.Navigation;

namespace Pelnenix.VelneVel.Core.Base.Prism
{
    public class ViewModelBaseNavigationAware : ViewModelBase, INavigationAware
    {
        protected readonly INavigationService NavigationService;

        public ViewModelBaseNavigationAware(INavigationService navigationService) : base()
        {
            this.NavigationService = navigationService;
        }

        /// <summary>
        /// Overrides should call base so that the navigation event is still logged.
        /// </summary>
        public virtual void OnNavigatedFrom(NavigationParameters parameters)
        {
            LogManager.TrackEvent("ONNavigateFrom " + this.GetType());
        }

        public virtual void OnNavigatedTo(NavigationParameters parameters)
        {
            LogManager.TrackEvent("ONNavigateTo " + this.GetType());

        }
    }
}
