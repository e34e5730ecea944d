/*
 * Tells subscribers whether a hardware device was added to or removed from the device list.
 */
namespace DeviceCommunication.Contract
{
    public enum DeviceListChangingType
    {
        DeviceAdded,
        DeviceRemoved
    }
}
