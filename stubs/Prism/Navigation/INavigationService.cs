// Stand-in for Prism.Navigation.INavigationService, INavigationAware and NavigationMode (Prism.Forms 7.0).
using System.Threading.Tasks;

namespace Prism.Navigation
{
    public interface INavigationService
    {
        Task NavigateAsync(string name, NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);

        Task<bool> GoBackAsync(NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);
    }

    public interface INavigationAware
    {
        void OnNavigatedFrom(NavigationParameters parameters);

        void OnNavigatedTo(NavigationParameters parameters);

        void OnNavigatingTo(NavigationParameters parameters);
    }

    /// <summary>
    /// Prism's NavigationMode also has Forward and Refresh; only these two exist here.
    /// </summary>
    public enum NavigationMode
    {
        Back,
        New,
    }
}
