/*
 * Builds an IPenDevice from a hardware device asynchronously, taking a callback that receives that
 * pen device on disconnect.
 */
namespace DeviceCommunication.Contract
{
    public interface IDeviceHandler
    {
        void StopListening();

        System.Threading.Tasks.Task<IPenDevice> CreateDeviceAsync(IHardwareDevice device, System.Action<IPenDevice> disconnectCallback);
    }
}
