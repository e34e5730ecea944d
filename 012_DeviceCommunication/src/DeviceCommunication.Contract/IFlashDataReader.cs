/*
 * Reads a file from device flash, selected by a command byte and a size, and fetches its CRC16 so
 * the bytes read can be checked.
 */
using System.Threading.Tasks;

namespace DeviceCommunication.Contract
{
    public interface IFlashDataReader
    {
        Task<byte[]> ReadFile(ICommunicationInterface communicationInterface,  byte cmd, int size);
        /// <summary>
        /// Here size is a short, unlike the int taken by ReadFile, so callers must narrow larger
        /// sizes.
        /// </summary>
        Task<ushort> GetFileCrc16(ICommunicationInterface communicationInterface, byte cmd, short size);
    }
}
