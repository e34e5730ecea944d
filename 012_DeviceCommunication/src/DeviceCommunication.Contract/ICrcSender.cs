/*
 * Sends a one-byte command, with optional argument bytes, over a communication interface using a
 * CRC, then awaits the expected number of reply argument bytes within a timeout.
 */
using System.Threading.Tasks;

namespace DeviceCommunication.Contract
{
    public interface ICrcSender
    {
        Task<byte[]> SendWithCrc(int timeout, ICommunicationInterface communicationInterface, byte cmd, byte[] sndArgs, ushort nbRcvArgs);

        /// <summary>
        /// Overload for commands without arguments; with the default of zero, no reply argument
        /// bytes are expected.
        /// </summary>
        Task<byte[]> SendWithCrc(int timeout, ICommunicationInterface communicationInterface, byte cmd, ushort nbRcvArgs = 0);
    }
}
