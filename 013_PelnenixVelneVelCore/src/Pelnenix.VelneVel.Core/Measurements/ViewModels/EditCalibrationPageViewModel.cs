/*
 * Backs a page that creates or edits one calibration for the currently connected pen device. When
 * the page is entered, it reads the mode and context objects from the navigation parameters and
 * asks the device for normalization and calibration objects. It then restores or creates the
 * per-group calibration data and builds a flat list of item view models, with normalization groups
 * first and calibration groups after them. When the user navigates back, it stores the data as
 * bytes in the calibration's Information, corrects a duplicate name, saves through the data
 * manager and publishes a saved message. Device messages keep IsConnected current, and a
 * disconnect returns the user to the main menu.
 */
using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.DataAccess.Contract;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;
using System.Windows.Input;
using Pelnenix.VelneVel.Algos;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Infrastructure;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.UIData;
using DeviceCommunication.Contract;
using DeviceCommunication.Contract.Messages;
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
    public class EditCalibrationPageViewModel : ViewModelBaseNavigationAware
    {
        #region Fields
        /// <summary>
        /// Provides the current device and its connection state; SaveAsync and the navigation
        /// handlers check it before any device work.
        /// </summary>
        private readonly IDeviceManager _deviceManager;
        private readonly IPageDialogService _dialogService;
        private readonly IDataManager _dataManager;
        private readonly IMessenger _messenger;
        /// <summary>
        /// Flat item list: indices 0 to _nGruppenNorm-1 hold normalization items and calibration
        /// group i sits at _nGruppenNorm + i. With 2 normalization groups and 3 calibration groups,
        /// calibration group 1 is at index 3. It is filled once per forward navigation and reused
        /// when returning to this page.
        /// </summary>
        private IList<CalibrationItemViewModel> _calibrationItemViewModels = new List<CalibrationItemViewModel>();
        private INormalization _normalization;
        private ICalibration _calibration;
        private IProduct _product;
        private string _calibrationName;
        /// <summary>
        /// Compared against "Add" and "Edit"; any other value makes SaveAsync store nothing.
        /// </summary>
        private string _mode;
        /// <summary>
        /// In Add mode, false means the saved calibration is also linked to _product.
        /// </summary>
        private bool _calibrationForDevice;

        /// <summary>
        /// enthält die Anzahl der Normalisierungsgruppen
        /// </summary>
        private int _nGruppenNorm;
        /// <summary>
        /// enthält die Anzahl der Kalibrierungsgruppen
        /// </summary>
        private int _nGruppenCal;
        /// <summary>
        /// enthält die Anzahl der Korrekuraktionen
        /// </summary>
        private int _nKorrKal;

        /// <summary>
        /// Per-group calibration data that the calibration items share; on save it is serialized
        /// into the calibration's Information bytes.
        /// </summary>
        private AlgosCalibrationData _algosCalibrationData;
        private ObservableCollection<CalibrationViewModel> _calibrations;
        /// <summary>
        /// Subscription handles are kept so OnNavigatedFrom can unsubscribe exactly the handlers
        /// registered in OnNavigatingTo.
        /// </summary>
        private ISubscription<DeviceConnectedMessage> _deviceConnectedMessage;
        private ISubscription<DeviceDisconnectedMessage> _deviceDisconnectedMessage;
        private ISubscription<DeviceListChangedMessage> _deviceListChangedSubscription;
        private readonly IPersistenceService<AlgosCalibration> _calibrationPersistenceService;
        private readonly ICalculationService _calculationService;
        private readonly IModalPageService _modalPageService;

        #endregion Fields
        #region Constructor

        /// <summary>
        /// Dependencies are only stored here; everything that needs navigation context happens in
        /// OnNavigatingTo.
        /// </summary>
        public EditCalibrationPageViewModel(INavigationService navigationService, IDeviceManager deviceManager, IPageDialogService dialogService, IDataManager dataManager, IMessenger messenger, IPersistenceService<AlgosCalibration> calibrationPersistenceService, ICalculationService calculationService , IModalPageService modalPageService) :
            base(navigationService)
        {
            _deviceManager = deviceManager;
            _dialogService = dialogService;
            _dataManager = dataManager;
            _messenger = messenger;
            _calibrationPersistenceService = calibrationPersistenceService;
            _calculationService = calculationService;
            _modalPageService = modalPageService;
            // The command and OnNavigatedFrom both reach the same Save path.
            SaveCommand = new DelegateCommand(Save);
        }
        #endregion


        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            
            try
            {
                base.OnNavigatedTo(parameters);
                // Runs after OnNavigatingTo, including when returning from an item sub-page, so
                // item states are refreshed from the device objects here.
                if (!_deviceManager.IsConnected)
                {
                    NavigationService.FiNavigateAsync("MainMenuPage");
                }
                else
                {
                    UpdateCalibrationItemViewModels();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
           
        }

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
          
            try
            {
                base.OnNavigatingTo(parameters);
                // IsConnected is refreshed first because the branch below depends on it.
                UpdateIsConnectedProperty();
                if (!IsConnected)
                {
                    NavigationService.FiNavigateAsync("MainMenuPage");
                }
                else
                {
                    _deviceListChangedSubscription = _messenger.Subscribe<DeviceListChangedMessage>(OnDeviceListChangedMessage, true);
                    _deviceConnectedMessage = _messenger.Subscribe<DeviceConnectedMessage>(OnDeviceConnectedMessage, true);
                    _deviceDisconnectedMessage = _messenger.Subscribe<DeviceDisconnectedMessage>(OnDeviceDisconnectedMessage, true);

                    // Avoid setting the fields again, if user clicks the hardware back button from Edit-Page
                    if (!parameters.IsBackNav())
                    {
                        // Each context object is fetched by its type argument. On a back
                        // navigation the values from the first visit are kept.
                        _mode = this.GetObjectFromNavigationContext<string>(parameters);
                        _calibrationForDevice = this.GetObjectFromNavigationContext<bool>(parameters);
                        _product = this.GetObjectFromNavigationContext<IProduct>(parameters);
                        CalibrationVm = this.GetObjectFromNavigationContext<CalibrationViewModel>(parameters);
                        _calibrations = this.GetObjectFromNavigationContext<ObservableCollection<CalibrationViewModel>>(parameters);
                    }

                    if (_mode == "Add") // if we use the function - Create new Calibration
                    {
                        // On a fresh Add a new calibration is named with the first free default
                        // name and timestamped. On a back navigation in Add mode, the existing
                        // calibration is stored right away under the current device name.
                        if (!parameters.IsBackNav())
                        {
                            AlgosCalibration calibration = new AlgosCalibration()
                            {
                                Name = GetDefaultCalibrationName(),
                                Timestamp = DateTime.Now

                            };
                            // The second argument is true only when a product was passed in.
                            CalibrationVm = new CalibrationViewModel(calibration, _product != null);
                            CalibrationName = CalibrationVm.Name;
                        }
                        else
                        {
                            string devicename = _deviceManager.CurrentDevice.Name;
                            AlgosCalibration calibration = CalibrationVm.AlgosCalibration as AlgosCalibration;

                            _dataManager.SaveCalibration(devicename,calibration);
                        }
                    }
                    else if (_mode == "Edit") // if we use the function - Edit of an existing calibration
                    {
                        CalibrationName = CalibrationVm.Name;
                    }

                    if (!parameters.IsBackNav())
                    {
                        AlgosCalibration calibration = CalibrationVm.AlgosCalibration as AlgosCalibration;
                        // Must run before the next line, because a new AlgosCalibrationData is
                        // sized from _nGruppenCal and _nKorrKal, which this call sets.
                        CreateNormalizationAndCalibration(calibration);

                        // Existing Information bytes are deserialized; otherwise empty data is
                        // created for the device's group counts.
                        _algosCalibrationData = CalibrationVm.AlgosCalibration.Information != null ? Deserialize(CalibrationVm.AlgosCalibration) : new AlgosCalibrationData(_nGruppenCal, _nKorrKal);
                        CreateCalibrationItemViewModels();
                    }

                    // CalibrationItemViewModel remember me
                    for (int i = 0; i < _nGruppenCal; i++)
                    {
                        AlgosCalibrationDataItem algosCalibrationDataItem = _algosCalibrationData.GetCalibrationItem(i, 0);
                        _calibrationItemViewModels[_nGruppenNorm + i].AlgosCalibrationDataItem = algosCalibrationDataItem;
                    }
                }
            }
            catch (Exception ex)
            {
                string info = ex.Message;
                throw;
            }
           
        }
        /// <summary>
        /// Attaches a UI wrapper of the calibration to the device, creates the device's
        /// normalization and calibration objects for it, and reads their group counts into the
        /// _nGruppen and _nKorrKal fields.
        /// </summary>
        void CreateNormalizationAndCalibration(AlgosCalibration calibration)
        {
            IPenDevice penDevice = _deviceManager.CurrentDevice;
            penDevice.CalData = new AlgosCalibrationUi(calibration, _calibrationPersistenceService);
            _normalization = penDevice.CreateNormalization(false, calibration);
            _calibration = penDevice.CreateCalibration(false, false, true, calibration);

            AlgosRsKalInfo info = default;
            _calibration.GetInfo(out info);
            _nGruppenCal = info.nGruppen;
            _nKorrKal = info.nKorrkal;

            AlgoSRS_NormInfo algoSRS_NormInfo = default;
            _normalization.GetInfo(out algoSRS_NormInfo);
            _nGruppenNorm = algoSRS_NormInfo.nGruppen;
        }

        /// <summary>
        /// Saving and disposing of the device objects happen only on back navigation. Unsubscribing
        /// happens on every navigation away, so the handlers stop while a sub-page is open.
        /// </summary>
        public override void OnNavigatedFrom(NavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);
            try
            {
                if (parameters.IsBackNav())
                {
                    LogManager.DebugWriteLine("TRYING TO SAVE");
                    // Save is not awaited. If a duplicate name brings up an alert, the store and
                    // publish steps run after this method has already disposed of the objects and
                    // unsubscribed.
                    Save();
                    _normalization?.Dispose();
                    _calibration?.Dispose();
                }

                _messenger.UnSubscribe<DeviceListChangedMessage>(_deviceListChangedSubscription);
                _messenger.UnSubscribe<DeviceConnectedMessage>(_deviceConnectedMessage);
                _messenger.UnSubscribe<DeviceDisconnectedMessage>(_deviceDisconnectedMessage);
            }
            catch (Exception ex)
            {
                LogManager.DebugWriteLine("EXCEPTION CAN'T SAVE");
                string info = ex.Message;
                throw;
            }
            
        }

        #region Properties
        /// <summary>
        /// Exposed as IEnumerable so the page can bind to the list but cannot change it.
        /// </summary>
        public IEnumerable<CalibrationItemViewModel> CalibrationItemViewModels
        {
            get
            {
                return _calibrationItemViewModels;
            }
        }
        public string CalibrationName
        {
            get => _calibrationName;
            set
            {
                // Only a changed value is copied into CalibrationVm.Name, so CalibrationVm must
                // already be set before this setter is first used.
                if (SetProperty(ref _calibrationName, value))
                {
                    CalibrationVm.Name = value;
                }
            }
        }

        CalibrationViewModel _algosCalibrationVm;

        CalibrationViewModel CalibrationVm
        {
            get
            {
                return _algosCalibrationVm;
            }
            set { SetProperty(ref _algosCalibrationVm, value); }
        }
        #endregion Properties


        /// <summary>
        /// Tries "&lt;title&gt; 1", "&lt;title&gt; 2" and so on, and returns the first name that no
        /// entry in _calibrations uses. For example, if "&lt;title&gt; 1" and "&lt;title&gt; 2"
        /// exist, it returns "&lt;title&gt; 3". The loop ends because the collection is finite.
        /// </summary>
        private string GetDefaultCalibrationName()
        {
            for (int i = 1; ; ++i)
            {
                string searchedName = $"{Resources.calibration_act_title} {i}";
                bool nameAvailable = _calibrations.All(calibration => calibration.AlgosCalibration.Name != searchedName);
                if (nameAvailable)
                {
                    return searchedName;
                }
            }
        }

        /// <summary>
        /// Appends items in the same order that the index layout of _calibrationItemViewModels
        /// expects. Normalization items get no calibration object and no data. Calibration items
        /// get both objects and the shared _algosCalibrationData.
        /// </summary>
        void CreateCalibrationItemViewModels()
        {
            // Normalization
            if (_normalization != null)
            {
                AlgoSRS_NormInfo algoSRS_NormInfo = default;
                _normalization.GetInfo(out algoSRS_NormInfo);
                List<string> sNameOfNormalization = algoSRS_NormInfo.NameOfNormalization.ToList();
                // The number of items comes from the number of names, and the later indexing
                // relies on it being equal to _nGruppenNorm.
                int count = sNameOfNormalization.Count;
                for (int i = 0; i < count; i++)
                {
                    string label = Resources.normalization_act_title + " " + sNameOfNormalization[i];
                    _calibrationItemViewModels.Add(new CalibrationItemViewModel(NavigationService, _calculationService, false, _normalization, null, i, label, algoSRS_NormInfo.bIsNormiert[i], _modalPageService, null));
                }
            }

            // Calibration
            if (_calibration != null)
            {
                AlgosRsKalInfo algosRsKalInfo = default;
                _calibration.GetInfo(out algosRsKalInfo);
                List<bool> sStateOfcalibration = algosRsKalInfo.bIsKalibriert.ToList();
                List<string> sNameOfCalibration = algosRsKalInfo.NameOfCalibration.ToList();
                for (int i = 0; i < sNameOfCalibration.Count; i++)
                {
                    string label = Resources.calibration_act_title + " " + sNameOfCalibration[i];
                    var calibrationItemViewModel = new CalibrationItemViewModel(NavigationService, _calculationService,true,_normalization, _calibration, i, label, sStateOfcalibration[i], _modalPageService, _algosCalibrationData);
                    _calibrationItemViewModels.Add(calibrationItemViewModel);
                }
            }
        }

        /// <summary>
        /// Re-reads the device state after returning from an item page and copies it onto the
        /// existing items, without rebuilding the list.
        /// </summary>
        void UpdateCalibrationItemViewModels()
        {
            // Normalization
            if (_normalization != null)
            {
                AlgoSRS_NormInfo algoSRS_NormInfo = default;
                _normalization.GetInfo(out algoSRS_NormInfo);
                //Update Items
                for (int i = 0; i < _nGruppenNorm; i++)
                {
                    // IsNormalized is written while NavigationToNormalization is false, and the
                    // flag is set back to true afterwards. The item's own code decides what the
                    // flag affects during the write.
                    _calibrationItemViewModels[i].NavigationToNormalization = false;
                    _calibrationItemViewModels[i].IsNormalized = algoSRS_NormInfo.bIsNormiert[i];
                    _calibrationItemViewModels[i].NavigationToNormalization = true;
                   
                }
            }


            // Calibration
            if (_calibration != null)
            {
                AlgosRsKalInfo algosRsKalInfo = default;
                _calibration.GetInfo(out algosRsKalInfo);
                List<bool> sStateOfcalibration = algosRsKalInfo.bIsKalibriert.ToList();

                for (int i = 0; i < _nGruppenCal; i++)
                {
                    _calibrationItemViewModels[_nGruppenNorm + i].NavigationToNormalization = false;
                    // Calibration items reuse IsNormalized to show the calibrated state of their
                    // group.
                    _calibrationItemViewModels[_nGruppenNorm + i].IsNormalized = sStateOfcalibration[i];
                    _calibrationItemViewModels[_nGruppenNorm + i].NavigationToNormalization = true;
                    AlgosCalibrationDataItem algosCalibrationDataItem = _algosCalibrationData.GetCalibrationItem(i, 0);
                    _calibrationItemViewModels[_nGruppenNorm + i].AlgosCalibrationDataItem = algosCalibrationDataItem;
                }
            }

        }

        public ICommand SaveCommand { get; private set; }

        /// <summary>
        /// Entry point for the command and OnNavigatedFrom; the work happens in SaveAsync.
        /// </summary>
        private async void Save()
        {


          
            LogManager.DebugWriteLine("ENTERED IN SAVE()");
            await SaveAsync();
            
        }
        private async Task<bool> SaveAsync()
        {
           
            // Without a connected device nothing is saved: the user is sent to the main menu and
            // the result is false.
            if (!_deviceManager.IsConnected)
            {
                LogManager.DebugWriteLine("ENTERED IN if (!_deviceManager.IsConnected)");
                NavigationService.FiNavigateAsync("MainMenuPage");
                return false;
            }
           
            try
            {
                if (_mode == "Add")
                {
                    LogManager.DebugWriteLine("ENTERED IN if (_mode == Add)");
                    await SaveCalibration();
                    
                    // Linking needs a non-null _product, since its ID is read below.
                    if (!_calibrationForDevice)
                    {
                        LogManager.DebugWriteLine("ENTERED IN 	if (!_calibrationForDevice)");
                        var calibration = CalibrationVm.AlgosCalibration as AlgosCalibration;
                        if (calibration != null)
                        {
                            LogManager.DebugWriteLine("ENTERED IN 	if (calibration != null)");
                            _dataManager.SetCalibrationForProduct(_product.ID, _deviceManager.CurrentDevice.Name, calibration.ID);
                        }
                    }
                }

                else if (_mode == "Edit")
                {
                    LogManager.DebugWriteLine("a intrat  in else if (_mode == Edit) ");
                    await SaveCalibration();
                }
                // Also returns true when _mode is neither "Add" nor "Edit", even though nothing
                // was saved in that case.
                return true;
            }
            catch (Exception e)
            {
                LogManager.DebugWriteLine("a intrat  in catch (Exception ex) ");
                string x = e.Message;
                throw;
            }
        }

        /// <summary>
        /// Steps run in order. The data is first serialized into Information so the stored
        /// calibration carries it, then the name is checked against the others and corrected, then
        /// the calibration is stored for the current device and the saved message is published.
        /// </summary>
        private async Task SaveCalibration()
        {
            LogManager.DebugWriteLine("a intrat  in  Task SaveCalibration() ");
            Serialize(_algosCalibrationData, CalibrationVm.AlgosCalibration);
            LogManager.DebugWriteLine("1");
            var calibrationNameChecker = new CalibrationNameChecker(_calibrations, CalibrationVm);
            var name = CalibrationName;
            // If the checker changes the name, the property is updated and the user is told; the
            // corrected name is then copied onto the calibration before it is stored.
            if (calibrationNameChecker.CheckAndCorrectNewCalibrationName(ref name))
            {
                LogManager.DebugWriteLine("2");
                CalibrationName = name;
                await _dialogService.DisplayAlertAsync(Resources.all_warning, Resources.calibrationaddoredit_act_name_exists_changed, Resources.ok);
                LogManager.DebugWriteLine("3");
            }

            CalibrationVm.AlgosCalibration.Name = CalibrationName;
            LogManager.DebugWriteLine("4");
            _dataManager.SaveCalibration(_deviceManager.CurrentDevice.Name, CalibrationVm.AlgosCalibration as AlgosCalibration);
            LogManager.DebugWriteLine("5");
            _messenger.Publish(new CalibrationSavedMessage(CalibrationVm.AlgosCalibration));
            LogManager.DebugWriteLine("leave");
        }

        #region Event handlers

        private void OnDeviceListChangedMessage(DeviceListChangedMessage message)
        {
            UpdateIsConnectedProperty();
        }

        private void OnDeviceConnectedMessage(DeviceConnectedMessage message)
        {
            UpdateIsConnectedProperty();
        }

        private void OnDeviceDisconnectedMessage(DeviceDisconnectedMessage message)
        {
            UpdateIsConnectedProperty();
            // Leaves the page as soon as the device goes away, because the device objects can no
            // longer be used.
            NavigationService.FiNavigateAsync("MainMenuPage");
        }

        private void UpdateIsConnectedProperty()
        {
            // False when there is no device manager as well as when no device is connected.
            IsConnected = _deviceManager != null && _deviceManager.IsConnected;
        }
        #endregion Event handlers

        public bool IsConnected
        {
            get { return _isConnected; }
            private set { SetProperty(ref _isConnected, value); }
        }

        bool _isConnected = false;
        CalibrationItemViewModel _selectedItem;

        /// <summary>
        /// Reverses Serialize: reads an AlgosCalibrationData object graph from the Information
        /// bytes.
        /// </summary>
        private AlgosCalibrationData Deserialize(IAlgosCalibration calibration)
        {
            using (var stream = new MemoryStream(calibration.Information))
            {
                var formatter = new BinaryFormatter();
                return (AlgosCalibrationData)formatter.Deserialize(stream);
            }
        }
        /// <summary>
        /// Replaces calibration.Information with the full binary form of the data; ToArray returns
        /// the whole stream content.
        /// </summary>
        private void Serialize(AlgosCalibrationData algosCalibrationData, IAlgosCalibration calibration)
        {
            using (var stream = new MemoryStream())
            {
                stream.Position = 0;
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, algosCalibrationData);
                calibration.Information = stream.ToArray();
            }
            
        }

        /// <summary>
        /// Set by the page's selection binding; changes are raised through SetProperty.
        /// </summary>
        public CalibrationItemViewModel SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                SetProperty(ref _selectedItem, value);
            }
        }
    }
}
