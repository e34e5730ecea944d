/*
 * Coordinates finding and connecting pen devices: scanning discovers hardware devices, connecting
 * one makes it the current IPenDevice, and virtual hardware devices can be added beside real ones.
 */
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace DeviceCommunication.Contract
{
    public interface IDeviceManager
    {
        IPenDevice CurrentDevice { get; }
        bool IsConnected { get; }
        
        Task ScanForDevicesAsync();
        
        Task<bool> ConnectToDeviceAsync(IHardwareDevice device);
        void AddVirtualDevice(IHardwareDevice hardwareDevice);

        /// <summary>
        /// Flag recording whether the air value warning has already been shown; it is settable so
        /// callers can reset it.
        /// </summary>
        bool AirValueWarningShown { get; set; }

        /// <summary>
        /// ConcurrentQueue lets several threads enqueue and dequeue pen devices without extra
        /// locking, in first-in first-out order.
        /// </summary>
        ConcurrentQueue<IPenDevice> CurrentDeviceQueue { get; }
    }
}
