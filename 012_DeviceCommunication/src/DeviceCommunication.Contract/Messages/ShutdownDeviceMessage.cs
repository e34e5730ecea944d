/*
 * Names the pen device to be shut down; the device is fixed at construction.
 */
namespace DeviceCommunication.Contract.Messages
{
    public class ShutdownDeviceMessage
    {
        public IPenDevice PenDevice { get; }

        public ShutdownDeviceMessage(IPenDevice penDevice)
        {
            PenDevice = penDevice;
        }
    }
}
