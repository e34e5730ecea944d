/*
 * Contract for objects that offer a parameterless Save call.
 */
namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public interface ISaveOnDisappear
    {
        void Save();
    }
}
