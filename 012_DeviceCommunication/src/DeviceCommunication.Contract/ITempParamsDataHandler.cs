/*
 * Reads temperature parameter data over a communication interface and gets its CRC16, so the bytes
 * read can be verified.
 */
using System.Threading.Tasks;

namespace DeviceCommunication.Contract
{
    public interface ITempParamsDataHandler
    {
        Task<byte[]> ReadTempParamsData(ICommunicationInterface communicationInterface);

        Task<ushort> GetTempParamsFileCrc16(ICommunicationInterface communicationInterface);
    }

}
