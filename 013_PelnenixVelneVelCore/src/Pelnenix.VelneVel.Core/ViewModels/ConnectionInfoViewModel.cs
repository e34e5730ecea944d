/*
 * Tracks which pen device is connected and its battery readings for a menu entry, driven by
 * messenger events. Connect, disconnect and battery messages all write the shared _connectedDevice
 * field and then run UpdateConnectedDevice, which sets the bound name text, Bluetooth image and
 * visibility flags. Battery messages also set the percentage, state and warning properties, and
 * show or cancel a low-battery system notification through the informer service.
 */
namespace Pelnenix.VelneVel.Core.ViewModels
{
    using System;
    using System.Windows.Input;
    using DeviceCommunication.Contract;
    using DeviceCommunication.Contract.Messages;
    using Tools.Contract;
    using Tools.Contract.Logging;
    using Xamarin.Forms;

    public class ConnectionInfoViewModel : MenuItemViewModel
    {
        private readonly IInformerService _informerService;
        /// <summary>
        /// Shared by all three message handlers; null selects the disconnected branch of
        /// UpdateConnectedDevice.
        /// </summary>
        private IPenDevice _connectedDevice;
        private bool _showWarningLowBattery;

        private bool _batteryChargeIsVisible;
        private bool _batteryStateAndCoatingThicknessAreVisible;
        private ImageSource _bluetoothConnectedImage;

        private int _batteryPercentage;
        private byte _batteryState;
        private string _batteryPercentageText;
        private string _textConnectedDevice;


        public ConnectionInfoViewModel(ICommand command,  IMessenger messenger, IInformerService informerService) : base("menu_connection", null, null, command)
        {
            _informerService = informerService;
            messenger.Subscribe<BatteryStateMessage>(OnBatteryStateMessage);
            messenger.Subscribe<DeviceConnectedMessage>(OnDeviceConnectedMessage);
            messenger.Subscribe<DeviceDisconnectedMessage>(OnDeviceDisconnectedMessage);
            // Going through the setter runs UpdateConnectedDevice, so the bound text, image and
            // flags start in the disconnected state rather than at their default values.
            ConnectedDevice = null;
        }

        private void OnDeviceDisconnectedMessage(DeviceDisconnectedMessage message)
        {
            LogManager.DebugWriteLine("Got DeviceDisconnectedMessage", "Com");
            _informerService.ShowInfo(Pelnenix.VelneVel.Core.Properties.Resources.all_disconnect_message);
            // The low-battery notification is withdrawn on disconnect as well, so it does not
            // outlive the connection.
            _informerService.CancelSystemNotification(SystemNotisicationIds.AccuLow);
            ConnectedDevice = null;
        }

        private void OnDeviceConnectedMessage(DeviceConnectedMessage message)
        {
            ConnectedDevice = message.Device;
        }

        private void OnBatteryStateMessage(BatteryStateMessage message)
        {
            // Messages without a device are ignored, because the device name is needed to match
            // the reading against the connected device.
            if (message?.PenDevice == null)
            {
                return;
            }

            try
            {
                // Devices are matched by Name only, so a different instance with the same name is
                // accepted. A reading from any other name is logged and dropped.
                if (_connectedDevice == null || message.PenDevice.Name == _connectedDevice.Name)
                {
                    if (_connectedDevice == null)
                    {
                        LogManager.DebugWriteLine("Actually no connected device");
                        // Assigned to the field rather than the setter, because
                        // UpdateConnectedDevice runs once below, after the battery values are set.
                        _connectedDevice = message.PenDevice; // its first reading can come before DeviceConnectedMessage
                    }

                    SetBatteryInfo(message);
                    UpdateConnectedDevice();
                }
                else
                {
                    LogManager.DebugWriteLine("MainMasterDetailPageViewModel.OnBatteryStateMessage: battery state from unexpected device " + message.PenDevice?.Name);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the handler or the informer service are logged here and do not
                // reach the messenger.
                LogManager.TrackError(ex);
            }
        }

        #region Properties for UI Binding
        #region Warning
        public bool ShowWarningLowBattery
        {
            get => _showWarningLowBattery;
            set => SetProperty(ref _showWarningLowBattery, value);
        }
        #endregion

        public bool BatteryChargeIsVisible
        {
            get { return _batteryChargeIsVisible; }
            private set { SetProperty(ref _batteryChargeIsVisible, value); }
        }

        public bool BatteryStateAndCoatingThicknessAreVisible
        {
            get { return _batteryStateAndCoatingThicknessAreVisible; }
            private set { SetProperty(ref _batteryStateAndCoatingThicknessAreVisible, value); }
        }

        #region Bluetooth

        public ImageSource BluetoothConnectedImage
        {
            get { return _bluetoothConnectedImage; }
            private set { SetProperty(ref _bluetoothConnectedImage, value); }
        }
        #endregion

        public int BatteryPercentage { get { return _batteryPercentage; } set {
                SetProperty(ref _batteryPercentage, value);
                // The text is rebuilt on every set; for example, 57 gives "57 %".
                BatteryPercentageText = $"{_batteryPercentage} %";
            }
        }

        public byte BatteryState
        {
            get { return _batteryState; }
            set
            {
                SetProperty(ref _batteryState, value);
                // The charge display is shown only for state 1 or 3. For example, 0 or 2 hides it.
                BatteryChargeIsVisible = _batteryState == 1
                    || _batteryState == 3;
            }
        }
                    #endregion
                    public string BatteryPercentageText
        {
            get { return _batteryPercentageText; }
            private set { SetProperty(ref _batteryPercentageText, value); }
        }

        public IPenDevice ConnectedDevice
        {
            get { return _connectedDevice; }
            set
            {
                // The field is set directly and UpdateConnectedDevice is always called, so
                // assigning the same device again still refreshes the bound properties.
                _connectedDevice = value;
                UpdateConnectedDevice();
            }
        }

        private void UpdateConnectedDevice()
        {
            if (_connectedDevice == null)
            {
                TextConnectedDevice = Pelnenix.VelneVel.Core.Properties.Resources.expert_act_no_connection;
                BluetoothConnectedImage = GlobalImages.MenueBluetoothDisconnectedImage;
                // Only the text and flags are cleared. BatteryPercentage and BatteryState keep
                // their last values.
                BatteryPercentageText = null;
                ShowWarningLowBattery = false;
                BatteryStateAndCoatingThicknessAreVisible = false;
                BatteryChargeIsVisible = false;
            }
            else
            {
                // A device with a null name shows an empty string, not the no-connection text.
                TextConnectedDevice = _connectedDevice.Name ?? "";
                BluetoothConnectedImage = GlobalImages.MenueBluetoothConnectedImage;
                BatteryStateAndCoatingThicknessAreVisible = true;
            }
        }
        public string TextConnectedDevice
        {
            get { return _textConnectedDevice; }
            private set { SetProperty(ref _textConnectedDevice, value); }
        }

        #region static content
        public ImageSource WarningImage { get { return GlobalImages.WarningImage; } }
        #endregion

        private void SetBatteryInfo(BatteryStateMessage message)
        {
            BatteryPercentage = message.Percentage;
            BatteryState = message.BatteryState;
            ShowWarningLowBattery = message.ShowWarning;

            // A warning while charging cancels the notification instead. For example, ShowWarning
            // true with Charging true takes the else branch.
            if (ShowWarningLowBattery && !message.Charging)
            {
                ShowLowBatteryNotification();
            }
            else
            {
                CancelLowBatteryNotification();
            }
        }

        private void CancelLowBatteryNotification()
        {
            _informerService.CancelSystemNotification(SystemNotisicationIds.AccuLow);
        }

        private void ShowLowBatteryNotification()
        {
            // Scheduled one second from now under the AccuLow id, the same id that both cancel
            // calls use.
            _informerService.ShowSystemNotification(Pelnenix.VelneVel.Core.Properties.Resources.all_low_battery_notification_title,
                Pelnenix.VelneVel.Core.Properties.Resources.all_low_battery_notification_message,
                SystemNotisicationIds.AccuLow, DateTime.Now.AddSeconds(1));
        }
    }
}
