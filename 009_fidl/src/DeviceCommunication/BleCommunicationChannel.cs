/*
 * Finds Bluetooth LE devices through a Plugin.BLE adapter and opens a link to a transparent UART
 * characteristic on a chosen device. StartScanningForDevices checks permission and adapter state,
 * reports devices that are already connected, and then runs a low-latency scan. Each discovered
 * device is wrapped in FiBleDevice and passed to the caller's callback on a thread-pool task. The
 * callback field is shared by the scan, the discovery handler and StopScanning, and it holds a
 * value only while a scan is running. ConnectToDevice stops any scan, connects, then looks up the
 * UART service and characteristic, and disconnects again if either is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DeviceCommunication.Ble;
using DeviceCommunication.Contract;
using DeviceCommunication.Properties;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Plugin.BLE.Abstractions;
using Plugin.BLE.Abstractions.Contracts;
using Plugin.BLE.Abstractions.EventArgs;
using Plugin.BLE.Abstractions.Exceptions;

namespace DeviceCommunication
{    
    public class BleCommunicationChannel : IBleCommunicationChannel
    {
        private readonly IBluetoothLE _bluetoothLe;
        private readonly IBlePermissionChecker _permissionChecker;
        private readonly IInformerService _informerService;
        private readonly IAdapter _adapter;

        /// <summary>
        /// Set only while StartScanningForDevices awaits a scan; null otherwise, so a late
        /// discovery event invokes nothing through callback?.Invoke.
        /// </summary>
        private Action<IHardwareDevice> _deviceDiscoveredCallback;

        public BleCommunicationChannel(IBluetoothLE bluetoothLe, IBlePermissionChecker permissionChecker, IInformerService informerService)
        {
            _bluetoothLe = bluetoothLe;
            _permissionChecker = permissionChecker;
            _informerService = informerService;
            _adapter = bluetoothLe.Adapter;
            // The handler only logs transitions; adapter state is read fresh in BluetoothAvailable
            // on each scan request.
            _bluetoothLe.StateChanged += OnStateChanged;
        }

        public async Task StartScanningForDevices(Action<IHardwareDevice> deviceDiscoveredCallback)
        {
            // On refused permission a warning is shown and the method returns normally without
            // scanning or throwing.
            if(!await _permissionChecker.Check())
            {
                _informerService.ShowWarning("Location permission required for bluetooth communication with PhascopePaint");
                return;
            }

            // Item1 is true when the adapter is usable; Item2 then is null, otherwise it holds the
            // error text shown to the user.
            var blPahf = BluetoothAvailable();
            if (!blPahf.Item1)
            {
                _informerService.ShowError(blPahf.Item2);
                return;
            }

            // We want to handle devices which are already connected when this method is called (while scanning 
            // the connected devices are not returned)
            foreach (var connectedDevice in _adapter.ConnectedDevices)
            {
                // Each connected device has its own try, so one failing RSSI read is tracked and
                // logged and the loop moves on; such a device is not passed to the callback.
                try
                {
                    Log("UpdateRssiAsync for " + connectedDevice.Name);
                    await connectedDevice.UpdateRssiAsync();
                    // The callback runs on the thread pool and is not awaited, so it may run after
                    // scanning has started and its exceptions are not observed here.
                    _ = Task.Run(() => deviceDiscoveredCallback?.Invoke(new FiBleDevice(this, connectedDevice)));
                }
                catch (Exception e)
                {
                    LogManager.TrackError(e, null, new Dictionary<string, string> { { "Device", connectedDevice.Name } });
                    Log("Failed to update RSSI for " + connectedDevice.Name + " : " + e.Message);
                }
            }

            // The callback is stored before the handler is attached so the first discovery event
            // already sees it.
            _deviceDiscoveredCallback = deviceDiscoveredCallback;
            _adapter.ScanMode = ScanMode.LowLatency;
            _adapter.DeviceDiscovered += OnDeviceDiscovered;
            // Awaits until the scan ends by itself or through StopScanning; the two lines after
            // then detach the handler and clear the callback, and repeating that after
            // StopScanning did it is harmless.
            await _adapter.StartScanningForDevicesAsync();
            _adapter.DeviceDiscovered -= OnDeviceDiscovered;
            _deviceDiscoveredCallback = null;
        }

        /// <summary>
        /// Only Off, Unauthorized and Unavailable give an error; any other state, for example On,
        /// yields (true, null).
        /// </summary>
        private Tuple<bool, string> BluetoothAvailable()
        {
            string error = null;

            if (_bluetoothLe.State == BluetoothState.Off)
            {
                error = Resources.BluetoothStateOff;
            }

            else if (_bluetoothLe.State == BluetoothState.Unauthorized)
            {
                error = Resources.BluetoothStateUnauthorized;
            }

            else if (_bluetoothLe.State == BluetoothState.Unavailable)
            {
                error = Resources.connection_act_error_ble_not_supported;
            }

            return new Tuple<bool, string>(string.IsNullOrEmpty(error), error);
        }

        private void OnStateChanged(object sender, BluetoothStateChangedArgs e)
        {
            Log($"Bluetooth state changed: old state {e.OldState}, new state {e.NewState}");
        }

        private void OnDeviceDiscovered(object sender, DeviceEventArgs e)
        {
            // Copying to a local lets the queued task still call the callback even if StopScanning
            // clears the field before the task runs.
            var callback = _deviceDiscoveredCallback;
            _ = Task.Run(() => callback?.Invoke(new FiBleDevice(this, e.Device)));
        }

        /// <summary>
        /// Returns the UART characteristic, or null for a null device, a device already connected
        /// or connecting, a missing service or characteristic, or any exception.
        /// </summary>
        public async Task<ICharacteristic> ConnectToDevice(IDevice bleDevice)
        {
            Log("ConnectToDevice() called.");
            if (bleDevice == null)
            {
                Log("Unknown device to connect.");
                return null;
            }

            var deviceToConnect = bleDevice;

            // An existing or pending link yields null rather than a characteristic, so the caller
            // gets no handle for it.
            if (deviceToConnect.State == DeviceState.Connected || deviceToConnect.State == DeviceState.Connecting)
            {
                Log("deviceToConnect.State == Connected (ing), leave...");
                return null;
            }

            ICharacteristic ret = null;
            try
            {
                // Scanning is stopped before connecting, which also ends the pending
                // StartScanningForDevices call.
                await StopScanning();
                Log("Start connect to device " + deviceToConnect.Name);
                await _adapter.ConnectToDeviceAsync(deviceToConnect);
                try
                {
                    // The inner finally also runs when service or characteristic lookup throws, so
                    // ret is still null and the device is disconnected.
                    var service = await GetUartService(deviceToConnect);
                    if (service != null)
                    {
                        var characteristic = await GetUartCharacteristic(service);
                        if (characteristic != null)
                        {
                            ret = characteristic;
                        }
                    }
                }
                finally
                {
                    //if the connection attempt was not successful,
                    //disconnect to prevent logically connected devices unusable on Android (see issue XS-63)
                    if(ret == null)
                    {
                        Log("DisconnectDeviceAsync() called...");
                        await _adapter.DisconnectDeviceAsync(deviceToConnect);
                    }
                }
            }
            catch (Exception e)
            {
                // Failures from StopScanning, the connect, or the disconnect in the finally block
                // all end here and give null.
                LogManager.TrackError(e, null, new Dictionary<string, string> { { "Device", deviceToConnect.Name } });
                Log("Connection to " + bleDevice.Name + " failed. Exception: " + e.Message);
                ret = null;
            }

            return ret;
        }

        /// <summary>
        /// The handler and callback are removed before the await, so no discovery reaches the
        /// caller while the stop completes.
        /// </summary>
        private async Task StopScanning()
        {
            if (_adapter.IsScanning)
            {
                _adapter.DeviceDiscovered -= OnDeviceDiscovered;
                _deviceDiscoveredCallback = null;
                await _adapter.StopScanningForDevicesAsync();
            }
        }

        /// <summary>
        /// Returns true when already disconnected or when the disconnect call completes; returns
        /// false when the device is not in ConnectedDevices, for example while still connecting, or
        /// when the disconnect throws.
        /// </summary>
        public async Task<bool> DisconnectFromDevice(IDevice device)
        {
            Log("DisconnectFromDevice() called");
            bool ret = false;
            if (device.State == DeviceState.Disconnected)
            {
                Log("device.State == Disconnected, leave...");
                return true;
            }

            if (_adapter.ConnectedDevices.Contains(device))
            {
                try
                {
                    Log("Device is in the list of connected devices");
                    await StopScanning();
                    await _adapter.DisconnectDeviceAsync(device);
                    Log("Disconnecting device " + device.Name + "...");

                    ret = true;
                }
                catch (Exception e)
                {
                    LogManager.TrackError(e, null, new Dictionary<string, string> { { "Device", device.Name } });
                    Log("Disconnecting device " + device.Name + " failed. Exception: " + e.Message);
                }
            }
            return ret;
        }

        private static void Log(string message)
        {
            LogManager.DebugWriteLine(nameof(BleCommunicationChannel) + " " + message, "Com");
        }

        /// <summary>
        /// Returns null both when no service matches and when discovery throws, since the exception
        /// is tracked and swallowed.
        /// </summary>
        private static async Task<IService> GetUartService(IDevice device)
        {
            IService service = null;

            try
            {
                Log("Discovering services...");

                var services = await device.GetServicesAsync();
                Log($"{services.Count} services found.");
                Log(string.Join(Environment.NewLine, services.Select(c => $" {c.Name}|#{c.Id}|{c.IsPrimary}")));
                // If several services share the UART Id, the last one in the list is used.
                service = services.LastOrDefault(s => s.Id == AisGattAttributes.TransparentUartService);
            }
            catch (Exception e)
            {
                LogManager.TrackError(e);
                Log("Error discovering services: " + e.Message + " ");
            }

            if (service == null)
            {
                Log("TransparentUartService not found on device " + device.Name);
            }

            return service;
        }

        private static async Task<ICharacteristic> GetUartCharacteristic(IService service)
        {
            ICharacteristic characteristic = null;

            try
            {
                Log("Discovering characteristics...");


                var charasterist = await service.GetCharacteristicsAsync();
                Log($"{charasterist.Count} characteristics found.");
                Log(string.Join(Environment.NewLine, charasterist.Select(c => $" {c.Name}|#{c.Id}|{c.Properties}")));
                // Unlike the service lookup, the first matching characteristic is taken.
                characteristic = charasterist.FirstOrDefault(s => s.Id == AisGattAttributes.TransparentUartCharacteristic);
            }
            catch (Exception e)
            {
                LogManager.TrackError(e);
                Log("Error discovering characteristics: " + e.Message + " ");
            }

            if (characteristic == null)
            {
                Log("TransparentUartCharacteristic not found on device " + service.Device.Name);
            }
            return characteristic;
        }
    }
}
