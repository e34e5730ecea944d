/*
 * An immutable result that pairs a success flag with error text, both fixed by the constructor.
 */
using Pelnenix.VelneVel.Tools.Contract;

namespace Pelnenix.VelneVel.Tools.Impl
{
    public class ReturnValue : IReturnValue
    {
        public ReturnValue(bool success, string error)
        {
            Success = success;
            Error = error;
        }
        public bool Success { get; }
        public string Error { get; }
    }
}
