/*
 * Contract for building a TUi from an entity and its parent UI object.
 */
namespace Pelnenix.VelneVel.UIData.Base
{
    public interface IChildUiFactory<TUi>
    {
        TUi Create<TEntity, TParentUi>(TEntity dependency, TParentUi parentUi);
    }
}
