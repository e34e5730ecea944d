/*
 * A command object that runs asynchronously against a given hardware device, the kind that
 * IHardwareDevice.ExecuteCommandAsync accepts.
 */
using System.Threading.Tasks;

namespace DeviceCommunication.Contract
{
    public interface IDeviceCommand
    {
        Task ExecuteAsync(IHardwareDevice fiBleDevice);
    }
}
