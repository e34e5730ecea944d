/*
 * Keeps the list of discovered pen devices, connects to one of them and tracks it as the current
 * device, publishing every list change and connection change through the messenger. A scan clears
 * the list, re-adds the registered virtual devices and then lets the BLE channel report devices to
 * OnDeviceDiscovered, where a name filter and a duplicate check decide what gets listed.
 * Connecting first disconnects a different current device, then opens the hardware link and has
 * the device handler build the pen device. CurrentDevice is cleared again by OnDeviceDisconnected,
 * which is handed to the handler as the disconnect callback.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DeviceCommunication.Contract;
using DeviceCommunication.Contract.Messages;
using DeviceCommunication.Properties;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace DeviceCommunication
{
    public class DeviceManager : IDeviceManager
    {
        private const string TraceCategory = "Com";

        /// <summary>
        /// Each successfully connected device is enqueued here; the property below lets callers
        /// replace the whole queue.
        /// </summary>
        private ConcurrentQueue<IPenDevice> _currentDeviceQueue = new ConcurrentQueue<IPenDevice>();
        private readonly List<IHardwareDevice> _deviceList = new List<IHardwareDevice>();
        private readonly IEnumerable<string> _stringsIdentifyingPicoPen;
        private readonly IMessenger _messenger;
        private readonly IDeviceHandler _deviceHandler;
        /// <summary>
        /// Filled through AddVirtualDevice and re-added at the start of every scan, because the
        /// scan first empties the device list.
        /// </summary>
        private readonly IList<IHardwareDevice> _virtualDevices = new List<IHardwareDevice>();
        private readonly IBleCommunicationChannel _bleCommunicationChannel;


        public DeviceManager(IBleCommunicationChannel bleCommunicationChannel, IDeviceHandler deviceHandler, IEnumerable<string> stringsIdentifyingPicoPen, IMessenger messenger)
        {
            _stringsIdentifyingPicoPen = stringsIdentifyingPicoPen;
            _deviceHandler = deviceHandler;
            _messenger = messenger;
            _bleCommunicationChannel = bleCommunicationChannel;
        }

        /// <summary>
        /// The argument is not used. The tracked current device is cleared and its name published
        /// only if one was set, so a repeated call publishes nothing.
        /// </summary>
        private void OnDeviceDisconnected(IPenDevice obj)
        {
            LogManager.DebugWriteLine($"{this} OnDeviceDisconnected called");
            var d = CurrentDevice;
            if (d != null)
            {
                CurrentDevice = null;
                Log("Publish " + nameof(DeviceDisconnectedMessage));
                _messenger.Publish(new DeviceDisconnectedMessage(d.Name));
            }
        }

        public async Task ScanForDevicesAsync()
        {
            // Clearing before the scan makes every old entry publish a DeviceRemoved message, so
            // rediscovered devices are announced again.
            RemoveAllDevices();
            foreach (var virtualDevice in _virtualDevices)
            {
                AddDevice(virtualDevice);
            }

            await _bleCommunicationChannel.StartScanningForDevices(OnDeviceDiscovered);
        }

        private async Task<bool> DisconnectDevice(IPenDevice device)
        {
            Log($"DisconnectDevice() called. State: {device.State}");
            if (device.State == PenDeviceState.Connected)
            {
                _deviceHandler.StopListening();
                await device.DisconnectAsync();
                Log($"device disconnected. State: {device.State}");
            }

            // The device is removed from the list only if it ended up Disconnected; the method
            // returns true in every case.
            if (device.State == PenDeviceState.Disconnected)
            {
                RemoveDevice(device);
            }

            return true;
        }

        public async Task<bool> ConnectToDeviceAsync(IHardwareDevice device)
        {
            Log("ConnectToDeviceAsync() called.");

            if (device == null)
            {
                Log("Unknown device to connect.");
                return false;
            }

            // A device that is already connected or connecting counts as a success, and no second
            // attempt is made.
            if (device.State == PenDeviceState.Connected || device.State == PenDeviceState.Connecting)
            {
                Log($"State {device.State}, leave...");
                return true;
            }

            // Only one device is current at a time. A different device is disconnected first,
            // while the same device, as judged by IsBasedOn, is left alone.
            if (CurrentDevice != null && !CurrentDevice.IsBasedOn(device))
            {
                Log("disconnect from another CurrentDevice " + CurrentDevice.Name + "...");
                await DisconnectDevice(CurrentDevice);
            }

            _messenger.Publish(new BluetoothInfoMessage(Resources.connection_act_opening_connection + " " + device.Name));

            var isConnected = await device.ConnectAsync();
            if (isConnected)
            {
                Log("connected, create device...");
                // A successful link is not enough: if the handler returns no pen device, the
                // method returns false and CurrentDevice stays unchanged.
                var myPencilDevice = await _deviceHandler.CreateDeviceAsync(device, OnDeviceDisconnected);
                if (myPencilDevice != null)
                {
                    CurrentDevice = myPencilDevice;
                    CurrentDeviceQueue.Enqueue(CurrentDevice);
                    LogManager.DeviceConnectedEvent(device.Name);
                    _messenger.Publish(new DeviceConnectedMessage(myPencilDevice));
                    _messenger.Publish(new BluetoothInfoMessage(Resources.connection_act_now_connected + " " + device.Name));
                }
                else
                {
                    isConnected = false;
                }
            }
            return isConnected;
        }

        public IPenDevice CurrentDevice { get; private set; }

        public ConcurrentQueue<IPenDevice> CurrentDeviceQueue { get => _currentDeviceQueue; set => _currentDeviceQueue = value; }

        /// <summary>
        /// Reflects whether a pen device is tracked, not the state of the link itself.
        /// </summary>
        public bool IsConnected => CurrentDevice != null;

        public void AddVirtualDevice(IHardwareDevice hardwareDevice)
        {
            _virtualDevices.Add(hardwareDevice);
        }

        private void RemoveAllDevices()
        {
            // Walking from the end keeps the remaining indices valid while entries are removed.
            for (var i = _deviceList.Count - 1; i >= 0; i--)
            {
                RemoveDeviceAt(i);
            }
        }

        private void AddDevice(IHardwareDevice device)
        {
            var name = device.Name;
            if (!string.IsNullOrEmpty(name))
            {
                // The name is lower-cased but the identifying strings are not, so a string matches
                // only in its given case.
                if (_stringsIdentifyingPicoPen.Any(s => name.ToLower().Contains(s)))
                {
                    //only add it, if it is not already contained in the list
                    if (_deviceList.FirstOrDefault(d => d.Equals(device)) == null)
                    {
                        // Reached only when Equals finds no listed duplicate, so a device reported
                        // again is listed and announced once.
                        _deviceList.Add(device);
                        Log($"Found Device. {device}");
                        _messenger.Publish(new DeviceListChangedMessage(device, DeviceListChangingType.DeviceAdded));
                    }
                }
                else
                {
                    Log($"Found not PicoPen BLE Device. Name: {device.Name}, Id: {device.Id}, State: {device.State}");
                }
            }
            else
            {
                Log($"Found BLE Device without Name. Id: {device.Id}, State: {device.State}");
            }
        }

        private void RemoveDevice(IPenDevice device)
        {
            // The loop stops at the first match found from the end, so at most one entry is
            // removed.
            for (var i = _deviceList.Count - 1; i >= 0; i--)
            {
                var d = _deviceList[i];
                if (device.IsBasedOn(d))
                {
                    RemoveDeviceAt(i);
                    return;
                }
            }
        }

        private void RemoveDeviceAt(int i)
        {
            var removedDevice = _deviceList[i];
            _deviceList.RemoveAt(i);
            _messenger.Publish(new DeviceListChangedMessage(removedDevice, DeviceListChangingType.DeviceRemoved));
        }

        private void OnDeviceDiscovered(IHardwareDevice device)
        {
            AddDevice(device);
            // Every discovered device resets the warning flag, whether or not it passed the filter
            // in AddDevice.
            AirValueWarningShown = false;
        }

        private static void Log(string message)
        {
            // Each message carries the class name and goes to the Com trace category.
            LogManager.DebugWriteLine(nameof(DeviceManager) + " " + message, TraceCategory);
        }
        public bool AirValueWarningShown { get; set; }
    }
}
