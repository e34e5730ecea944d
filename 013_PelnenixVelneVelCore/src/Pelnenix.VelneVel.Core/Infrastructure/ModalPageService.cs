/*
 * Shows a selection page and waits for the user's choice. Show navigates to "ModalPage" with the
 * title, the items, a shared semaphore and a callback that stores the selected item. It then waits
 * on the semaphore until the page releases it, and returns what the callback stored, or null if
 * nothing was chosen.
 */
using Pelnenix.VelneVel.Core.Base.Prism;
using Prism.Navigation;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public class ModalPageService : IModalPageService
    {
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Initial count 0 and maximum 1: WaitAsync blocks until a release, and a second Release
        /// before any wait throws SemaphoreFullException.
        /// </summary>
        private readonly SemaphoreSlim _modalDialogClosedSemaphore = new SemaphoreSlim(0, 1);

        public ModalPageService(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public async Task<string> Show(string title, IEnumerable<string> items)
        {
            string returnValue = null;
            NavigationParameters parameters = CreateNavigationParams(title, items, _modalDialogClosedSemaphore,
                                                                     (string selectedItem) => returnValue = selectedItem);

            await _navigationService.FiNavigateAsync("ModalPage", parameters);
            await _modalDialogClosedSemaphore.WaitAsync();
            return returnValue;
        }

        private static NavigationParameters CreateNavigationParams(string title, IEnumerable<string> items,
                                                                   SemaphoreSlim modalDialogClosedSemaphore,
                                                                   Action<string> action)
        {
            var p = new NavigationParameters();
            // These key strings are the contract with the page that receives the parameters.
            p.Add("title", title);
            p.Add("items", items);
            p.Add("ClosedSemaphore", modalDialogClosedSemaphore);
            p.Add("SaveFunction", action);
            return p;
        }
    }
}
