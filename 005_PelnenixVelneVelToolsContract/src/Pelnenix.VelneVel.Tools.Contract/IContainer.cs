/*
 * Resolves an instance of a requested type, optionally building it from one or two typed
 * dependency values.
 */
namespace Pelnenix.VelneVel.Tools.Contract
{
    public interface IContainer
    {
        T Resolve<T>();
        TToResolve Resolve<TToResolve, TDependency>(TDependency dependency);
        TToResolve Resolve<TToResolve, TDependency1, TDependency2>(TDependency1 dependency1, TDependency2 dependency2);
    }
}
