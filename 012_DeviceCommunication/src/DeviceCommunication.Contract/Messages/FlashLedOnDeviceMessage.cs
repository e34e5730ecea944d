/*
 * Carries a System.Drawing color for an LED flash on the device.
 */
using System.Drawing;

namespace DeviceCommunication.Contract.Messages
{
    public class FlashLedOnDeviceMessage
    {
        public Color Color { get; }

        public FlashLedOnDeviceMessage(Color color)
        {
            Color = color;
        }
    }
}
