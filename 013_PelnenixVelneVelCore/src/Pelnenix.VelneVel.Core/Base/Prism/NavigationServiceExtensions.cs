/*
 * Wraps Prism navigation with debug logging and error tracking, and reads whether a navigation was
 * a back navigation.
 */
using System.Linq;
using System.Threading.Tasks;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Prism.Navigation;

namespace Pelnenix.VelneVel.Core.Base.Prism
{
    public static class NavigationServiceExtensions
    {
        public static Task FiNavigateAsync(this INavigationService navigationService, string name, NavigationParameters parameters = null)
        {
            // The start entry is written before the call, so it appears even when the navigation
            // later faults.
            LogManager.DebugWriteLine($"Navigation to \"{name}\" started");
            var task = navigationService.NavigateAsync(name, parameters);
            // The continuation only records faults; the caller still gets the original task and
            // sees the same exception when awaiting it.
            task.ContinueWith(t =>
            {
                if (t.IsFaulted)
                    LogManager.TrackError(t.Exception);
            });
            return task;
        }
        
        public static Task FiNavigateBackAsync(this INavigationService navigationService, NavigationParameters parameters = null, bool? useModalNavigation = null)
        {
            LogManager.DebugWriteLine("Navigation back started");
            var task = navigationService.GoBackAsync(parameters, useModalNavigation);
            task.ContinueWith(t =>
            {
                if (t.IsFaulted)
                    LogManager.TrackError(t.Exception);
            });
            return task;
        }

        /// <summary>
        /// Prüft ob eine Rückwärtsnavigation ausgeführt wurde.
        /// </summary>
        public static bool IsBackNav(this NavigationParameters parameters)
        {
            // Takes the first NavigationMode among Prism's internal parameters. Null parameters or
            // a missing mode entry compare unequal to Back, giving false.
            return parameters?.InternalParameters.Values.OfType<NavigationMode?>().FirstOrDefault() == NavigationMode.Back;
        }
    }
}
