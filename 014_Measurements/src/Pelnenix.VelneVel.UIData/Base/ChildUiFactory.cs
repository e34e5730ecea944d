/*
 * Creates child UI objects by having the injected container resolve TUi, with the entity and the
 * parent UI object as its resolve arguments.
 */
using Pelnenix.VelneVel.Tools.Contract;

namespace Pelnenix.VelneVel.UIData.Base
{
    public class ChildUiFactory<TUi> : IChildUiFactory<TUi>
    {
        private readonly IContainer _container;

        public ChildUiFactory(IContainer container)
        {
            _container = container;
        }

        public TUi Create<TEntity, TParentUi>(TEntity entity, TParentUi parentUi)
        {
            return _container.Resolve<TUi, TEntity, TParentUi>(entity, parentUi);
        }
    }
}
