// Stand-in for Prism.Ioc (Prism.Core 7 / Prism.Forms): IContainerRegistry, IContainerProvider, IPlatformInitializer and
// their generic forms, including RegisterForNavigation.
using System;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        void RegisterInstance(Type type, object instance);

        void RegisterSingleton(Type from, Type to);

        void Register(Type from, Type to);

        void Register(Type from, Type to, string name);
    }

    public interface IContainerProvider
    {
        object Resolve(Type type);

        object Resolve(Type type, string name);
    }

    // The platform head's registrations, made before the application's own RegisterTypes.
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }

    public static class ContainerExtensions
    {
        public static void RegisterInstance<TInterface>(this IContainerRegistry registry, TInterface instance) =>
            registry.RegisterInstance(typeof(TInterface), instance);

        public static void RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom =>
            registry.RegisterSingleton(typeof(TFrom), typeof(TTo));

        public static void Register<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom =>
            registry.Register(typeof(TFrom), typeof(TTo));

        // The page is created for the segment "name" (default: the page's class name).
        public static void RegisterForNavigation<TView>(this IContainerRegistry registry, string name = null) where TView : Page =>
            RegisterForNavigation(registry, typeof(TView), name);

        // As above, with the page's view model given instead of found by the naming convention.
        public static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry registry, string name = null)
            where TView : Page where TViewModel : class
        {
            ViewModelLocator.Register(typeof(TView), typeof(TViewModel));
            RegisterForNavigation(registry, typeof(TView), name);
        }

        private static void RegisterForNavigation(IContainerRegistry registry, Type view, string name)
        {
            name = string.IsNullOrWhiteSpace(name) ? view.Name : name;
            Navigation.PageNavigationService.PageTypes[name] = view;
            registry.Register(typeof(object), view, name);
        }

        public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));
    }
}
