/*
 * Hands one message to a subscription and returns a bool; the message type is contravariant.
 */
namespace Pelnenix.VelneVel.Tools.Contract
{
    public interface ISubscription<in TMessage>
    {
        bool Apply(TMessage message);
    }
}
