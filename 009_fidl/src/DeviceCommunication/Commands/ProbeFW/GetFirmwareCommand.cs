// Asks the pen for its firmware version (GetPicoPenInfo, 0x10): two bytes, little endian.
using System.Threading.Tasks;
using DeviceCommunication.Ble;
using DeviceCommunication.Contract;

namespace DeviceCommunication.Commands.ProbeFW
{
    public class GetFirmwareCommand : DeviceCommandBase
    {
        private readonly ICrcSender _crcSender;

        public GetFirmwareCommand(ICrcSender crcSender)
        {
            _crcSender = crcSender;
        }

        public int FirmwareVersion { get; private set; }

        protected override async Task InternExecuteAsync(IHardwareDevice device)
        {
            var data = await _crcSender.SendWithCrc(1000, device, CommunicationCommands.GetPicoPenInfo, 2);
            // Little endian: bytes 0x70, 0x00 give 112. A null or short reply makes the indexing
            // throw, and DeviceCommandBase then sets State to Failed.
            FirmwareVersion = data[0] | data[1] << 8;
            Log($"firmware version {FirmwareVersion}");
        }
    }
}
