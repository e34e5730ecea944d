/*
 * Shows the calibrations stored for the connected pen device and lets the user select, delete, add
 * or edit them. When the page is opened for a product, it also lets the user choose which
 * calibration that product uses. OnNavigatedTo reads the navigation parameters, subscribes to
 * messenger messages and calls LoadFilteredItems, and OnNavigatedFrom removes those subscriptions.
 * For a FidlDevice, LoadFilteredItems only sends a GetCalibrations command; the list is built
 * later, when a FidlGetCalibrationsMessage arrives, by saving its items through the data manager
 * and reading them back in BuildCalibrationsList. For other devices the list is built straight
 * from the data manager, and the items' selection state drives ShowSelectAll and ShowDeselectAll,
 * which enable the bottom bar commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using DeviceCommunication;
using DeviceCommunication.Contract;
using DeviceCommunication.Contract.Messages;
using DeviceCommunication.Fidl;
using Pelnenix.VelneVel.Algos.Contract;
using fidlgen;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Pelnenix.VelneVel.UIData;
using Prism.Commands;
using Prism.Navigation;
using Syncfusion.DataSource.Extensions;
using Prism.Services;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
    public class CalibrationPageViewModel : ViewModelBaseNavigationAware
    {
        private readonly IDeviceManager _deviceManager;
        private readonly IDataManager _dataManager;
        private readonly IMessenger _messenger;
        private readonly IPageDialogService _dialogService;

        private IPenDevice _penDevice;
        /// <summary>
        /// When true, the page edits device calibrations; when false, it works for _product, and
        /// tapping an item that is not the product's calibration assigns it to the product.
        /// </summary>
        private bool _calibrationForDevice;
        private IProduct _product;
        private ISubscription<DeviceListChangedMessage> _deviceListChangedSubscription;
        private ISubscription<DeviceConnectedMessage> _deviceConnectedMessage;
        private ISubscription<DeviceDisconnectedMessage> _deviceDisconnectedMessage;
        private ISubscription<CalibrationSavedMessage> _calibrationSavedMessage;
        private ISubscription<AirValueWarningMessage> _airValueWarningMessage;
        private ISubscription<FidlGetCalibrationsMessage> _fidlGetCalibrationsMessage;
        /// <summary>
        /// When true, no list item is highlighted as the product's calibration.
        /// </summary>
        private bool _fromMainMenu = false;
        private IPersistenceService<AlgosCalibration> _calibrationPersistenceService;

        ObservableCollection<ButtonBarItemViewModel> _bottomBarButtons;
        /// <summary>
        /// Reset on every OnNavigatedTo and set after the first add navigation finishes, so later
        /// add taps do nothing until the page is shown again.
        /// </summary>
        bool _addCalibrationWasCalled = false;

        public static readonly Guid InfoServiceGuid = new Guid("285D8EF9-DDA8-6548-A353-1692C9E705FD");

        public ObservableCollection<ButtonBarItemViewModel> BottomBarButtons
        {
            get => _bottomBarButtons;
            set => SetProperty(ref _bottomBarButtons, value);
        }

        public CalibrationPageViewModel(IDeviceManager deviceManager, IDataManager dataManager,
            IMessenger messenger, IPersistenceService<AlgosCalibration> calibrationPersistenceService,
            INavigationService navigationService, IPageDialogService dialogService) : base(navigationService)
        {
            _deviceManager = deviceManager;
            _dataManager = dataManager;
            _messenger = messenger;
            _dialogService = dialogService;
            _calibrationPersistenceService = calibrationPersistenceService;
            LogManager.DebugWriteLine($"{DateTime.Now} {this}.CalibrationPageViewModel ctor called");
            // Delete and deselect-all are enabled while any item is selected, and select-all while
            // any item is unselected; ObservesProperty re-evaluates CanExecute whenever the named
            // property changes.
            BottomBarButtons = new ObservableCollection<ButtonBarItemViewModel>
            {
                new ButtonBarItemViewModel(GlobalImages.AddImage,
                    new DelegateCommand(CallAddCalibration)),
                new ButtonBarItemViewModel(GlobalImages.DeleteImage,
                    new DelegateCommand(DeleteCalibrations, () => ShowDeselectAll)
                        .ObservesProperty(() => ShowDeselectAll)),
                new ButtonBarItemViewModel(GlobalImages.CheckAllImage,
                    new DelegateCommand(SelectAll, () => ShowSelectAll)
                        .ObservesProperty(() => ShowSelectAll)),
                new ButtonBarItemViewModel(GlobalImages.UncheckAllImage,
                    new DelegateCommand(DeselectAll, () => ShowDeselectAll)
                        .ObservesProperty(() => ShowDeselectAll)),
            };
        }

        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            _addCalibrationWasCalled = false;
            try
            {
                _penDevice = _deviceManager.CurrentDevice;

                // The air value prompt is shown here only while the device manager's
                // AirValueWarningShown flag is false, and SetNewAirValue sets that flag.
                if (!_deviceManager.AirValueWarningShown && _deviceManager.IsConnected)
                {
                    SetNewAirValue();
                }

                UpdateIsConnectedProperty();

                // New subscriptions are created on every navigation to the page and are released
                // in OnNavigatedFrom, so the handlers run only while the page is shown.
                _deviceListChangedSubscription = _messenger.Subscribe<DeviceListChangedMessage>(OnDeviceListChangedMessage);
                _deviceConnectedMessage = _messenger.Subscribe<DeviceConnectedMessage>(OnDeviceConnectedMessage);
                _deviceDisconnectedMessage = _messenger.Subscribe<DeviceDisconnectedMessage>(OnDeviceDisconnectedMessage);
                _calibrationSavedMessage = _messenger.Subscribe<CalibrationSavedMessage>(OnCalibrationSavedMessage);
                _airValueWarningMessage = _messenger.Subscribe<AirValueWarningMessage>(OnNewAirValueWarningMessage);
                _fidlGetCalibrationsMessage = _messenger.Subscribe<FidlGetCalibrationsMessage>(OnFidlGetCalibrationsMessage);

                // On back navigation the parameters are not read again, so _calibrationForDevice,
                // _product and _fromMainMenu keep the values from the earlier forward navigation.
                if (!parameters.IsBackNav())
                {
                    _calibrationForDevice = GetObjectFromNavigationContext<bool>(parameters);
                    _product = GetObjectFromNavigationContext<IProduct>(parameters);
                    // The flag is changed only when the parameter is present and holds a bool;
                    // otherwise it keeps its previous value.
                    if (parameters.ContainsKey("FromMainMenu"))
                    {
                        if (parameters["FromMainMenu"] is bool selected)
                            _fromMainMenu = selected;
                    }
                }
                //Prüfung, ob es eine Kalibrierung für das aktive Produkt gibt
                if (!_calibrationForDevice)
                {
                    // The product's calibration is looked up by product ID together with the
                    // device Name, which serves as the serial number; it is used to highlight one
                    // list item and to decide what tapping an item does.
                    string serialNumber = _deviceManager.CurrentDevice.Name;
                    _calibrationOfProduct = _dataManager.GetCalibrationForProduct(_product.ID, serialNumber);
                }

                LoadFilteredItems();
            }
            catch (Exception e)
            {
                e.Message.ToString();
                throw;
            }
        }

        /// <summary>
        /// The flag is set before the dialog is awaited. After the user confirms, the pen is told
        /// to take its next reading as the air value, and the call is skipped when there is no
        /// current pen.
        /// </summary>
        private async void SetNewAirValue()
        {
            _deviceManager.AirValueWarningShown = true;
            await _dialogService.DisplayAlertAsync(Resources.all_force_air_value, null, Resources.ok);
            _penDevice?.SetNextValueAsAirValue();
        }

        /// <summary>
        /// Shows the prompt whether or not AirValueWarningShown is already set.
        /// </summary>
        private void OnNewAirValueWarningMessage(AirValueWarningMessage obj)
        {
            SetNewAirValue();
        }

        public override void OnNavigatedFrom(NavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);

            _messenger.UnSubscribe(_deviceListChangedSubscription);
            _messenger.UnSubscribe(_deviceConnectedMessage);
            _messenger.UnSubscribe(_deviceDisconnectedMessage);
            _messenger.UnSubscribe(_calibrationSavedMessage);
            _messenger.UnSubscribe(_airValueWarningMessage);
            _messenger.UnSubscribe(_fidlGetCalibrationsMessage);
        }

        /// <summary>
        /// Attached to each item's SelectedChanged event, so the button states follow every
        /// selection change.
        /// </summary>
        void ApplicationListItemViewModelOnSelectedChanged(object sender, EventArgs eventArgs)
        {
            RefreshButtons();
        }

        /// <summary>
        /// Example: with three items and one selected, both flags are true; with none selected,
        /// only ShowSelectAll is true; with an empty list, both are false.
        /// </summary>
        void RefreshButtons()
        {
            ShowSelectAll = Calibrations.Any(it => !it.Selected);
            ShowDeselectAll = Calibrations.Any(it => it.Selected);
        }

        /// <summary>
        /// Leaves the list unchanged when disconnected or when there is no current device. For a
        /// FidlDevice the result arrives later through OnFidlGetCalibrationsMessage instead of
        /// being built here.
        /// </summary>
        private void LoadFilteredItems()
        {
            if (!IsConnected)
                return;

            if (_deviceManager.CurrentDevice == null)
                return;

            // evaluate if the calibrations still has to be requested or if we can take it from DB
            if (_deviceManager.CurrentDevice is FidlDevice fidlDevice)
            {
                LogManager.DebugWriteLine($"{DateTime.Now} {this}.LoadFilteredItems() send fidl request GetCalibrations");
                fidlDevice.SendFidlCommand(FidlCommand.GetCalibrations);
            }
            else
            {
                BuildCalibrationsList();
            }
        }

        /// <summary>
        /// Each name is decoded as UTF-8 and its trailing NUL padding is trimmed, so the bytes
        /// "Cal1\0\0" become "Cal1". A null or empty array saves nothing, so the stored
        /// calibrations stay as they were.
        /// </summary>
        private void SaveFidlCalibrations(string serialNumber, fidlgen.CalibrationManager.CalibrationListItem[] fidlCalibrations)
        {
            if (fidlCalibrations != null && fidlCalibrations.Length > 0)
            {
                LogManager.DebugWriteLine($"{this} got {fidlCalibrations.Length} calibrations");
                List<IAlgosCalibration> calibrations = new List<IAlgosCalibration>();
                foreach (var calibration in fidlCalibrations)
                {
                    var newCal = new AlgosCalibration
                    {
                        Name = Encoding.UTF8.GetString(calibration.calibrationName).TrimEnd('\0'),
                        CalibrationId = calibration.calibrationId
                    };
                    calibrations.Add(newCal);
                }
                _dataManager.SavePen2Calibrations(serialNumber, calibrations);
            }
        }

        private void OnFidlGetCalibrationsMessage(FidlGetCalibrationsMessage obj)
        {
            LogManager.DebugWriteLine($"{DateTime.Now} {this}.OnFidlGetCalibrationsMessage() received FidlGetCalibrationsMessage with {obj.Calibrations.Length} calibrations");
            // The items are stored under the current device's name and then read back, so the list
            // shows the stored records with their IDs rather than the raw message items.
            SaveFidlCalibrations(_deviceManager.CurrentDevice.Name, obj.Calibrations);

            BuildCalibrationsList();
        }

        /// <summary>
        /// When disconnected, the list and buttons are left unchanged, but a Calibrations change
        /// notification is still raised.
        /// </summary>
        private void BuildCalibrationsList()
        {
            if (IsConnected)
            {
                if (_deviceManager.CurrentDevice != null)
                {
                    var allCalibrations = _dataManager.GetCalibrationsForSerialNumber(_deviceManager.CurrentDevice.Name).ToList();
                    LogManager.DebugWriteLine($"allCalibrations: {allCalibrations.Count()}");

                    // Filters with string.Contains, which is a case-sensitive substring match; a
                    // null or empty SearchText shows every stored calibration.
                    IEnumerable<IAlgosCalibration> calibrations = !string.IsNullOrEmpty(SearchText) ?
                        (from c in allCalibrations where c.Name.Contains(SearchText) select c) :
                        allCalibrations;

                    Calibrations.Clear();
                    foreach (IAlgosCalibration calibration in calibrations)
                    {
                        // An item is highlighted when its ID equals the product's calibration ID,
                        // unless the page was opened from the main menu.
                        bool isCalOfProduct = _calibrationOfProduct != null && _calibrationOfProduct.ID == calibration.ID;
                        CalibrationViewModel calibrationViewModel = new CalibrationViewModel(calibration, _fromMainMenu ? false : isCalOfProduct);
                        calibrationViewModel.SelectedChanged += ApplicationListItemViewModelOnSelectedChanged;
                        // This cast requires every stored calibration to be an AlgosCalibration;
                        // any other IAlgosCalibration implementation throws InvalidCastException
                        // here.
                        List<string> listtoconvert = CreateNormalizationAndCalibration((AlgosCalibration)calibration);
                        calibrationViewModel.CalInfoNames = listtoconvert;
                        Calibrations.Add(calibrationViewModel);
                        LogManager.DebugWriteLine($"Calibration loaded: {calibration.Name} created on {calibration.Timestamp}");
                    }
                }
                RefreshButtons();
            }
            RaisePropertyChanged(nameof(Calibrations));
        }

        /// <summary>
        /// Returns one entry per normalization slot followed by one per calibration slot. Active
        /// slots become "N." or "C." plus the slot name, and inactive slots become empty strings,
        /// so positions stay aligned. Example: normalization names [A,B] with flags [true,false]
        /// and calibration [X] flagged true give ["N.A","","C.X"]. The method also overwrites
        /// pen.CalData, so after the list is built it holds the last item's data.
        /// </summary>
        private List<string> CreateNormalizationAndCalibration(AlgosCalibration calibration)
        {
            List<string> inscallist = new List<string>();
            IPenDevice pen = _deviceManager.CurrentDevice;
            pen.CalData = new AlgosCalibrationUi(calibration, _calibrationPersistenceService);
            var normData = pen.CreateNormalization(false, calibration);
            var calData = pen.CreateCalibration(false, false, true, calibration);
            AlgoSRS_NormInfo normInfo = new AlgoSRS_NormInfo();
            // A null normalization or calibration result adds no entries for that part.
            if (normData != null)
            {
                normData.GetInfo(out normInfo);
                for (int knot = 0; knot < normInfo.NameOfNormalization.Count(); knot++)
                {
                    if (normInfo.bIsNormiert[knot] == true)
                    {
                        inscallist.Add(string.Concat("N.", normInfo.NameOfNormalization.ToList()[knot]));
                    }
                    else
                    {
                        inscallist.Add("");
                    }
                }
            }
            AlgosRsKalInfo kalInfo = new AlgosRsKalInfo();
            if (calData != null)
            {
                calData.GetInfo(out kalInfo);
                for (int knotCal = 0; knotCal < kalInfo.NameOfCalibration.Count(); knotCal++)
                {
                    if (kalInfo.bIsKalibriert.ToList()[knotCal] == true)
                    {
                        inscallist.Add(string.Concat("C.", kalInfo.NameOfCalibration.ToList()[knotCal]));
                    }
                    else
                    {
                        inscallist.Add("");
                    }
                }
            }
            return inscallist;
        }

        /// <summary>
        /// The flag is set only after the AddCalibration task completes.
        /// </summary>
        private async void CallAddCalibration()
        {
            await AddCalibration();
            _addCalibrationWasCalled = true;
        }

        /// <summary>
        /// Returns true in both paths; when add was already called, it returns without navigating.
        /// </summary>
        private async Task<bool> AddCalibration()
        {
            if (_addCalibrationWasCalled)
            {
                return true;
            }

            // The live Calibrations collection is passed to the edit page, not a copy of it.
            NavigationParameters navigationParameters = new NavigationParameters
            {
                {"CalibrationForDevice", _calibrationForDevice},
                {"Mode", "Add" },
                {"Calibrations", Calibrations }
            };

            // The product is passed only in product mode; in device mode the parameter is left
            // out.
            if (!_calibrationForDevice)
            {
                navigationParameters.Add("Product", _product);
            }

            await NavigationService.FiNavigateAsync("EditCalibrationPage", navigationParameters);
            return true;
        }

        public ICommand SelectCalibrationCommand
        {
            // A new command instance is created on every read of the property.
            get { return new DelegateCommand<CalibrationViewModel>(SelectCalibration); }
        }

        private void SelectCalibration(CalibrationViewModel calibration)
        {
            SelectedItem = calibration;
        }

        public ICommand ConnectCommand
        {
            get
            {
                // Created once and reused; it is enabled only while disconnected and is
                // re-evaluated whenever IsConnected changes.
                if (_connectCommand == null)
                {
                    _connectCommand = new NavigateCommand(NavigationService, "ConnectionPage", () => !IsConnected)
                        .ObservesProperty(() => IsConnected);
                }

                return _connectCommand;
            }
        }

        private ObservableCollection<CalibrationViewModel> _calibrations = new ObservableCollection<CalibrationViewModel>();

        public ObservableCollection<CalibrationViewModel> Calibrations
        {
            get => _calibrations;
            set => SetProperty(ref _calibrations, value);
        }

        private IAlgosCalibration _calibrationOfProduct;
        private CalibrationViewModel _selectedItem;
        private bool _isConnected;
        private bool _isDisconnected;
        private string _searchText;
        private bool _showSelectAll;
        private bool _showDeselectAll;
        private ICommand _connectCommand;

        /// <summary>
        /// The setter acts as a navigation trigger and only fires when connected, the value changed
        /// and the value is not null. In device mode it opens the edit page. If the item is the
        /// product's calibration, it opens the edit page with the product. Otherwise it assigns the
        /// item to the product and navigates back.
        /// </summary>
        public CalibrationViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (IsConnected && SetProperty(ref _selectedItem, value) && value != null)
                {
                    NavigationParameters navigationParameters = new NavigationParameters();

                    if (_calibrationForDevice)
                    {
                        NavigateToEditCalibralibrationPage(navigationParameters);
                    }
                    else if (_calibrationOfProduct != null && SelectedItem.AlgosCalibration.ID == _calibrationOfProduct.ID)
                    {
                        NavigateToEditCalibralibrationPage(navigationParameters, _product);
                    }
                    else
                    {
                        string serialNumber = _deviceManager.CurrentDevice.Name;
                        int calibrationID = SelectedItem.AlgosCalibration.ID;
                        _dataManager.SetCalibrationForProduct(_product.ID, serialNumber, calibrationID);
                        _ = NavigationService.FiNavigateBackAsync();
                    }

                    // The backing field is cleared without a change notification, so tapping the
                    // same item again counts as a change.
                    _selectedItem = null;
                }
            }
        }

        /// <summary>
        /// In device mode product is null. The navigation task is not awaited.
        /// </summary>
        private void NavigateToEditCalibralibrationPage(NavigationParameters navigationParameters, IProduct product = null)
        {
            navigationParameters.Add("Calibration", SelectedItem);
            navigationParameters.Add("Mode", "Edit");
            navigationParameters.Add("CalibrationForDevice", _calibrationForDevice);
            navigationParameters.Add("Product", product);
            navigationParameters.Add("Calibrations", Calibrations);

            NavigationService.FiNavigateAsync("EditCalibrationPage", navigationParameters);
        }

        private void UpdateIsConnectedProperty()
        {
            // Treated as disconnected when there is no device manager.
            IsConnected = _deviceManager?.IsConnected ?? false;
        }

        public bool IsConnected
        {
            get { return _isConnected; }
            private set
            {
                SetProperty(ref _isConnected, value);
                // IsDisconnected is always kept as the inverse of IsConnected for bindings.
                IsDisconnected = !_isConnected;
            }
        }

        public bool IsDisconnected
        {
            get { return _isDisconnected; }
            private set
            {
                SetProperty(ref _isDisconnected, value);
            }
        }

        public string SearchText
        {
            get { return _searchText; }
            set
            {
                // Only a changed value triggers a reload, and for a FidlDevice each reload sends a
                // new GetCalibrations request.
                SetProperty(ref _searchText, value, LoadFilteredItems);
            }
        }

        private void OnDeviceListChangedMessage(DeviceListChangedMessage message)
        {
            UpdateIsConnectedProperty();
        }

        private void OnDeviceConnectedMessage(DeviceConnectedMessage message)
        {
            // Refreshes the cached pen, since a newly connected device can differ from the one
            // read in OnNavigatedTo.
            _penDevice = _deviceManager.CurrentDevice;
            UpdateIsConnectedProperty();
        }

        private void OnDeviceDisconnectedMessage(DeviceDisconnectedMessage message)
        {
            UpdateIsConnectedProperty();
        }

        private void OnCalibrationSavedMessage(CalibrationSavedMessage message)
        {
            // The saved calibration becomes the highlighted product calibration, and the list is
            // reloaded to include it.
            _calibrationOfProduct = message.Calibration;
            LogManager.DebugWriteLine($"{this}.OnCalibrationSavedMessage(): call LoadFilteredItems()");
            LoadFilteredItems();
        }

        public bool ShowSelectAll 
        {
            get => _showSelectAll;
            set => SetProperty(ref _showSelectAll, value);
        }

        public bool ShowDeselectAll
        {
            get => _showDeselectAll;
            set => SetProperty(ref _showDeselectAll, value);
        }

        void SelectAll()
        {
            SelectAllItems(true);
        }

        void DeselectAll()
        {
            SelectAllItems(false);
        }

        private void SelectAllItems(bool selected)
        {
            // Each Selected assignment raises SelectedChanged, so RefreshButtons runs once per
            // item.
            Calibrations.ForEach(i => { i.Selected = selected; });
        }

        /// <summary>
        /// Runs only after the user confirms. It walks the list backwards so that RemoveAt never
        /// shifts indices not yet visited. Each item is removed from the list before its database
        /// delete, and the delete result is only logged.
        /// </summary>
        private async void DeleteCalibrations()
        {
            LogManager.DebugWriteLine("DeleteCalibrations called");
            if (await _dialogService.DisplayAlertAsync(Resources.all_warning, Resources.all_delete_selected_confirmation, Resources.ok, Resources.dialog_cancel) == false)
            {
                return;
            }
            LogManager.DebugWriteLine("Closed Display Alert");

            for (var i = Calibrations.Count - 1; i >= 0; i--)
            {
                LogManager.DebugWriteLine("Entered in for loop");
                var calibration = Calibrations[i];
                if (calibration.Selected)
                {
                    LogManager.DebugWriteLine($"Count before delete: {Calibrations.Count}");
                    Calibrations.RemoveAt(i);
                    LogManager.DebugWriteLine($"Count after delete: {Calibrations.Count}");
                    bool result = _dataManager.Delete<AlgosCalibration>(calibration.AlgosCalibration.ID);
                    LogManager.DebugWriteLine($"Deletion in DB successful: {result}");
                }
            }
            RefreshButtons();
            LogManager.DebugWriteLine("DeleteCalibrations leave");
        }
    }
}
