/*
 * Adapts a Unity container to the program's IContainer interface, forwarding each resolve call to
 * it.
 */
using Pelnenix.VelneVel.Tools.Contract;
using Unity;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public class UnityContainerWrapper : IContainer
    {
        private readonly Unity.IUnityContainer _unityContainer;

        public UnityContainerWrapper(Unity.IUnityContainer unityContainer)
        {
            _unityContainer = unityContainer;
        }

        public T Resolve<T>()
        {
            return _unityContainer.Resolve<T>();
        }

        /// <summary>
        /// Each DependencyOverride supplies the given instance for dependencies of that type during
        /// this one resolve only, in place of what the container would build. The two-argument
        /// overload does the same for two types.
        /// </summary>
        public TToResolve Resolve<TToResolve, TDependency>(TDependency dependency)
        {
            var res = new Unity.Resolution.DependencyOverride<TDependency>(dependency);
            return _unityContainer.Resolve<TToResolve>(res);
        }

        public TToResolve Resolve<TToResolve, TDependency1, TDependency2>(TDependency1 dependency1, TDependency2 dependency2)
        {
            var res1 = new Unity.Resolution.DependencyOverride<TDependency1>(dependency1);
            var res2 = new Unity.Resolution.DependencyOverride<TDependency2>(dependency2);
            return _unityContainer.Resolve<TToResolve>(res1, res2);
        }
    }
}
