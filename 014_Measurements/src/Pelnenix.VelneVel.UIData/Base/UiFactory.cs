/*
 * Creates UI objects by having the injected container resolve T with the given id as its single
 * resolve argument.
 */
using Pelnenix.VelneVel.Tools.Contract;

namespace Pelnenix.VelneVel.UIData.Base
{
    public class UiFactory : IUiFactory
    {
        private readonly IContainer _container;

        public UiFactory(IContainer container)
        {
            _container = container;
        }

        public T Create<T>(int id)
        {
            return _container.Resolve<T, int>(id);
        }
    }
}
