/*
 * Names the device models that a hardware device can be set to through its DeviceModel property.
 */
namespace DeviceCommunication.Contract
{
    public enum DeviceModel
    {
        Pen1,
        FidlPen
    }
}
