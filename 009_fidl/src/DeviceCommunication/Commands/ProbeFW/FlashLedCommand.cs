// Lets the pen's LED flash once in the given colour (0xd2, arguments red, green, blue).
using System.Drawing;
using System.Threading.Tasks;
using DeviceCommunication.Ble;
using DeviceCommunication.Contract;

namespace DeviceCommunication.Commands.ProbeFW
{
    public class FlashLedCommand : DeviceCommandBase
    {
        private readonly ICrcSender _crcSender;
        private readonly Color _color;

        public FlashLedCommand(ICrcSender crcSender, Color color)
        {
            _crcSender = crcSender;
            _color = color;
        }

        protected override async Task InternExecuteAsync(IHardwareDevice device)
        {
            await _crcSender.SendWithCrc(100, device, CommunicationCommands.PerformLedPulseWithGivenRgBColor, new[] { _color.R, _color.G, _color.B }, 0);
        }
    }
}
