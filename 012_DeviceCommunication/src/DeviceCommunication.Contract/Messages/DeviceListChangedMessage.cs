/*
 * Pairs a hardware device with whether it was added to or removed from the device list.
 */
namespace DeviceCommunication.Contract.Messages
{
    public class DeviceListChangedMessage
    {
        /// <summary>
        /// The setter is private and only the constructor assigns it, so the value stays fixed
        /// after construction.
        /// </summary>
        public IHardwareDevice Device { get; private set; }
        public DeviceListChangingType ChangingType { get; }

        public DeviceListChangedMessage(IHardwareDevice device, DeviceListChangingType changingType)
        {
            Device = device;
            ChangingType = changingType;
        }

    }
}
