/*
 * Runs a measurement screen for one product. On each navigation it finds the product and its
 * active block, picks a stored calibration for the connected pen device, rebuilds the button bar
 * and subscribes to messenger events. Single readings from the device are checked, signalled by
 * LED colour, sound and vibration, and then appended to the product. Continuous-mode readings only
 * replace FreeRunningReading until the save command stores the latest one. Subscription handles
 * are kept in fields and are dropped before every subscribe and on leaving, so each message type
 * has at most one handler. The delete, close-block, edit, picture and export commands act on
 * Product.ActualBlock and then refresh the close-block button.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Pelnenix.VelneVel.Core.Base;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Infrastructure;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.DataModel.Impl.Settings;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Pelnenix.VelneVel.UIData;
using Pelnenix.VelneVel.UIData.Measurements;
using Pelnenix.VelneVel.UIData.Measurements.Messages;
using DeviceCommunication;
using DeviceCommunication.Contract;
using DeviceCommunication.Contract.Messages;
using Plugin.SimpleAudioPlayer;
using Plugin.SimpleAudioPlayer.Abstractions;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Color = Xamarin.Forms.Color;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
  public class MeasurementPageViewModel : ViewModelBaseNavigationAware
  {
    /// <summary>
    /// Each read of these properties builds a new DelegateCommand with no CanExecute predicate, so
    /// the bound buttons are always enabled.
    /// </summary>
    public ICommand SaveReadingCommand => new DelegateCommand(SaveFreerunningReading);
    public ICommand EditToleranceCommand => new DelegateCommand(OnEditToleranceCommand);
    public ICommand CloseBlockCommand => new DelegateCommand(BlockEnd);
    /// <summary>
    /// Used only as the middle button of the bar when the block was opened through a "Block"
    /// navigation parameter.
    /// </summary>
    private ICommand BackToDataManagerCommand => new DelegateCommand(BackToDataManager);
    public IMessenger Messenger { get; } 

    private readonly IProductUiProvider _productUiProvider;
    private readonly IPageDialogService _dialogService;
    private readonly IDeviceManager _deviceManager;
    private readonly IRuntimeSettings _runtimeSettings;
    private readonly INavigationService _navigationService;
    private readonly IDataManager _dataManager;
    private readonly IReadingUiFactory _readingUiFactory;
    private readonly IPersistenceService<AlgosCalibration> _calibrationPersistenceService;
    private IPenDevice _penDevice;
    private readonly IInformerService _informerService;
    private readonly IVibrationService _vibrationService;
    private readonly IModalPageService _modalPageService;
    private readonly IExportHelper _exportHelper;
    /// <summary>
    /// Subscription handles kept so UnsubscribeFromMessages can release exactly what
    /// SubscribeToMessages registered; null means not subscribed.
    /// </summary>
    private ISubscription<NewValuesFromDeviceMessage> _newValuesFromDeviceSubscription;
    private ISubscription<NewFreerunningValuesFromDeviceMessage> _newFreerunningValuesFromDeviceSubscription;
    private ISubscription<DeviceConnectedMessage> _deviceConnectedSubscription;
    private ISubscription<DeviceDisconnectedMessage> _deviceDisconnectedSubscription;
    private ISubscription<AirValueWarningMessage> _airValueWarningSubscription;
    private ISubscription<MeasurementModeChangedMessage> _measurementModeChangedSubscription;
    private ISubscription<ToleranceLimitsChangedMessage> _toleranceLimitsChangedSubscription;
    /// <summary>
    /// Decides whether a device message carries a usable value. Both the single-reading and the
    /// continuous paths consult it before a value is saved or shown.
    /// </summary>
    private MeasurementValuesChecker _measurementValuesChecker;
    public MeasurementPageViewModel(IProductUiProvider productUiProvider,
                                                                        IPageDialogService dialogService,
                                                                        IDeviceManager deviceManager,
                                                                        IRuntimeSettings runtimeSettings,
                                                                        INavigationService navigationService,
                                                                        IDataManager dataManager,
                                                                        IMessenger messenger,
                                                                        IReadingUiFactory readingUiFactory,
                                                                        IPersistenceService<AlgosCalibration> calibrationPersistenceService,
                                                                        IInformerService informerService,
                                                                        IVibrationService vibrationService,
                                                                        IModalPageService modalPageService,
                                                                      IExportHelper exportHelper) : base(navigationService)
    {
      _productUiProvider = productUiProvider;
      _dialogService = dialogService;
      _deviceManager = deviceManager;
      _runtimeSettings = runtimeSettings;
      _navigationService = navigationService;
      _dataManager = dataManager;
      Messenger = messenger;
      _readingUiFactory = readingUiFactory;
      _calibrationPersistenceService = calibrationPersistenceService;
      _informerService = informerService;
      _vibrationService = vibrationService;
      _modalPageService = modalPageService;
      _exportHelper = exportHelper;

      // Starts with the no-calibration image, and its visibility comes from IsConnected, which is
      // still false here. OnNavigatedTo, OnDeviceConnectedMessage and the IsConnected setter
      // update this shared instance later.
      _calibrateButtonViewModel = new ButtonBarItemViewModel(GlobalImages.NoCalibrationImage, new DelegateCommand(Calibrate), IsConnected);
      _closeBlockViewModel = new ButtonBarItemViewModel(GlobalImages.BlockEndImage, CloseBlockCommand, true);

      // Initial bar only. OnNavigatedTo replaces this collection on every navigation, keeping the
      // same calibrate and close-block instances.
      ChangeMeasurementButtons = new ObservableCollection<ButtonBarItemViewModel>
                                   {
                                     new ButtonBarItemViewModel(GlobalImages.DeleteImage, new DelegateCommand(Delete), true, new DelegateCommand(DeleteExtended)),
                                     _closeBlockViewModel,
                                     _calibrateButtonViewModel
                                   };

      ControlButtons = new ObservableCollection<ButtonBarItemViewModel>
                           {
                             new ButtonBarItemViewModel(GlobalImages.PictureImage, new DelegateCommand(TakePicture), true),
                             new ButtonBarItemViewModel(GlobalImages.EditImage, new DelegateCommand(Edit), true),
                             new ButtonBarItemViewModel(GlobalImages.ExportMeasurementImage, new DelegateCommand(ExportActualBlock), true),
                           };
      
      _measurementValuesChecker = new MeasurementValuesChecker(deviceManager);
    }
    
    /// <summary>
    /// The IsConnected setter also toggles the calibrate button. DeviceInfo shows the current
    /// device name while connected, otherwise the not-connected resource text.
    /// </summary>
    private void UpdateIsConnectedProperty()
    {
      LogManager.DebugWriteLine($"{this}.UpdateIsConnectedProperty() called...");
      IsConnected = _deviceManager.IsConnected;
      LogManager.DebugWriteLine($"{this}.UpdateIsConnectedProperty(): IsConnected = {IsConnected}");
      DeviceInfo = IsConnected ? _deviceManager.CurrentDevice.Name : Resources.menu_act_not_connected;
    }

    public override void OnNavigatedTo(NavigationParameters parameters)
    {
      LogManager.DebugWriteLine($"{this}.OnNavigatedTo() called...");

      // Shows the air value prompt when a device is already connected and the device manager flag
      // is still unset. Subscriptions are dropped first. SetNewAirValue sets the flag, so later
      // navigations skip this, and SubscribeToMessages further down registers the handlers again.
      if (!_deviceManager.AirValueWarningShown && _deviceManager.IsConnected)
      {
        UnsubscribeFromMessages();
        SetNewAirValue();
      }

      base.OnNavigatedTo(parameters);

      var blockOpenByDataManagement = false;
      // On back navigation Product is kept unchanged. Otherwise the parameters pick the product by
      // "ApplicationId", by "Block" (which also selects that block) or by "Product", in that order
      // of precedence.
      if (!parameters.IsBackNav())
      {
        if (parameters.ContainsKey("ApplicationId"))
        {
          var productId = parameters.GetValue<int>("ApplicationId");
          // A lookup failure is logged and swallowed, leaving Product as it was before.
          try
          {
            Product = _productUiProvider.GetProductById(productId);
          }
          catch (Exception e)
          {
            LogManager.TrackError(e, "Error in OnNavigatedTo!", new Dictionary<string, string> { { "ProductId", productId.ToString() } });
          }
        }
        else if (parameters.ContainsKey("Block"))
        {
          var block = parameters.GetValue<Block>("Block");
          if (block != null)
          {
            try
            {
              Product = _productUiProvider.GetProductById(block.ProductId);
              if (Product != null && Product.Blocks.Any())
              {
                // First throws when no block has the given ID; that exception is caught and logged
                // below.
                Product.ActualBlock = Product.Blocks.First(bl => bl.ID == block.ID);
              }
            }
            catch (Exception e)
            {
              LogManager.TrackError(e, "Error in OnNavigatedTo!", new Dictionary<string, string> { { "ProductID", block.ProductId.ToString() }, { "BlockId", block.ID.ToString() } } );
            }
          }
          // Set even when the block value is null, so any "Block" parameter swaps close-block for
          // the back-to-data-manager button.
          blockOpenByDataManagement = true;
        }
        else
        {
          // This branch has no guard. An absent or null "Product" parameter makes this call throw
          // out of OnNavigatedTo.
          var productFromMessage = parameters.GetValue<IProduct>("Product");
          Product = _productUiProvider.GetProductById(productFromMessage.ID);
        }
      }

      _runtimeSettings.CurrentProduct = Product?.Entity;
      // A fresh collection lets the middle button switch between back-to-data-manager and
      // close-block. The calibrate entry is the shared instance, so image and visibility changes
      // made elsewhere still reach the view.
      ChangeMeasurementButtons = new ObservableCollection<ButtonBarItemViewModel>
      {
        new ButtonBarItemViewModel(GlobalImages.DeleteImage, new DelegateCommand(Delete), true, new DelegateCommand(DeleteExtended)),
        blockOpenByDataManagement ? new ButtonBarItemViewModel(GlobalImages.BackDataManagerImage, BackToDataManagerCommand, true) : _closeBlockViewModel,
        _calibrateButtonViewModel
      };

      // Cleared first so a calibration from an earlier product or device never carries over when
      // none is found now.
      Calibration = null;
      _penDevice = _deviceManager.CurrentDevice;
      if (_penDevice is FidlDevice fidlDevice)
      {
        // Only a FidlDevice gets this command; other device types skip it.
        fidlDevice.SendFidlCommand(FidlCommand.Cmd3);
      }
      if (_penDevice != null)
      {
        // The lookup is keyed by product ID and device name, so Product must be set whenever a
        // device is present. Only an AlgosCalibration result is used; any other result leaves
        // Calibration null.
        if (_dataManager.GetCalibrationForProduct(Product.ID, _penDevice.Name) is AlgosCalibration cali)
        {
          LogManager.DebugWriteLine($"{typeof(MeasurementPageViewModel).Name} Using cal {cali.Name} {cali.ID} from {cali.Timestamp}", "Math");
          Calibration = new AlgosCalibrationUi(cali, _calibrationPersistenceService);
        }
      }

      if (Calibration == null)
      {
        LogManager.DebugWriteLine("Not using any calibration");
      }

      _calibrateButtonViewModel.ImageSource = Calibration != null ? GlobalImages.CalibrationImage : GlobalImages.NoCalibrationImage;

      // UpdateCalibrationData runs after the selection above, so the device receives the
      // calibration just chosen, or null.
      RefreshCloseBlockButton();
      UpdateCalibrationData();
      // The mode comes from settings. In continuous mode the last stored reading is shown as the
      // free-running reading until a new device value replaces it.
      FreerunningMode = _dataManager.GetSettings().MeasurementMode == MeasurementModeEnum.Continuous;
      if (FreerunningMode) FreeRunningReading = Product?.ActualBlock?.ActualMeasurement?.ActualReading;
      SubscribeToMessages();

      // Makes the newest measurement of the active block the current one, so the display and
      // Delete act on it.
      if (Product?.ActualBlock?.Measurements?.Count > 0)
      {
        Product.ActualBlock.ActualMeasurement = Product.ActualBlock.Measurements.LastOrDefault();
      }

      // Runs last, after product, block and measurement are settled, so connection text and
      // display value reflect the final state.
      UpdateIsConnectedProperty();
      RefreshDisplayValue();
    }

    /// <summary>
    /// Unsubscribes first, so repeated navigations never register a second handler for the same
    /// message type.
    /// </summary>
    private void SubscribeToMessages()
    {
      UnsubscribeFromMessages();

      LogManager.DebugWriteLine(typeof(MeasurementPageViewModel).Name + " subscribing to events", "Meas");
      _deviceConnectedSubscription = Messenger.Subscribe<DeviceConnectedMessage>(OnDeviceConnectedMessage, true);
      _deviceDisconnectedSubscription = Messenger.Subscribe<DeviceDisconnectedMessage>(OnDeviceDisconnectedMessage, true);
      _newValuesFromDeviceSubscription = Messenger.Subscribe<NewValuesFromDeviceMessage>(OnNewValuesFromDevice, true);
      _newFreerunningValuesFromDeviceSubscription = Messenger.Subscribe<NewFreerunningValuesFromDeviceMessage>(OnNewFreerunningValuesFromDevice, true);
      _airValueWarningSubscription = Messenger.Subscribe<AirValueWarningMessage>(OnNewAirValueWarningMessage, true);
      _measurementModeChangedSubscription = Messenger.Subscribe<MeasurementModeChangedMessage>(OnMeasurementModeChanged, true);
      _toleranceLimitsChangedSubscription = Messenger?.Subscribe<ToleranceLimitsChangedMessage>(OnToleranceLimitsChanged, true);
    }

    /// <summary>
    /// Each handle is released only when present and is then cleared. Calling this twice, or before
    /// any subscribe, has no further effect.
    /// </summary>
    private void UnsubscribeFromMessages()
    {
      LogManager.DebugWriteLine(typeof(MeasurementPageViewModel).Name + " unsubscribing from events", "Meas");
      if (_newValuesFromDeviceSubscription != null)
      {
        Messenger.UnSubscribe(_newValuesFromDeviceSubscription);
        _newValuesFromDeviceSubscription = null;
      }

      if (_deviceConnectedSubscription != null)
      {
        Messenger.UnSubscribe(_deviceConnectedSubscription);
        _deviceConnectedSubscription = null;
      }

      if (_deviceDisconnectedSubscription != null)
      {
        Messenger.UnSubscribe(_deviceDisconnectedSubscription);
        _deviceDisconnectedSubscription = null;
      }

      if (_newFreerunningValuesFromDeviceSubscription != null)
      {
        Messenger.UnSubscribe(_newFreerunningValuesFromDeviceSubscription);
        _newFreerunningValuesFromDeviceSubscription = null;
      }

      if (_airValueWarningSubscription != null)
      {
        Messenger.UnSubscribe(_airValueWarningSubscription);
        _airValueWarningSubscription = null;
      }

      if (_measurementModeChangedSubscription != null)
      {
        Messenger.UnSubscribe(_measurementModeChangedSubscription);
        _measurementModeChangedSubscription = null;
      }

      if (_toleranceLimitsChangedSubscription != null)
      {
        Messenger.UnSubscribe(_toleranceLimitsChangedSubscription);
        _toleranceLimitsChangedSubscription = null;
      }
    }

    /// <summary>
    /// Used when the page was reached from data management, in place of closing the block.
    /// </summary>
    private void BackToDataManager()
    {
      _navigationService.FiNavigateBackAsync();
    }

    #region EventHandler
    private void OnNewAirValueWarningMessage(AirValueWarningMessage obj)
    {
      SetNewAirValue();
    }

    /// <summary>
    /// Async void, so callers continue without waiting for the dialog. The flag is set before the
    /// modal is awaited. Only after the user confirms is the current pen device told to take its
    /// next value as the air value; with no device nothing is sent.
    /// </summary>
    private async void SetNewAirValue()
    {
      LogManager.DebugWriteLine($"{this}.SetNewAirValue() called...");
      _deviceManager.AirValueWarningShown = true;
      var optionList = new List<string> { Resources.ok };
      await _modalPageService.Show(Resources.all_force_air_value, optionList);

      _penDevice?.SetNextValueAsAirValue();
    }

    /// <summary>
    /// Only switches the flag; an existing FreeRunningReading is kept.
    /// </summary>
    private void OnMeasurementModeChanged(MeasurementModeChangedMessage msg) => FreerunningMode = (msg.MeasurementMode == MeasurementModeEnum.Continuous);

    private void OnToleranceLimitsChanged(ToleranceLimitsChangedMessage msg)
    {
      RefreshDisplayValue();
    }

    /// <summary>
    /// Hands Calibration, which may be null, to whatever device is current right now. With no
    /// device nothing happens.
    /// </summary>
    private void UpdateCalibrationData()
    {
      IPenDevice penDevice = _deviceManager.CurrentDevice;
      if (penDevice != null)
      {
        penDevice.CalData = Calibration;
      }
    }

    /// <summary>
    /// Unsubscribing here keeps device messages that arrive while another page is shown away from
    /// this view model. OnNavigatedTo subscribes again.
    /// </summary>
    public override void OnNavigatedFrom(NavigationParameters parameters)
    {
      LogManager.DebugWriteLine($"{this}.OnNavigatedFrom() called...");
      base.OnNavigatedFrom(parameters);
      UnsubscribeFromMessages();
    }

    private void OnDeviceDisconnectedMessage(DeviceDisconnectedMessage message)
    {
      LogManager.DebugWriteLine($"{this}.OnDeviceDisconnectedMessage called...");
      RefreshDeviceAndConnectionData();
    }

    /// <summary>
    /// Picks the calibration for the newly connected device by the same rule as OnNavigatedTo,
    /// pushes it and the connection state, then runs the air value prompt whether or not
    /// AirValueWarningShown is already set.
    /// </summary>
    private void OnDeviceConnectedMessage(DeviceConnectedMessage message)
    {
      _penDevice = _deviceManager.CurrentDevice;
      Calibration = null;
      if (_penDevice != null && _dataManager.GetCalibrationForProduct(Product.ID, _penDevice.Name) is AlgosCalibration cali)
      {
        Calibration = new AlgosCalibrationUi(cali, _calibrationPersistenceService);
      }
      _calibrateButtonViewModel.ImageSource = Calibration != null ? GlobalImages.CalibrationImage : GlobalImages.NoCalibrationImage;
      RefreshDeviceAndConnectionData();
      SetNewAirValue();
    }

    private void RefreshDeviceAndConnectionData()
    {
      UpdateIsConnectedProperty();
      UpdateCalibrationData();
    }

    private void OnNewFreerunningValuesFromDevice(NewFreerunningValuesFromDeviceMessage msg)
    {
       // When the checker rejects the message, NaN is shown instead of the A value at GroupIndex.
       // The group index is still passed on, even if negative.
       var value = _measurementValuesChecker.CheckValuesFromDeviceMessage(msg) ? msg.AValues.ElementAt(msg.GroupIndex) : double.NaN;
      FreeRunningReading = CreateFreerunningReading(value, msg.GroupIndex, Product.FirstProductReadingTypeMap, msg.PenDevice.Name);
      // Kept so SaveFreerunningReading can replay sound and blink with this message's values and
      // error code.
      _currentFreerunningMessage = msg;
    }

    /// <summary>
    /// The entity's State carries the group index. SaveFreerunningReading treats a State below zero
    /// as not storable.
    /// </summary>
    private ReadingUi CreateFreerunningReading(double value, int groupIndex, IProductReadingTypeMapUi productReadingTypeMap, string deviceName)
    {
      var entity = new Reading { Value = value, State = groupIndex };

      var ui = _readingUiFactory.Create(productReadingTypeMap);
      ui.UpdateFrom(entity);
      ui.DeviceName = deviceName;

      return ui;
    }

    private ReadingUi _freeRunningReading;
    private bool _freerunningMode;
    private NewFreerunningValuesFromDeviceMessage _currentFreerunningMessage;

    /// <summary>
    /// Acts only while connected and after at least one free-running message has arrived. Feedback
    /// is always given, but storing needs State &gt;= 0. Example: a message with group index -1
    /// shows its error text and flashes red, and nothing is saved.
    /// </summary>
    private void SaveFreerunningReading()
    {
      LogManager.DebugWriteLine($"{this}.SaveFreerunningReading called...");
      LogManager.DebugWriteLine($"IsConnected={_deviceManager.IsConnected}");
      if (_deviceManager.IsConnected && _currentFreerunningMessage != null && FreeRunningReading != null)
      {
        SoundAndBlink(_currentFreerunningMessage.AValues.ToList(), _currentFreerunningMessage.GroupIndex, _currentFreerunningMessage.ErrorCode);

        if (FreeRunningReading.Entity.State >= 0)
        {
          SaveReading(FreeRunningReading.Entity.Value, FreeRunningReading.Entity.State, FreeRunningReading.DeviceName);
        }
      }
    }

    /// <summary>
    /// With UseGPS on and no fix, an error is shown but the reading is still saved with NaN
    /// latitude and longitude. Any exception while adding is logged, and the reading is not stored.
    /// </summary>
    private void SaveReading(double value, int groupIndex, string deviceName)
    {
      try
      {
        LogManager.DebugWriteLine($"{this} SaveReading() called...");
        Location location = null;
        if (_dataManager.GetSettings().UseGPS)
        {
          location = LocationWorkerThread.Instance?.LocationGps;

          if (location == null)
          {
            _informerService.ShowError(Resources.location_not_available, null, true);
          }
        }

        LogManager.DebugWriteLine($"{this} Add Reading to {Product.Description}");
        Product.AddMeasurement(value, groupIndex, location?.Latitude ?? double.NaN, location?.Longitude ?? double.NaN, Product.FirstProductReadingTypeMap, deviceName);
        RefreshCloseBlockButton();
        LogManager.DebugWriteLine($"After {this}.Product.AddMeasurement...");
      }
      catch (Exception e)
      {
        LogManager.TrackError(e, "Error adding new reading!");
      }
    }

    /// <summary>
    /// A value counts as failed when the group index is negative, which also shows the error text
    /// for the code. It also fails when its display-unit value lies outside the tolerance. Example:
    /// top 10, bottom 5, converted value 12 gives not ok, so the LED flashes red and the error
    /// sound plays.
    /// </summary>
    private void SoundAndBlink(List<double> values, int groupIndex, NewValuesFromDeviceMessage.ErrorCodes msgErrorCode)
    {
      var isValueOk = true;
      if (groupIndex < 0)
      {
        _informerService.ShowError(ConvertToErrorMessage(msgErrorCode), null, true);
        isValueOk = false;
      }

      double? topValue = _product?.FirstProductReadingTypeMap?.ToleranceTopValue;
      double? bottomValue = _product?.FirstProductReadingTypeMap?.ToleranceBottomValue;
      // The range check runs only for a valid group index, a top bound that has a value, and both
      // bounds not NaN.
      if (groupIndex >= 0 && topValue.HasValue && !double.IsNaN(topValue.Value) && !double.IsNaN(bottomValue.Value))
      {
        var displayValue = _product?.FirstProductReadingTypeMap?.ReadingType?.ConvertToDisplayUnit(values[groupIndex]);
        // Comparisons with a null displayValue are false, so a value that could not be converted
        // counts as within tolerance.
        if (displayValue > topValue.Value || displayValue < bottomValue.Value)
        {
          isValueOk = false;
        }
      }

      SoundAndBlink(isValueOk);
    }

    /// <summary>
    /// Groups the listed error codes into three resource messages. Codes not listed fall back to
    /// the enum member's name.
    /// </summary>
    private static string ConvertToErrorMessage(NewValuesFromDeviceMessage.ErrorCodes errorStatus)
    {
      switch (errorStatus)
      {
        case NewValuesFromDeviceMessage.ErrorCodes.XnENormierung:
          return Resources.measurement_act_no_normalization;
        case NewValuesFromDeviceMessage.ErrorCodes.XnEx0Xs0:
        case NewValuesFromDeviceMessage.ErrorCodes.Unknown:
          return Resources.measurement_act_invalid_measurement;
        case NewValuesFromDeviceMessage.ErrorCodes.DeDtsUnten:
        case NewValuesFromDeviceMessage.ErrorCodes.DeDtsOben:
        case NewValuesFromDeviceMessage.ErrorCodes.DeXn0001:
        case NewValuesFromDeviceMessage.ErrorCodes.DeXn099999:
        case NewValuesFromDeviceMessage.ErrorCodes.AMessbereich:
          return Resources.all_measurement_out_of_range;
      }

      return errorStatus.ToString();
    }


    /// <summary>
    /// The LED colour is published first, independent of the sound settings: pure green for ok, red
    /// otherwise. Sound then needs settings, ToneActive, an available player and a loadable file;
    /// at the first missing step it returns after a debug log.
    /// </summary>
    private void SoundAndBlink(bool valueOk)
    {
      Messenger.Publish(new FlashLedOnDeviceMessage((valueOk ? System.Drawing.Color.FromArgb(0, 0xFF, 0) : System.Drawing.Color.Red)));

      var settings = _dataManager.GetSettings();
      if (settings == null)
      {
        LogManager.DebugWriteLine($"{this}.SoundAndBlink(): settings == null, cannot check ToneActive property!");
        return;
      }
      if (!settings.ToneActive)
      {
        return;
      }
      ISimpleAudioPlayer player = CrossSimpleAudioPlayer.Current;
      if (player == null)
      {
        LogManager.DebugWriteLine($"{this}.SoundAndBlink(): mp3 player Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.Current not installed!" );
        return;
      }
      var mp3FileName = valueOk ? "Sounds/ok.mp3" : "Sounds/error.mp3";
      if (!player.Load(mp3FileName))
      {
        LogManager.DebugWriteLine($"{this}.SoundAndBlink(): cannot load mp3 file {mp3FileName}");
        return;
      }
      player.Play();
    }

    private async void OnEditToleranceCommand()
    {
      await EditApplication();
    }

    /// <summary>
    /// Single-reading path: null messages and messages without D values are ignored. The D values
    /// are only logged. Vibration, sound and blink happen before the validity check, so a rejected
    /// value still gives feedback but is not saved.
    /// </summary>
    private void OnNewValuesFromDevice(NewValuesFromDeviceMessage msg)
    {
      if (msg == null)
      {
        LogManager.DebugWriteLine($"{this}.OnNewValuesFromDevice(): msg == null!");
        return;
      }

      if (msg.DValues == null || !msg.DValues.Any())
      {
        LogManager.DebugWriteLine($"{this}.OnNewValuesFromDevice(): keine D-Werte in msg vorhanden");
        return;
      }


      var groupIndex = msg.GroupIndex;
      var dValues = msg.DValues.ToList();
      // The first D value is logged as FE and the second as NF; with only one D value NF is NaN.
      var forceElastic = dValues.ElementAt(0);
      double forceStatic = Double.NaN;
      if (dValues.Count() > 1)
      {
        forceStatic = dValues.ElementAt(1);
      }

      LogManager.DebugWriteLine($"{typeof(MeasurementPageViewModel).Name} got new target value group={groupIndex} " +
                                $"FE={forceElastic} NF={forceStatic}", "Meas");

      _vibrationService.Vibrate(100);
      SoundAndBlink(msg.AValues.ToList(), msg.GroupIndex, msg.ErrorCode);
      if (!_measurementValuesChecker.CheckValuesFromDeviceMessage(msg))
      {
        return;
      }

      // Takes the A value at the group index, which the checker has just accepted.
      var value = msg.AValues.ElementAt(groupIndex);
      SaveReading(value, msg.GroupIndex, msg.PenDevice.Name);
      RefreshDisplayValue();
    }

    /// <summary>
    /// The display comes from the active block's current measurement, not from the message just
    /// handled. With no reading, the text is null and the colour is the converter default. The
    /// explicit RaisePropertyChanged fires even when SetProperty saw no change.
    /// </summary>
    private void RefreshDisplayValue()
    {
      var r = Product?.ActualBlock?.ActualMeasurement?.ActualReading;
      ActualDisplayValue = r?.DisplayValue;
      ActualReadingValueStateColor = r == null ? ReadingValueStateToColorConverter.DefaultColor : ReadingValueStateToColorConverter.ActualReadingValueStateColor(r.ValueState);
      RaisePropertyChanged(nameof(ActualReadingValueStateColor));
    }
    #endregion

    #region Properties

    private IAlgosDataForDevice _calibration;
    public IAlgosDataForDevice Calibration
    {
      get { return _calibration; }
      private set { SetProperty(ref _calibration, value); }
    }

    private IProductUi _product;
    public IProductUi Product
    {
      get { return _product; }
      set
      {
        // Only on an actual change is the product logged and the close-block button re-evaluated.
        if (SetProperty(ref _product, value))
        {
          LogManager.DebugWriteLine("Product changed to " + _product.Description);
          RefreshCloseBlockButton();
        }
      }
    }

    private string _actualDisplayValue;
    public string ActualDisplayValue
    {
      get { return _actualDisplayValue; }
      private set { SetProperty(ref _actualDisplayValue, value); }
    }

    private Color _actualReadingValueStateColor;
    public Color ActualReadingValueStateColor
    {
      get { return _actualReadingValueStateColor; }
      private set { SetProperty(ref _actualReadingValueStateColor, value); }
    }

    /// <summary>
    /// Close-block is visible only when BlockSize is below 1, an active block exists and it is not
    /// empty. Example: BlockSize 0 and a block holding values makes it visible; BlockSize 5 hides
    /// it. With Product null the visibility stays as it was.
    /// </summary>
    private void RefreshCloseBlockButton()
    {
      if (Product != null)
      {
        _closeBlockViewModel.IsVisible = Product.BlockSize < 1 && Product.ActualBlock != null && !Product.ActualBlock.IsEmpty;
      }
    }

    /// <summary>
    /// Option 0 deletes the active block with its values, and option 1 deletes all values of the
    /// product. Any other result from the selection does nothing. Index 0 is passed as the preset
    /// choice.
    /// </summary>
    private async void DeleteExtended()
    {
      switch (await _informerService.ShowOptionSelection(Resources.measurement_frag_choice_delete_item,
        0, new Dictionary<int, string>
        {
          { 0, Resources.measurement_frag_delete_block_values },
          { 1, Resources.measurement_frag_delete_application_values }
        }))
      {
        case 0:
          DeleteBlockWithValues();
          break;
        case 1:
          DeleteAllValues();
          break;
      }
    }

    private void DeleteBlockWithValues()
    {
      Product.DeleteBlock(true);
      RefreshCloseBlockButton();
    }

    private void DeleteAllValues()
    {
      Product.DeleteAllValues();
      RefreshCloseBlockButton();
    }

    /// <summary>
    /// An empty active block is deleted as a block; otherwise the current measurement is deleted.
    /// Both paths ask for confirmation first.
    /// </summary>
    private void Delete()
    {
      if (Product?.ActualBlock == null)
      {
        return;
      }

      if (Product.ActualBlock.IsEmpty)
      {
        DeleteBlock();
        return;
      }
      DeleteValue();
    }

    private async void DeleteValue()
    {
      if (await _dialogService.DisplayAlertAsync(Resources.all_warning, Resources.all_delete_value_confirmation,
                                                     Resources.ok, Resources.dialog_cancel))
      {
        // Re-read after the dialog, so the deletion uses whatever measurement is current when the
        // user confirms.
        var value = Product?.ActualBlock?.ActualMeasurement;
        if (value != null)
        {
          Product.ActualBlock.DeleteMeasurement(value);
          RefreshCloseBlockButton();
        }
      }
    }

    /// <summary>
    /// Refuses when the product has fewer than two blocks, so at least one block always remains.
    /// </summary>
    private async void DeleteBlock()
    {
      if (Product.Blocks.Count < 2)
      {
        await _dialogService.DisplayAlertAsync("", Resources.all_cannot_delete_last_block, Resources.ok);
        return;
      }

      if (await _dialogService.DisplayAlertAsync(Resources.all_warning,
                                                 Resources.measurement_frag_delete_sub_batch_confirmation,
                                                 Resources.ok, Resources.dialog_cancel))
      {
        Product.DeleteBlock(false);
        RefreshCloseBlockButton();
      }
    }

    /// <summary>
    /// An empty block cannot be closed. Otherwise AddBlock starts a new one and the close-block
    /// visibility is recomputed.
    /// </summary>
    private async void BlockEnd()
    {
      if (Product?.ActualBlock == null)
      {
        return;
      }

      if (Product.ActualBlock.IsEmpty)
      {
        await _dialogService.DisplayAlertAsync("", Resources.all_cannot_close_empty_block, Resources.ok);
      }
      else
      {
        Product.AddBlock();
        RefreshCloseBlockButton();
      }
    }

    /// <summary>
    /// Passes the product entity with CalibrationForDevice set to false to the calibration page.
    /// </summary>
    private void Calibrate()
    {
      NavigationParameters parameters = new NavigationParameters
      {
        { "Product", Product.Entity },
        { "CalibrationForDevice", false }
      };
      _navigationService.FiNavigateAsync("CalibrationPage", parameters);
    }

    /// <summary>
    /// Exports only the active block, to the target chosen by the SaveOnSdCard export setting.
    /// </summary>
    private async void ExportActualBlock()
    {
      var saveOnSdCard = _dataManager.GetSettings().ExportSettings.SaveOnSdCard;
      await _exportHelper.Export(Product.ActualBlock, saveOnSdCard);
    }

    /// <summary>
    /// When only the product option exists, the dialog is skipped. The choice is matched against
    /// the resource texts, so any other result, such as a dismissed dialog, does nothing.
    /// </summary>
    private async void Edit()
    {
      IList<string> optionList = BuildSelectOptionList();
      var actualBlock = Product.ActualBlock;
      string selected;
      if (optionList.Count == 1 && optionList[0] == Resources.batchaddoredit_act_default_name)
      {
        selected = Resources.batchaddoredit_act_default_name;
      }
      else
      {
        selected = await _modalPageService.Show(Resources.measurement_act_edit, optionList);
      }

      if (selected == Resources.batchaddoredit_act_default_name)
      {
        await EditApplication();
      }
      else if (selected == Resources.all_sub_batch)
      {
        NavigationParameters parameters = new NavigationParameters { { "block", actualBlock } };
        await _navigationService.FiNavigateAsync("EditBlockPage", parameters);
      }
      else if (selected == Resources.measurement_act_measurement_value)
      {
        NavigationParameters parameters = new NavigationParameters { { "measurementValue", actualBlock?.ActualMeasurement } };
        await _navigationService.FiNavigateAsync("EditMeasurementValuePage", parameters);
      }
    }

    private async Task EditApplication()
    {
      NavigationParameters parameters = new NavigationParameters { { "product", Product } };
      await _navigationService.NavigateAsync("EditApplicationPage", parameters);
    }

    /// <summary>
    /// The options grow with context. The product entry is always present, the sub batch entry is
    /// added when there is an active block, and the measurement value entry when that block has a
    /// current measurement. Example: an active block without measurements gives two options.
    /// </summary>
    private IList<string> BuildSelectOptionList()
    {
      var optionList = new List<string> { Resources.batchaddoredit_act_default_name };
      var actualBlock = Product.ActualBlock;
      if (actualBlock != null)
      {
        optionList.Add(Resources.all_sub_batch);
      }

      if (actualBlock?.ActualMeasurement != null)
      {
        optionList.Add(Resources.measurement_act_measurement_value);
      }

      return optionList;
    }

    /// <summary>
    /// Uses the same options as Edit. An empty choice or a missing photo buffer aborts. The picture
    /// is stored on the chosen target, which is then persisted.
    /// </summary>
    private async void TakePicture()
    {
      var actualBlock = Product.ActualBlock;
      IList<string> optionList = BuildSelectOptionList();
      var cameraHelper = new CameraHelper();

      string pictureOption;
      if (optionList.Count == 1 && optionList[0] == Resources.batchaddoredit_act_default_name)
      {
        pictureOption = Resources.batchaddoredit_act_default_name;
      }
      else
      {
        pictureOption = await _modalPageService.Show(Resources.measurement_act_take_photo_of, optionList);
        if (string.IsNullOrEmpty(pictureOption))
        {
          return;
        }
      }

      var pictureBuffer = await cameraHelper.TakePhotoAsync();
      if (pictureBuffer == null)
      {
        return;
      }

      if (pictureOption == Resources.batchaddoredit_act_default_name)
      {
        Product.Picture = pictureBuffer;
        Product.SaveProperties();
      }
      else if (pictureOption == Resources.all_sub_batch && actualBlock != null)
      {
        actualBlock.Picture = pictureBuffer;
        actualBlock.Save();
      }
      else if (pictureOption == Resources.measurement_act_measurement_value)
      {
        if (actualBlock?.ActualMeasurement != null)
        {
          actualBlock.ActualMeasurement.Picture = pictureBuffer;
          actualBlock.ActualMeasurement.Save();
        }
      }
    }

    /// <summary>
    /// Created once on first read. It can execute only while disconnected and is re-evaluated
    /// whenever IsConnected changes.
    /// </summary>
    private ICommand _connectCommand;
    public ICommand ConnectCommand
    {
      get
      {
        if (_connectCommand == null)
        {
          _connectCommand = new NavigateCommand(_navigationService, "ConnectionPage", () => !IsConnected)
            .ObservesProperty(() => IsConnected);
        }

        return _connectCommand;
      }
    }

    private string _deviceInfo;
    public string DeviceInfo
    {
      get { return _deviceInfo; }
      set
      {
        SetProperty(ref _deviceInfo, value);
      }
    }

    /// <summary>
    /// The getter always returns null, so a bound list does not keep its selection. Setting a
    /// measurement opens its editor, and RaisePropertyChanged makes the view read null back.
    /// </summary>
    public MeasurementUi SelectedMeasurement
    {
      get { return null; }
      set
      {
        if (value != null) // new selection performed
        {
          NavigationParameters parameters = new NavigationParameters
          {
            {"measurementValue", value},
            {"product", Product}
          };
          _navigationService.NavigateAsync("EditMeasurementValuePage", parameters);
          RaisePropertyChanged();
        }
      }
    }

    private bool _isConnected;
    public bool IsConnected
    {
      get { return _isConnected; }
      // Calibrate button visibility follows the connection state, but only on an actual change.
      private set
      {
        if (SetProperty(ref _isConnected, value))
        {
          _calibrateButtonViewModel.IsVisible = _isConnected;
        }
      }
    }

    private ObservableCollection<ButtonBarItemViewModel> _controlButtons;
    public ObservableCollection<ButtonBarItemViewModel> ControlButtons 
    {
      get { return _controlButtons; }
      set { SetProperty(ref _controlButtons, value); }
    }

    private ButtonBarItemViewModel _calibrateButtonViewModel;
    private ButtonBarItemViewModel _closeBlockViewModel;

    private ObservableCollection<ButtonBarItemViewModel> _changeMeasurementButtons;
    public ObservableCollection<ButtonBarItemViewModel> ChangeMeasurementButtons
    {
      get { return _changeMeasurementButtons; }
      set { SetProperty(ref _changeMeasurementButtons, value); }
    }

    /// <summary>
    /// Set from settings in OnNavigatedTo and from MeasurementModeChangedMessage; only the view
    /// model writes it.
    /// </summary>
    public bool FreerunningMode
    {
      get { return _freerunningMode; }
      private set { SetProperty(ref _freerunningMode, value); }
    }

    /// <summary>
    /// In continuous mode this holds the latest device value, which SaveReadingCommand stores when
    /// State is not negative.
    /// </summary>
    public ReadingUi FreeRunningReading
    {
      get { return _freeRunningReading; }
      set { SetProperty(ref _freeRunningReading, value); }
    }

    #endregion
  }
}
