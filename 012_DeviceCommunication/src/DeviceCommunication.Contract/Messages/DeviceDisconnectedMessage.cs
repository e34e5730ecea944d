/*
 * Carries only the disconnected device's name, not the device object.
 */
namespace DeviceCommunication.Contract.Messages
{
    public class DeviceDisconnectedMessage
    {
        public string Name { get; }

        public DeviceDisconnectedMessage(string name)
        {
            Name = name;
        }
    }
}
