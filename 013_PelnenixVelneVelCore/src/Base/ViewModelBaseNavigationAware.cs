/*
 * Base for view models that take part in Prism navigation. It holds the injected navigation
 * service and exposes back and service-menu commands, both of which pop one page off the
 * navigation stack. Subclasses get empty hooks to override, plus helpers that pull the first
 * parameter of a wanted type out of the navigation parameters.
 */
using System.Collections.Generic;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Prism.Commands;
using Prism.Navigation;

namespace Pelnenix.VelneVel.Core.Base.Prism
{
    public abstract class ViewModelBaseNavigationAware : ViewModelBase, INavigationAware
    {
        public INavigationService NavigationService { get; }

        protected ViewModelBaseNavigationAware(INavigationService navigationService)
        {
            NavigationService = navigationService;
            NavigateBackCommand = new DelegateCommand(OnNavigateBackCommandExecuted);
            NavigateServiceMenuCommand = new DelegateCommand(OnNavigateToServiceMenu);
        }

        public virtual void OnNavigatedFrom(NavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedTo(NavigationParameters parameters)
        {
        }

        public virtual void OnNavigatingTo(NavigationParameters parameters)
        {
        }

        /// <summary>
        /// Returns the first parameter value that is a TNavObject, whatever its key, or null if
        /// none matches; the class constraint lets null signal a miss.
        /// </summary>
        protected TNavObject TryGetObjectFromNavigationContext<TNavObject>(NavigationParameters navigationContext) where TNavObject : class
        {
            foreach (var navParam in navigationContext)
            {
                if (navParam.Value is TNavObject navObj)
                {
                    return navObj;
                }
            }
            return null;
        }

        /// <summary>
        /// Works for value types too and writes a debug line on a miss, then returns default, for
        /// example 0 for int, which can't be told apart from a real 0.
        /// </summary>
        protected TNavObject GetObjectFromNavigationContext<TNavObject>(NavigationParameters navigationContext)
        {
            foreach (KeyValuePair<string, object> navParam in navigationContext)
            {
                if (navParam.Value is TNavObject navObj)
                {
                    return navObj;
                }
            }

            LogManager.DebugWriteLine($"{typeof(TNavObject)} was not part of the NavigationParameters!");
            return default(TNavObject);
        }

        /// <summary>
        /// The parameter factory is optional and passed through as null when omitted.
        /// </summary>
        protected NavigateCommand CreateNavigationCommand(string viewName, System.Func<NavigationParameters> getNavParams = null)
        {
            return new NavigateCommand(NavigationService, viewName, getNavParams);
        }

        #region Navigate Back

        public DelegateCommand NavigateBackCommand { get; }

        /// <summary>
        /// Declared async void because DelegateCommand takes a void-returning handler; the result
        /// of GoBackAsync is discarded.
        /// </summary>
        private async void OnNavigateBackCommandExecuted()
        {
            await NavigationService.GoBackAsync();
        }
        #endregion

        /// <summary>
        /// Navigate back to service menu (ie dialog where standard functions are implemented) 
        /// </summary>
        public DelegateCommand NavigateServiceMenuCommand { get; }

        private async void OnNavigateToServiceMenu()
        {
            await NavigationService.GoBackAsync();
        }
    }
}
