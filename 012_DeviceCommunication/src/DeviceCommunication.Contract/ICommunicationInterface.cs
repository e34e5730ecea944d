/*
 * Defines the byte-level link to a device: fire-and-forget writes, timed receives, combined
 * send-and-receive calls, and polling for queued messages.
 */
using System.Threading.Tasks;

namespace DeviceCommunication.Contract
{
    public interface ICommunicationInterface
    {
        Task<byte[]> ReceiveWithTimeout(int timeout, int nReceiveBytes = 1);
        Task<byte[]> SendReceiveWithTimeout(int timeout, byte[] msg, int nReceiveBytes);

        void Write(byte[] msg);

        /// <summary>
        /// Follows the Try pattern: the return value tells whether a message was available, and msg
        /// holds its bytes.
        /// </summary>
        bool GetMessage(out byte[] msg);
    }
}
