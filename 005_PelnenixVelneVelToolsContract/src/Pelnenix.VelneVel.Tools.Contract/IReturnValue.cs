/*
 * Reports an operation's outcome as a success flag plus error text.
 */
namespace Pelnenix.VelneVel.Tools.Contract
{
    public interface IReturnValue
    {
        bool Success { get; }

        string Error { get; }
    }
}
