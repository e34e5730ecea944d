/*
 * Announces that a pen device connected and carries the device object itself.
 */
namespace DeviceCommunication.Contract.Messages
{
    public class DeviceConnectedMessage
    {
        public IPenDevice Device { get; }

        public DeviceConnectedMessage(IPenDevice device)
        {
            Device = device;
        }

        public override string ToString()
        {
            // Reads Device.Name, so a null device throws here rather than in the constructor.
            return "Device " + Device.Name + " connected";
        }
    }
}
