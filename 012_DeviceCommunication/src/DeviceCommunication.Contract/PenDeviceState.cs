/*
 * Lists the connection states returned by the State properties of both pen devices and hardware
 * devices.
 */
namespace DeviceCommunication.Contract
{
    public enum PenDeviceState
    {
        Disconnected,
        Connecting,
        Connected,
        Limited
    }
}
