/*
 * Plugin.BLE channel contract. Scanning reports each found device through a callback, connecting
 * yields a GATT characteristic, and disconnecting yields a success flag.
 */
using System;
using System.Threading.Tasks;
using DeviceCommunication.Contract;
using Plugin.BLE.Abstractions.Contracts;

namespace DeviceCommunication
{
    public interface IBleCommunicationChannel 
    {
        Task<ICharacteristic> ConnectToDevice(IDevice bleDevice);
        Task<bool> DisconnectFromDevice(IDevice device);
        Task StartScanningForDevices(Action<IHardwareDevice> deviceDiscoveredCallback);
    }
}
