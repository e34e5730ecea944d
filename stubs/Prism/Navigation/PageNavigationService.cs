// Stand-in for Prism.Navigation.PageNavigationService (Prism.Forms 7): navigates Prism URIs ("A/B?x=1", absolute "/A/B")
// through NavigationPage and MasterDetailPage containers, pushes other pages (popups too) onto the NavigationPage of the
// page it is bound to, else modally, and calls INavigationAware and IDestructible on the pages' own view models.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.AppModel;
using Prism.Common;
using Prism.Ioc;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public class PageNavigationService : INavigationService, IPageAware
    {
        // Page type per navigation name (RegisterForNavigation).
        internal static readonly ConcurrentDictionary<string, Type> PageTypes = new ConcurrentDictionary<string, Type>();

        private readonly IContainerProvider _container;

        public PageNavigationService(IContainerProvider container)
        {
            _container = container;
        }

        public Page Page { get; set; }

        /// <summary>
        /// animated is ignored here, so pushes and pops use the Xamarin.Forms default animation,
        /// while Prism passes the flag on.
        /// </summary>
        public Task NavigateAsync(string name, NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            var segments = new Queue<string>(name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
            var current = name.StartsWith("/") ? null : Page ?? Application.Current.MainPage;
            return Navigate(current, segments, parameters, useModalNavigation);
        }

        public async Task<bool> GoBackAsync(NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            var page = Page ?? Application.Current.MainPage;
            var navigationPage = page?.Parent as NavigationPage;
            Page popped, previous;
            // No IConfirmNavigation check runs before the pop, unlike Prism, which can cancel
            // going back through it.
            if (!(useModalNavigation ?? navigationPage == null))
            {
                if (navigationPage == null || navigationPage.Navigation.NavigationStack.Count < 2) return false;
                popped = await navigationPage.PopAsync();
                previous = navigationPage.CurrentPage;
            }
            else
            {
                if (page == null || page.Navigation.ModalStack.Count == 0) return false;
                popped = await page.Navigation.PopModalAsync();
                previous = Shown(page.Navigation.ModalStack.LastOrDefault() ?? Application.Current.MainPage);
            }
            var segmentParameters = SegmentParameters(null, parameters, NavigationMode.Back);
            Call(popped, vm => vm.OnNavigatedFrom(segmentParameters));
            Call(previous, vm => vm.OnNavigatedTo(segmentParameters));
            Destroy(popped);
            return true;
        }

        private async Task Navigate(Page current, Queue<string> segments, NavigationParameters parameters, bool? useModalNavigation)
        {
            if (segments.Count == 0) return;
            var segment = segments.Dequeue();
            var name = segment.Split('?')[0];
            var segmentParameters = SegmentParameters(segment, parameters, NavigationMode.New);
            if (!PageTypes.ContainsKey(name))
                throw new InvalidOperationException($"No page is registered for navigation under the name \"{name}\".");

            var page = (Page)_container.Resolve(typeof(object), name);
            if (ViewModelLocator.GetAutowireViewModel(page) == null) ViewModelLocator.SetAutowireViewModel(page, true);
            Call(page, vm => vm.OnNavigatingTo(segmentParameters));

            Page from;
            var removed = new List<Page>();
            if (current == null)
            {
                from = Page ?? Application.Current.MainPage;
                removed.Add(Application.Current.MainPage);
                Application.Current.MainPage = page;
            }
            else if (current is MasterDetailPage md)
            {
                from = md.Detail;
                removed.Add(md.Detail);
                md.Detail = page;
                md.IsPresented = false;
            }
            else if (current is NavigationPage nav)
            {
                // The segment after a NavigationPage becomes its only page.
                from = nav.CurrentPage;
                removed.AddRange(nav.Navigation.NavigationStack);
                await nav.PushAsync(page);
                foreach (var old in removed) nav.RemovePage(old);
                useModalNavigation = false;
            }
            else
            {
                from = current;
                if (useModalNavigation != true && current.Parent is NavigationPage parent) await parent.PushAsync(page);
                else await current.Navigation.PushModalAsync(page);
            }

            await Navigate(page, segments, parameters, useModalNavigation);
            Call(Shown(from), vm => vm.OnNavigatedFrom(segmentParameters));
            Call(page, vm => vm.OnNavigatedTo(segmentParameters));
            foreach (var old in removed) Destroy(old);
        }

        // The query of the segment, then the given parameters, and the navigation mode.
        private static NavigationParameters SegmentParameters(string segment, NavigationParameters parameters, NavigationMode mode)
        {
            var index = segment?.IndexOf('?') ?? -1;
            var result = new NavigationParameters(index < 0 ? null : segment.Substring(index));
            foreach (var pair in parameters ?? new NavigationParameters()) result.Add(pair.Key, pair.Value);
            result.InternalParameters["__NavigationMode"] = mode;
            return result;
        }

        // The page that shows when this one is on top (through its containers to their current page).
        private static Page Shown(Page page) =>
            page is NavigationPage nav ? Shown(nav.CurrentPage) : page is MasterDetailPage md ? Shown(md.Detail) : page;

        /// <summary>
        /// Only the view model that autowiring gave the page is called, the same as in Destroy,
        /// while Prism invokes both the page itself and its BindingContext.
        /// </summary>
        private static void Call(Page page, Action<INavigationAware> action)
        {
            if (page != null && ViewModelLocator.ViewModelOf(page) is INavigationAware aware) action(aware);
        }

        // Tells the view models of the page and of the pages it holds that the page is gone.
        private static void Destroy(Page page)
        {
            if (page == null) return;
            if (page is NavigationPage nav) foreach (var child in nav.Navigation.NavigationStack) Destroy(child);
            if (page is MasterDetailPage md) { Destroy(md.Master); Destroy(md.Detail); }
            if (ViewModelLocator.ViewModelOf(page) is IDestructible destructible) destructible.Destroy();
        }
    }
}
