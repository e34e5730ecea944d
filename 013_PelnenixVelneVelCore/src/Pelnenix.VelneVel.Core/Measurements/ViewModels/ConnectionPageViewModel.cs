/*
 * Runs the device-connection page. On arrival it subscribes to five messenger message types and
 * starts a device scan. It keeps DeviceList in step with device-added, device-removed and
 * device-disconnected messages, and shows progress and status text. Selecting an unconnected
 * device starts a background connection attempt: a connected message sends the page back, and a
 * failed attempt clears the selection. On leaving, all five subscriptions are dropped and the
 * selection is cleared.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DeviceCommunication.Contract;
using DeviceCommunication.Contract.Messages;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Prism.Commands;
using Prism.Navigation;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
    public class ConnectionPageViewModel : ViewModelBaseNavigationAware
    {
        // The local instance of the DevicesManager

        private readonly IDeviceManager _deviceManager;
        private readonly IMessenger _messenger;

        /// <summary>
        /// The handles returned by Subscribe are kept so that OnNavigatedFrom can unsubscribe
        /// exactly what OnNavigatedTo registered; they are reassigned on every arrival at the page.
        /// </summary>
        private ISubscription<BluetoothInfoMessage> _subscriptionBluetoothInfoMessage;
        private ISubscription<DeviceConnectedMessage> _subscriptionDeviceConnectedMessage;
        private ISubscription<DeviceDisconnectedMessage> _subscriptionDeviceDisconnectedMessage;
        private ISubscription<DeviceListChangedMessage> _subscriptionDeviceListChanged;
        private ISubscription<ProgressInfoMessage> _subscriptionProgressInfo;
        private IHardwareDevice _selectedDevice;

        private bool _scanEnabled;
        private string _messageArea;
        private double _progressValue;
        private bool _showProgress;

        public IHardwareDevice SelectedDevice
        {
            get => _selectedDevice;
            set
            {
                // A connection is attempted only when the value really changes and is non-null.
                // Setting null, as OnNavigatedFrom and a failed connect do, never connects, and
                // picking the already-selected device again does nothing.
                if (SetProperty(ref _selectedDevice, value) && _selectedDevice != null)
                {
                    if (_selectedDevice.IsConnected == false)
                    {
                        // The attempt runs on the thread pool and is not awaited, so the setter
                        // returns at once; any exception escaping ConnectToDevice is logged by the
                        // continuation instead of being thrown here.
                        Task.Run(async () => { await ConnectToDevice(); })
                            .ContinueWith(t =>
                            {
                                if (t.IsFaulted)
                                    LogManager.TrackError(t.Exception);
                            });
                    }
                }
            }
        }

        public bool ScanEnabled
        {
            get => _scanEnabled;
            set => SetProperty(ref _scanEnabled, value);
        }

        public string MessageArea
        {
            get => _messageArea;
            set => SetProperty(ref _messageArea, value);
        }

        public double ProgressValue
        {
            get => _progressValue;
            set
            {
                SetProperty(ref _progressValue, value);
                // Every progress update, including those from ProgressInfoMessage, makes the
                // indicator visible; only OnNewBluetoothInfoMessage hides it again.
                ShowProgress = true;
            }
        }

        public bool ShowProgress
        {
            get => _showProgress;
            set => SetProperty(ref _showProgress, value);
        }

        public ObservableCollection<IHardwareDevice> DeviceList { get; } = new ObservableCollection<IHardwareDevice>();

        #region Constructors

        public ConnectionPageViewModel(IDeviceManager deviceManager, INavigationService navigationService, IMessenger messenger) : base(navigationService)
        {
            _deviceManager = deviceManager;
            _messenger = messenger;
        }

        #endregion Constructors

        #region Events

        private void OnDeviceListChangedMessage(DeviceListChangedMessage deviceListChangedMessage)
        {
            try
            {
                IHardwareDevice deviceListChangedDevice = deviceListChangedMessage.Device;
                // Entries are matched by Name, not by reference; this is null when the message
                // carries no device or no listed device has that name.
                IHardwareDevice deviceOnDeviceList = deviceListChangedDevice != null ? DeviceList.FirstOrDefault(d => d.Name == deviceListChangedDevice.Name) : null;

                if (deviceListChangedMessage.ChangingType == DeviceListChangingType.DeviceAdded)
                {
                    // Dropping the same-named entry before adding keeps one entry per name. For
                    // example, if "A" is listed and DeviceAdded arrives for "A", the list ends
                    // with just the new "A" object, placed last.
                    if (deviceOnDeviceList != null)
                    {
                        DeviceList.Remove(deviceOnDeviceList);
                    }

                    if (deviceListChangedDevice != null)
                    {
                        DeviceList.Add(deviceListChangedDevice);
                    }
                }
                else if (deviceListChangedMessage.ChangingType == DeviceListChangingType.DeviceRemoved)
                {
                    // This removes the listed entry matched by name, which may be a different
                    // object from the message's device.
                    if (deviceListChangedDevice != null && deviceOnDeviceList != null)
                    {
                        DeviceList.Remove(deviceOnDeviceList);
                    }
                }
                else
                {
                    LogManager.DebugWriteLine($"Unknown DeviceListChangingType: {deviceListChangedMessage.ChangingType}");
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so a bad message does not throw back into the
                // messenger.
                LogManager.TrackError(e, "OnDeviceListChangedMessage error!");
            }
        }

        private void OnNewDeviceConnectedMessage(DeviceConnectedMessage deviceConnectedMessage)
        {
#pragma warning disable 4014
            // The navigation task is not awaited, hence the suppressed warning; any connected
            // message leaves the page, whichever device it names.
            NavigationService.GoBackAsync();
#pragma warning restore 4014
        }

        private void OnNewBluetoothInfoMessage(BluetoothInfoMessage message)
        {
            // Status text replaces the progress indicator.
            ShowProgress = false;
            MessageArea = message.Message;
        }

        public override void OnNavigatedFrom(NavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);

            _messenger.UnSubscribe(_subscriptionBluetoothInfoMessage);
            _messenger.UnSubscribe(_subscriptionDeviceConnectedMessage);
            _messenger.UnSubscribe(_subscriptionDeviceDisconnectedMessage);
            _messenger.UnSubscribe(_subscriptionDeviceListChanged);
            _messenger.UnSubscribe(_subscriptionProgressInfo);

            // The selection is cleared after unsubscribing, so a return to the page shows no stale
            // selection; null passes the setter without starting a connection.
            SelectedDevice = null;
        }

        #region INavigation

        /// <summary>
        /// Subscriptions are registered before scanning, so list changes raised during the scan
        /// reach the page. Scan catches its own exceptions.
        /// </summary>
        public override async void OnNavigatedTo(NavigationParameters parameters)
        {
            _subscriptionBluetoothInfoMessage = _messenger.Subscribe<BluetoothInfoMessage>(OnNewBluetoothInfoMessage);
            _subscriptionDeviceConnectedMessage = _messenger.Subscribe<DeviceConnectedMessage>(OnNewDeviceConnectedMessage);
            _subscriptionDeviceDisconnectedMessage = _messenger.Subscribe<DeviceDisconnectedMessage>(OnNewDeviceDisconnectedMessage);
            _subscriptionDeviceListChanged = _messenger.Subscribe<DeviceListChangedMessage>(OnDeviceListChangedMessage);
            // Progress goes through the ProgressValue setter, which also shows the indicator.
            _subscriptionProgressInfo = _messenger.Subscribe<ProgressInfoMessage>(c => ProgressValue = c.Value);

            await Scan();
        }

        private void OnNewDeviceDisconnectedMessage(DeviceDisconnectedMessage device)
        {
            // Matches by name, like OnDeviceListChangedMessage.
            var deviceOnDeviceList = DeviceList.FirstOrDefault(d => d.Name == device.Name);
            if (deviceOnDeviceList != null)
            {
                DeviceList.Remove(deviceOnDeviceList);
            }
        }

        #endregion INavigation

        #endregion Events

        #region Commands

        /// <summary>
        /// Each read of this property creates a new DelegateCommand, and it has no CanExecute
        /// check.
        /// </summary>
        public ICommand ScanCommand => new DelegateCommand(async () => { await Scan(); });

        #endregion Commands

        #region private methods

        private async Task Scan()
        {
            try
            {
                // ScanEnabled stays false for the whole scan and is set true on both paths, so a
                // failed scan does not leave it off.
                ScanEnabled = false;
                await _deviceManager.ScanForDevicesAsync();
                ScanEnabled = true;
            }
            catch (Exception m)
            {
                LogManager.TrackError(m);
                MessageArea = m.Message;
                ScanEnabled = true;
            }
        }

        private async Task ConnectToDevice()
        {
            try
            {
                // When the manager reports false, the selection is cleared so the same device can
                // be picked again; otherwise SetProperty would see no change and the setter would
                // not reconnect.
                bool connected = await _deviceManager.ConnectToDeviceAsync(SelectedDevice);

                if (connected == false)
                {
                    SelectedDevice = null;
                }
            }
            catch (DllNotFoundException e)
            {
                LogManager.TrackError(e);
                MessageArea = Resources.DeviceNotSupportedByThisApp;
            }
            catch (Exception m)
            {
                LogManager.TrackError(m);
                MessageArea = m.Message;
            }
        }

        #endregion private methods
    }
}
