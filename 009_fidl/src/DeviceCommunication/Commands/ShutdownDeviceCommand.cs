/*
 * Sends code 0xc4 with the value 100 through the CRC sender and discards any reply. The method
 * itself never sets State.
 */
using System.Threading.Tasks;
using DeviceCommunication.Contract;

namespace DeviceCommunication.Commands
{
    public class ShutdownDeviceCommand : DeviceCommandBase
    {
        private readonly ICrcSender _crcSender;

        public ShutdownDeviceCommand(ICrcSender crcSender)
        {
            _crcSender = crcSender;
        }

        protected override async Task InternExecuteAsync(IHardwareDevice device)
        {
            await _crcSender.SendWithCrc(100, device, 0xc4);
        }
    }
}
