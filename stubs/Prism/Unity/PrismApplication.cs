// Stand-in for Prism.Unity.PrismApplication (Prism.Unity.Forms 7): builds the Unity container, registers Prism's services,
// the platform's and the application's types, wires view models with a navigation service bound to their page,
// then calls OnInitialized.
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Unity;
using Unity.Resolution;
using Xamarin.Forms;

namespace Prism.Unity
{
    public abstract class PrismApplication : Application
    {
        protected PrismApplication(IPlatformInitializer platformInitializer = null)
        {
            var unity = new UnityContainer();
            var container = new UnityContainerExtension(unity);
            Container = container;
            ViewModelLocator.ViewModelFactory = (view, type) => view is Page page
                ? unity.Resolve(type, new DependencyOverride(typeof(INavigationService), CreateNavigationService(page)))
                : unity.Resolve(type);

            container.RegisterInstance(typeof(IContainerProvider), container);
            container.Register(typeof(INavigationService), typeof(PageNavigationService));
            container.RegisterSingleton(typeof(IPageDialogService), typeof(PageDialogService));
            platformInitializer?.RegisterTypes(container);
            RegisterTypes(container);

            NavigationService = CreateNavigationService(null);
            OnInitialized();
        }

        public IContainerProvider Container { get; }

        // The application's navigation service: bound to no page, it navigates from the MainPage.
        protected INavigationService NavigationService { get; set; }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();

        private INavigationService CreateNavigationService(Page page) => new PageNavigationService(Container) { Page = page };
    }
}
