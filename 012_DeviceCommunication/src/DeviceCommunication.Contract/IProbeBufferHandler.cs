/*
 * Reads the probe buffer over a communication interface and gets its CRC16, so a read can be
 * compared with the device's checksum.
 */
using System.Threading.Tasks;

namespace DeviceCommunication.Contract
{
    public interface IProbeBufferHandler
    {
        Task<byte[]> ReadProbeBuffer(ICommunicationInterface communicationInterface);

        Task<ushort> GetProbeBufferFileCrc16(ICommunicationInterface communicationInterface);
    }

}
