/*
 * Backs a settings page for measurement options: unit, mode, signal tones, vibration,
 * energy-saving timeout, GPS use and GPS interval. The constructor fills dictionaries that map
 * enum values to localized display text and builds seven menu items, each bound to a command.
 * OnNavigatedTo copies values from a Settings object taken from the navigation parameters into the
 * properties, refreshes the menu details, wires the switch events and then fetches a save
 * callback. OnNavigatedFrom writes the values back into that same Settings object and passes it to
 * the callback. Several setters publish messenger messages when a value actually changes, so
 * loading settings can itself publish messages.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DeviceCommunication.Contract.Messages;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.DataModel.Impl.Settings;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Pelnenix.VelneVel.Core.ViewModels;
using Prism.Commands;
using Prism.Navigation;
using Pelnenix.VelneVel.Core.Properties;

namespace Pelnenix.VelneVel.Core.Settings.ViewModels
{
    public class ChangeMeasurementSettingsPageViewModel : ViewModelBaseNavigationAware
    {
        #region Fields
        /// <summary>
        /// The order of the Add calls in the constructor is the order of the items in this
        /// collection.
        /// </summary>
        private readonly ObservableCollection<ListViewItemViewModelBase> _menuItems = new ObservableCollection<ListViewItemViewModelBase>();
        private readonly IInformerService _informerService;

        /// <summary>
        /// Save callback taken from the navigation parameters in OnNavigatedTo. It stays null until
        /// then, and OnNavigatedFrom invokes it without a check.
        /// </summary>
        private Action<DataModel.Impl.Settings.Settings> _saveSettings;
        /// <summary>
        /// Settings instance received on navigation. OnNavigatedFrom writes into this same object,
        /// so OnNavigatedTo must have run first.
        /// </summary>
        private DataModel.Impl.Settings.Settings _settings;
        private readonly IMessenger _messenger;
        /// <summary>
        /// Menu items are kept as fields so that property setters can update their Detail text or
        /// SwitchState after construction.
        /// </summary>
        private readonly MenuItemViewModel _changeUnitOfMeasurementMenuItemViewModel;
        private readonly MenuItemViewModel _changeMeasurementModeMenuItemViewModel;
        private readonly MenuItemViewModel _changeMeasurementSignalTonesMenuItemViewModel;
        private readonly MenuItemViewModel _changeMeasurementVibrationMenuItemViewModel;
        private readonly MenuItemViewModel _changeMeasurementEnergySavingMenuItemViewModel;
        private readonly MenuItemViewModel _changeMeasurementGpsDataMenuItemViewModel;
        private readonly MenuItemViewModel _changeMeasurementGpsIntervallMenuItemViewModel;

        private MeasurementUnitEnum _measurementUnit;
        /// <summary>
        /// Each description dictionary serves both as the option list passed to ShowOptionSelection
        /// and as the lookup for a menu item's Detail. A value missing from it makes the indexing
        /// setter throw KeyNotFoundException.
        /// </summary>
        private Dictionary<MeasurementUnitEnum, string> _measurementUnitDescription = new Dictionary<MeasurementUnitEnum, string>();

        private MeasurementModeEnum _measurementMode;
        private Dictionary<MeasurementModeEnum, string> _measurementModeDescription = new Dictionary<MeasurementModeEnum, string>();

        private bool _toneActive;
        private bool _vibrationActive;
        private EnergySavingModeAfterMinutesEnum _energySavingModeAfterMinutes;
        private MeasurementGPSIntervallEnum _gpsIntervall;
        private bool _useGps;
        private Dictionary<MeasurementGPSIntervallEnum, string> _measurementGPSIntervallDescription = new Dictionary<MeasurementGPSIntervallEnum, string>();
        /// <summary>
        /// Despite its name, this holds the display text for each energy-saving timeout and is used
        /// like the other description dictionaries.
        /// </summary>
        private Dictionary<EnergySavingModeAfterMinutesEnum, string> _energySavingModeAfterMinutesEnum = new Dictionary<EnergySavingModeAfterMinutesEnum, string>();
        #endregion Fields

        #region ctor
        /// <summary>
        /// The dictionaries are filled before the menu items are built. No Detail is assigned here;
        /// details are first set during OnNavigatedTo.
        /// </summary>
        public ChangeMeasurementSettingsPageViewModel(INavigationService navigationService, IInformerService informerService, IMessenger messenger) : base(navigationService)
        {
            _informerService = informerService;
            _messenger = messenger;
            FillMeasurementUnitDescription();
            FillMeasurementModeDescription();
            FillEnergySavingModeAfterMinutesEnumDescription();
            FillGpsIntervallAfterSecondsEnumDescription();
            // ReSharper disable once UseObjectOrCollectionInitializer
            _changeUnitOfMeasurementMenuItemViewModel = new MenuItemViewModel("settingsmeasurement_act_measurement_unit", Resources.settingsmeasurement_act_measurement_unit, GlobalImages.UnitOfMeasurement, new DelegateCommand(ChangeUnitOfMeasurement));
            _menuItems.Add(_changeUnitOfMeasurementMenuItemViewModel);
            _changeMeasurementModeMenuItemViewModel = new MenuItemViewModel("settingsmeasurement_act_measurement_mode", Resources.settingsmeasurement_act_measurement_mode, GlobalImages.MeasurementMode, new DelegateCommand(ChangeMeasurementMode));
            _menuItems.Add(_changeMeasurementModeMenuItemViewModel);
            // ReSharper disable once UseObjectOrCollectionInitializer
            _changeMeasurementSignalTonesMenuItemViewModel = new MenuItemViewModel("settingsmeasurement_act_sound", Resources.settingsmeasurement_act_sound, GlobalImages.SignalTones, new DelegateCommand(ChangeMesurementSignalTones), true);
            _menuItems.Add(_changeMeasurementSignalTonesMenuItemViewModel);
            // ReSharper disable once UseObjectOrCollectionInitializer
            _changeMeasurementVibrationMenuItemViewModel = new MenuItemViewModel("settingsmeasurement_act_vibrator", Resources.settingsmeasurement_act_vibrator, GlobalImages.Vibration, new DelegateCommand(ChangeMesurementVibration), true);
            _menuItems.Add(_changeMeasurementVibrationMenuItemViewModel);
            _changeMeasurementEnergySavingMenuItemViewModel = new MenuItemViewModel("settingsmeasurement_act_energy_saving_mode", Resources.settingsmeasurement_act_energy_saving_mode, GlobalImages.OtherMeasurementSettings, new DelegateCommand(ChangeMeasurementEnergySaving));
            _menuItems.Add(_changeMeasurementEnergySavingMenuItemViewModel);
            _changeMeasurementGpsDataMenuItemViewModel = new MenuItemViewModel("settingslocation_act_gps", Resources.settingslocation_act_gps, GlobalImages.GpsData, new DelegateCommand(ChangeMesurementGps), true);
            _menuItems.Add(_changeMeasurementGpsDataMenuItemViewModel);
            _changeMeasurementGpsIntervallMenuItemViewModel = new MenuItemViewModel("settingslocation_act_gps_intervall", Resources.settingslocation_act_gps_intervall, GlobalImages.OtherMeasurementSettings, new DelegateCommand(ChangeMeasurementGpsIntervall));
            _menuItems.Add(_changeMeasurementGpsIntervallMenuItemViewModel);
        }

        /// <summary>
        /// Clear before Add lets the method be rerun without Add throwing on duplicate keys. Note
        /// that Mil maps to the plural Mils resource.
        /// </summary>
        private void FillMeasurementUnitDescription()
        {
            _measurementUnitDescription.Clear();
            _measurementUnitDescription.Add(MeasurementUnitEnum.Millimeter, Resources.Millimeter);
            _measurementUnitDescription.Add(MeasurementUnitEnum.Micrometer, Resources.Micrometer);
            _measurementUnitDescription.Add(MeasurementUnitEnum.Mil, Resources.Mils);
        }
        /// <summary>
        /// Switch states are assigned before the handlers are attached. Any event these first
        /// assignments raise therefore reaches no handler of this class and cannot write back into
        /// the properties.
        /// </summary>
        private void InitialState()
        {
            _changeMeasurementSignalTonesMenuItemViewModel.SwitchState = ToneActive;
            _changeMeasurementVibrationMenuItemViewModel.SwitchState = VibrationActive;
            _changeMeasurementGpsDataMenuItemViewModel.SwitchState = UseGps;
            _changeMeasurementSignalTonesMenuItemViewModel.SwitchStateChanged += SwitchStateChanged;
            _changeMeasurementVibrationMenuItemViewModel.SwitchStateChanged += SwitchStateChanged;
            _changeMeasurementGpsDataMenuItemViewModel.SwitchStateChanged += SwitchStateChanged;
        }

        /// <summary>
        /// Reads all three switches regardless of which one raised the event. Because SetProperty
        /// reports no change for equal values, the two untouched properties do nothing and only the
        /// changed one publishes or updates.
        /// </summary>
        private void SwitchStateChanged(object sender, EventArgs eventArgs)
        {
            ToneActive = _changeMeasurementSignalTonesMenuItemViewModel.SwitchState;
            VibrationActive = _changeMeasurementVibrationMenuItemViewModel.SwitchState;
            UseGps = _changeMeasurementGpsDataMenuItemViewModel.SwitchState;
        }

        private void FillMeasurementModeDescription()
        {
            _measurementModeDescription.Clear();
            _measurementModeDescription.Add(MeasurementModeEnum.Standard, Resources.settingsmeasurement_act_standard_mode);
            _measurementModeDescription.Add(MeasurementModeEnum.Continuous, Resources.settingsmeasurement_act_free_run_mode);
        }
        /// <summary>
        /// Each interval label formats the seconds template with the enum's underlying integer, so
        /// the shown number follows the enum definition rather than a separate table.
        /// </summary>
        private void FillGpsIntervallAfterSecondsEnumDescription()
        {
            _measurementGPSIntervallDescription.Clear();
            _measurementGPSIntervallDescription.Add(MeasurementGPSIntervallEnum.Ten,
                string.Format(Resources.settingsmeasurement_act_after_x_seconds, (int)MeasurementGPSIntervallEnum.Ten));
            _measurementGPSIntervallDescription.Add(MeasurementGPSIntervallEnum.Twenty,
                string.Format(Resources.settingsmeasurement_act_after_x_seconds, (int)MeasurementGPSIntervallEnum.Twenty));
            _measurementGPSIntervallDescription.Add(MeasurementGPSIntervallEnum.Fifty,
                string.Format(Resources.settingsmeasurement_act_after_x_seconds, (int)MeasurementGPSIntervallEnum.Fifty));
            _measurementGPSIntervallDescription.Add(MeasurementGPSIntervallEnum.Hundred,
                string.Format(Resources.settingsmeasurement_act_after_x_seconds, (int)MeasurementGPSIntervallEnum.Hundred));
        }
        /// <summary>
        /// The four timed entries format the minutes template with their underlying integer. Never
        /// gets a fixed text instead, because it has no minute count to insert.
        /// </summary>
        private void FillEnergySavingModeAfterMinutesEnumDescription()
        {
            _energySavingModeAfterMinutesEnum.Clear();
            _energySavingModeAfterMinutesEnum.Add(EnergySavingModeAfterMinutesEnum.One, string.Format(Resources.settingsmeasurement_act_after_x_minutes, (int)EnergySavingModeAfterMinutesEnum.One));
            _energySavingModeAfterMinutesEnum.Add(EnergySavingModeAfterMinutesEnum.Two, string.Format(Resources.settingsmeasurement_act_after_x_minutes, (int)EnergySavingModeAfterMinutesEnum.Two));
            _energySavingModeAfterMinutesEnum.Add(EnergySavingModeAfterMinutesEnum.Five, string.Format(Resources.settingsmeasurement_act_after_x_minutes, (int)EnergySavingModeAfterMinutesEnum.Five));
            _energySavingModeAfterMinutesEnum.Add(EnergySavingModeAfterMinutesEnum.Ten, string.Format(Resources.settingsmeasurement_act_after_x_minutes, (int)EnergySavingModeAfterMinutesEnum.Ten));
            _energySavingModeAfterMinutesEnum.Add(EnergySavingModeAfterMinutesEnum.Never, Resources.settingsmeasurement_act_never_shutdown);
        }
        #endregion ctor


        #region Properties
        public ObservableCollection<ListViewItemViewModelBase> MenuItems => _menuItems;
        public MeasurementUnitEnum MeasurementUnit
        {
            get => _measurementUnit;
            set
            {
                // SetProperty returns true only when the value differs, so Detail is refreshed
                // only on a real change. This is why OnNavigatedTo also sets the details
                // explicitly.
                if (SetProperty(ref _measurementUnit, value))
                {
                    _changeUnitOfMeasurementMenuItemViewModel.Detail = _measurementUnitDescription[MeasurementUnit];
                }
            }
        }
        /// <summary>
        /// Used as a DelegateCommand handler, hence async void. It awaits the option dialog with
        /// the current unit preselected and assigns only a different choice.
        /// </summary>
        private async void ChangeUnitOfMeasurement()
        {
            MeasurementUnitEnum newValue = await _informerService.ShowOptionSelection(Resources.settingsmeasurement_act_pick_unit, MeasurementUnit, _measurementUnitDescription);
            if (MeasurementUnit != newValue)
            {
                MeasurementUnit = newValue;
            }
        }
        /// <summary>
        /// Toggling goes through the setter, which publishes a message and pushes the new value
        /// back to the switch item.
        /// </summary>
        private void ChangeMesurementSignalTones()
        {
            ToneActive = !ToneActive;
        }
        private void ChangeMesurementVibration()
        {
            VibrationActive = !VibrationActive;
        }
        private void ChangeMesurementGps()
        {
            UseGps = !UseGps;
        }


        public MeasurementModeEnum MeasurementMode
        {
            get => _measurementMode;
            set
            {
                if (SetProperty(ref _measurementMode, value))
                {
                    _changeMeasurementModeMenuItemViewModel.Detail = _measurementModeDescription[MeasurementMode];
                }
            }
        }
        /// <summary>
        /// The mode message is published here rather than in the setter. Loading a mode in
        /// OnNavigatedTo therefore broadcasts nothing, while a user choice does; the log line runs
        /// before assignment so it still sees the old mode.
        /// </summary>
        private async void ChangeMeasurementMode()
        {
            MeasurementModeEnum newValue = await _informerService.ShowOptionSelection(Resources.settingsmeasurement_act_pick_measurement_mode, MeasurementMode, _measurementModeDescription);
            if (MeasurementMode != newValue)
            {
                LogManager.DebugWriteLine($"MeasurementMode changed from {MeasurementMode} to {newValue}");
                MeasurementMode = newValue;
                _messenger.Publish(new MeasurementModeChangedMessage(MeasurementMode));
                LogManager.DebugWriteLine($"Publishing new MeasurementModeChangedMessage");
            }
        }

        /// <summary>
        /// Public, unlike the other toggles. When the value changes, the setter publishes a
        /// MeasurementModeChangedMessage carrying the current mode and then mirrors the value onto
        /// the switch item.
        /// </summary>
        public bool ToneActive
        {
            get => _toneActive;
            set
            {
                if (SetProperty(ref _toneActive, value))
                {
                    _messenger.Publish(new MeasurementModeChangedMessage(MeasurementMode));

                    _changeMeasurementSignalTonesMenuItemViewModel.SwitchState = _toneActive;
                }
            }
        }

        /// <summary>
        /// Vibration publishes no message; its setter only keeps the switch item in step with the
        /// field.
        /// </summary>
        private bool VibrationActive
        {
            get => _vibrationActive;
            set
            {
                if (SetProperty(ref _vibrationActive, value))
                {
                    _changeMeasurementVibrationMenuItemViewModel.SwitchState = _vibrationActive;
                }
            }
        }

        /// <summary>
        /// On a change, the setter publishes the new timeout first and then updates the menu detail
        /// from the description dictionary.
        /// </summary>
        private EnergySavingModeAfterMinutesEnum EnergySavingModeAfterMinutes
        {
            get => _energySavingModeAfterMinutes;
            set
            {
                if (SetProperty(ref _energySavingModeAfterMinutes, value))
                {
                    _messenger.Publish(new EnergySavingModeChangedMessage(EnergySavingModeAfterMinutes));
                    _changeMeasurementEnergySavingMenuItemViewModel.Detail = _energySavingModeAfterMinutesEnum[EnergySavingModeAfterMinutes];
                }
            }
        }
        /// <summary>
        /// The same pattern as the unit picker: the current timeout is preselected, and the setter
        /// runs only when the user picks another value.
        /// </summary>
        private async void ChangeMeasurementEnergySaving()
        {
            EnergySavingModeAfterMinutesEnum newValue = await _informerService.ShowOptionSelection(Resources.settingsmeasurement_act_energy_saving_mode_message, EnergySavingModeAfterMinutes, _energySavingModeAfterMinutesEnum);
            if (EnergySavingModeAfterMinutes != newValue)
            {
                EnergySavingModeAfterMinutes = newValue;
            }
        }
        /// <summary>
        /// Changing the interval alone publishes nothing. It reaches subscribers only inside the
        /// UseGpsDataMessage sent when UseGps changes.
        /// </summary>
        private MeasurementGPSIntervallEnum GpsIntervall
        {
            get => _gpsIntervall;
            set
            {
                if (SetProperty(ref _gpsIntervall, value))
                {
                    _changeMeasurementGpsIntervallMenuItemViewModel.Detail = _measurementGPSIntervallDescription[GpsIntervall];
                }
            }
        }
        /// <summary>
        /// Uses the same resource string for the dialog title as for the menu item label.
        /// </summary>
        private async void ChangeMeasurementGpsIntervall()
        {
            MeasurementGPSIntervallEnum gpsIntervall = await _informerService.ShowOptionSelection(Resources.settingslocation_act_gps_intervall, GpsIntervall, _measurementGPSIntervallDescription);
            if (GpsIntervall != gpsIntervall)
            {
                GpsIntervall = gpsIntervall;
            }
        }
        /// <summary>
        /// The published message carries both the GPS flag and the current GpsIntervall. The
        /// interval must therefore be set before this flag when values are loaded.
        /// </summary>
        private bool UseGps
        {
            get => _useGps;
            set
            {
                if (SetProperty(ref _useGps, value))
                {
                    _messenger.Publish(new UseGpsDataMessage(UseGps, GpsIntervall));
                    _changeMeasurementGpsDataMenuItemViewModel.SwitchState = _useGps;
                }
            }
        }
        #endregion Properties


        #region OnNavigatedTo
        /// <summary>
        /// Assigns every property from the received settings, refreshes the item details, attaches
        /// the switch handlers, and finally fetches the save callback used by OnNavigatedFrom.
        /// </summary>
        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            _settings = GetObjectFromNavigationContext<DataModel.Impl.Settings.Settings>(parameters);

            // Each setter here may publish a message if the loaded value differs from the current
            // field. GpsIntervall is assigned before UseGps so that any UseGpsDataMessage carries
            // the loaded interval.
            MeasurementMode = _settings.MeasurementMode;
            MeasurementUnit = _settings.MeasurementUnit;
            ToneActive = _settings.ToneActive;
            VibrationActive = _settings.VibrationActive;
            GpsIntervall = _settings.GPSIntervall_s;
            UseGps = _settings.UseGPS;
            EnergySavingModeAfterMinutes = _settings.EnergySavingModeAfterMinutes;

            // Details are set explicitly because a setter skips its Detail update when the loaded
            // value equals the field's current value, such as the enum default on the first visit.
            _changeMeasurementEnergySavingMenuItemViewModel.Detail = _energySavingModeAfterMinutesEnum[EnergySavingModeAfterMinutes];
            _changeUnitOfMeasurementMenuItemViewModel.Detail = _measurementUnitDescription[MeasurementUnit];
            _changeMeasurementModeMenuItemViewModel.Detail = _measurementModeDescription[MeasurementMode];
            _changeMeasurementEnergySavingMenuItemViewModel.Detail = _energySavingModeAfterMinutesEnum[EnergySavingModeAfterMinutes];
            _changeMeasurementGpsIntervallMenuItemViewModel.Detail = _measurementGPSIntervallDescription[GpsIntervall];
            // Runs after the properties are loaded so the switches start from the stored values
            // before their change handlers are attached.
            InitialState();
            _saveSettings = GetObjectFromNavigationContext<Action<DataModel.Impl.Settings.Settings>>(parameters);
        }
        #endregion

        #region OnNavigatedFrom
        /// <summary>
        /// Copies the backing fields straight into the settings object without going through the
        /// setters, so no messages are published here. It then hands the same instance to the save
        /// callback.
        /// </summary>
        public override void OnNavigatedFrom(NavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            _settings.MeasurementMode = _measurementMode;
            _settings.MeasurementUnit = _measurementUnit;
            _settings.ToneActive = _toneActive;
            _settings.VibrationActive = _vibrationActive;
            _settings.EnergySavingModeAfterMinutes = _energySavingModeAfterMinutes;
            _settings.UseGPS = _useGps;
            _settings.GPSIntervall_s = _gpsIntervall;

            _saveSettings(_settings);
        }
        #endregion OnNavigatedFrom
    }
}
