// Stand-in for Plugin.BLE.CrossBluetoothLE: this machine has no radio, so the adapter is On and a scan finds nothing.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Plugin.BLE.Abstractions.Exceptions;

namespace Plugin.BLE
{
    public static class CrossBluetoothLE
    {
        public static IBluetoothLE Current { get; } = new BluetoothLE();

        private class BluetoothLE : IBluetoothLE
        {
            /// <summary>
            /// StateChanged is never raised here, while Plugin.BLE raises it when the adapter
            /// changes state.
            /// </summary>
            public event EventHandler<BluetoothStateChangedArgs> StateChanged;
            public BluetoothState State => BluetoothState.On;
            public bool IsAvailable => true;
            public bool IsOn => State == BluetoothState.On;
            public IAdapter Adapter { get; } = new Adapter();
        }

        private class Adapter : IAdapter
        {
            public event EventHandler<DeviceEventArgs> DeviceDiscovered;
            public bool IsScanning => false;
            public ScanMode ScanMode { get; set; }
            public IReadOnlyList<IDevice> ConnectedDevices { get; } = new IDevice[0];

            public Task StartScanningForDevicesAsync()
            {
                // No radio: the scan ends at once and discovers no device.
                return Task.CompletedTask;
            }

            public Task StopScanningForDevicesAsync()
            {
                return Task.CompletedTask;
            }

            public Task ConnectToDeviceAsync(IDevice device)
            {
                // The exception is thrown at the call itself, not through a returned task as in
                // Plugin.BLE's async method.
                throw new DeviceConnectionException("No Bluetooth radio on this machine.");
            }

            public Task DisconnectDeviceAsync(IDevice device)
            {
                return Task.CompletedTask;
            }
        }
    }
}
