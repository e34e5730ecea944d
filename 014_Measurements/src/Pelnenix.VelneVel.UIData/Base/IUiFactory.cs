/*
 * Contract for creating a UI object of any type from an integer id.
 */
namespace Pelnenix.VelneVel.UIData.Base
{
    public interface IUiFactory
    {
        T Create<T>(int id);
    }
}
