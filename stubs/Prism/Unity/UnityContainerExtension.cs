// Stand-in for Prism.Unity.UnityContainerExtension (Prism.Unity.Forms): the Prism container calls handed on to Unity.
using System;
using Prism.Ioc;
using Unity;

namespace Prism.Unity
{
    public class UnityContainerExtension : IContainerProvider, IContainerRegistry
    {
        public UnityContainerExtension(IUnityContainer container)
        {
            Instance = container;
        }

        public IUnityContainer Instance { get; }

        public void RegisterInstance(Type type, object instance) => Instance.RegisterInstance(type, instance);

        public void RegisterSingleton(Type from, Type to) => Instance.RegisterSingleton(from, to);

        public void Register(Type from, Type to) => Instance.RegisterType(from, to);

        public void Register(Type from, Type to, string name) => Instance.RegisterType(from, to, name);

        public object Resolve(Type type) => Instance.Resolve(type);

        public object Resolve(Type type, string name) => Instance.Resolve(type, name);
    }
}

namespace Prism.Unity
{
    using global::Unity;
    using Prism.Ioc;

    // Prism.Unity's way to the Unity container behind Prism's registry and provider.
    public static class PrismIocExtensions
    {
        public static IUnityContainer GetContainer(this IContainerRegistry containerRegistry) => ((UnityContainerExtension)containerRegistry).Instance;

        public static IUnityContainer GetContainer(this IContainerProvider containerProvider) => ((UnityContainerExtension)containerProvider).Instance;
    }
}
