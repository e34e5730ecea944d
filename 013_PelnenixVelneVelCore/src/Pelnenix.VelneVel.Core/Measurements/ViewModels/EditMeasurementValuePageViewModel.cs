/*
 * Edits one stored measurement value: the page receives a measurement through navigation and shows
 * its product and a sub-batch label. A button bar offers re-measure, export and delete.
 * Re-measuring toggles a subscription to device value messages; the first message that passes
 * MeasurementValuesChecker ends that subscription and writes a new reading into the product at the
 * old measurement's position. Connection messages subscribed in OnNavigatedTo and released in
 * OnNavigatedFrom keep IsConnected current, and IsConnected enables the re-measure button. Leaving
 * the page saves the measurement unless it was deleted.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DeviceCommunication.Contract;
using DeviceCommunication.Contract.Messages;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Infrastructure;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Pelnenix.VelneVel.UIData.Base;
using Pelnenix.VelneVel.UIData.Measurements;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
  public class EditMeasurementValuePageViewModel : ViewModelBaseNavigationAware, ISaveOnDisappear
  {
    private readonly IPageDialogService _dialogService;
    private readonly IDataManager _dataManager;
    private readonly IMessenger _messenger;
    private readonly IDeviceManager _deviceManager;
    private readonly IVibrationService _vibrationService;
    private readonly IModalPageService _modalPageService;
    private readonly IInformerService _informerService;
    private readonly IExportHelper _exportHelper;
    /// <summary>
    /// Set once the measurement has been removed from its block, so that Save, which
    /// OnNavigatedFrom calls, does not write it back. OnNavigatedTo resets it.
    /// </summary>
    private bool _isDeleted;
    private readonly MeasurementValuesChecker _measurementValuesChecker;
    /// <summary>
    /// Created each time OverrideMeasure shows the wait text, and released by a second press, by an
    /// accepted device value or by Destroy.
    /// </summary>
    private ISubscription<NewValuesFromDeviceMessage> _newValuesFromDeviceMessage;
    private ISubscription<DeviceListChangedMessage> _deviceListChangedSubscription;
    private ISubscription<DeviceConnectedMessage> _deviceConnectedMessage;
    private ISubscription<DeviceDisconnectedMessage> _deviceDisconnectedMessage;
    private bool _isConnected;
    private ObservableCollection<ButtonBarItemViewModel> _measurementValueButtonBarItems;
    private CameraButtonViewModel _cameraViewModel;
    private IProductUi _product;
    private IMeasurementUi _measurement;
    private string _blockInfo;

    public EditMeasurementValuePageViewModel(
      INavigationService navigationService, IPageDialogService dialogService, IDataManager dataManager, IMessenger messenger
      , IDeviceManager deviceManager, IVibrationService vibrationService, IModalPageService modalPageService
      , IInformerService informerService, IExportHelper exportHelper)
      : base(navigationService)
    {
      _dialogService = dialogService;
      _dataManager = dataManager;
      _messenger = messenger;
      _deviceManager = deviceManager;
      _vibrationService = vibrationService;
      _modalPageService = modalPageService;
      _informerService = informerService;
      _exportHelper = exportHelper;

      // The re-measure command's CanExecute reads IsConnected, and ObservesProperty re-evaluates
      // it whenever IsConnected changes, so that button follows the device connection. Export and
      // delete are always enabled.
      MeasurementValueButtonBarItems = new ObservableCollection<ButtonBarItemViewModel>
        {
          new ButtonBarItemViewModel(
            GlobalImages.OverrideMeasureImage,
            new DelegateCommand(OverrideMeasure, () => IsConnected)
                .ObservesProperty(() => IsConnected),
            true),
          new ButtonBarItemViewModel(GlobalImages.ExportMeasurementImage, new DelegateCommand(Export)),
          new ButtonBarItemViewModel(GlobalImages.DeleteImage, new DelegateCommand(DeleteValue))
        };

      _measurementValuesChecker = new MeasurementValuesChecker(_deviceManager);

      // Gives the button a correct initial state before any navigation; OnNavigatedTo refreshes
      // it.
      IsConnected = _deviceManager.IsConnected;
    }

    private void UpdateIsConnectedProperty()
    {
      IsConnected = _deviceManager.IsConnected;
    }


    public bool IsConnected
    {
      get { return _isConnected; }
      // Only the constructor and UpdateIsConnectedProperty write this, always copying the device
      // manager's current state.
      private set { this.SetProperty(ref _isConnected, value); }
    }

    public ObservableCollection<ButtonBarItemViewModel> MeasurementValueButtonBarItems
    {
      get { return _measurementValueButtonBarItems; }
      set { this.SetProperty(ref _measurementValueButtonBarItems, value); }
    }

    public CameraButtonViewModel CameraViewModel
    {
      get { return _cameraViewModel; }
      set { this.SetProperty(ref _cameraViewModel, value); }
    }

    /// <summary>
    /// Does nothing while no measurement is loaded. The SD-card flag is read from the settings at
    /// click time, so a settings change applies to the next export.
    /// </summary>
    private async void Export()
    {
      if (Measurement == null)
      {
        return;
      }

      var saveOnSdCard = _dataManager.GetSettings().ExportSettings.SaveOnSdCard;
      await _exportHelper.Export(Measurement, saveOnSdCard);
    }

    /// <summary>
    /// Cancelling the confirmation leaves everything untouched. The measurement is read only after
    /// the dialog returns, so the instance that was current at confirmation is the one deleted.
    /// </summary>
    private async void DeleteValue()
    {
      var confirm = await _dialogService.DisplayAlertAsync(
        Properties.Resources.all_warning,
        Properties.Resources.all_delete_value_confirmation,
        Properties.Resources.ok,
        Properties.Resources.dialog_cancel);
      if (!confirm)
      {
        return;
      }

      var measurement = Measurement;
      if (measurement == null)
      {
        return;
      }
      measurement.Block.DeleteMeasurement(measurement);
      // This must come before GoBackAsync, because leaving the page runs OnNavigatedFrom, and Save
      // there would otherwise write the removed measurement.
      _isDeleted = true;
      await NavigationService.GoBackAsync();
    }

    public IProductUi Product
    {
      get { return _product; }
      set { this.SetProperty(ref _product, value); }
    }

    public IMeasurementUi Measurement
    {
      get { return _measurement; }
      set { this.SetProperty(ref _measurement, value); }
    }

    public string BlockInfo
    {
      get { return _blockInfo; }
      set { this.SetProperty(ref _blockInfo, value); }
    }

    /// <summary>
    /// Only a MeasurementUi in the parameters triggers loading and subscribing; without one, the
    /// previous state stays as it was.
    /// </summary>
    public override void OnNavigatedTo(NavigationParameters parameters)
    {
      base.OnNavigatedTo(parameters);
      _isDeleted = false;

      var measurement = GetObjectFromNavigationContext<MeasurementUi>(parameters);
      if (measurement != null)
      {
        Measurement = measurement;
        Product = Measurement.Block.Product;

        CameraViewModel = new CameraButtonViewModel(Measurement, _modalPageService, NavigationService, _messenger);
        // Example: block number 3, measurement number 5, block count 12 gives the sub-batch text
        // followed by "3 #5/12".
        BlockInfo =
          $"{Properties.Resources.all_sub_batch} {Measurement.Block.Number} #{Measurement.Number}/{Measurement.Block.MeasurementCount}";

        // Re-reads the state in case the connection changed while the page was away; all three
        // subscriptions below route to the same refresh.
        UpdateIsConnectedProperty();
        _deviceListChangedSubscription =
          _messenger.Subscribe<DeviceListChangedMessage>(OnDeviceListChangedMessage, true);

        _deviceConnectedMessage =
          _messenger.Subscribe<DeviceConnectedMessage>(OnDeviceConnectedMessage, true);

        _deviceDisconnectedMessage =
          _messenger.Subscribe<DeviceDisconnectedMessage>(OnDeviceDisconnectedMessage, true);
      }
    }

    /// <summary>
    /// Saves before unsubscribing. Only the three connection subscriptions are released here; a
    /// pending re-measure subscription stays active.
    /// </summary>
    public override void OnNavigatedFrom(NavigationParameters parameters)
    {
      base.OnNavigatedFrom(parameters);

      Save();

      _messenger.UnSubscribe(_deviceListChangedSubscription);
      _messenger.UnSubscribe(_deviceConnectedMessage);
      _messenger.UnSubscribe(_deviceDisconnectedMessage);
    }

    /// <summary>
    /// The wait text being visible marks a pending re-measure, so only then is the device value
    /// subscription released. Unsubscribe errors are logged and not rethrown.
    /// </summary>
    public override void Destroy()
    {
      base.Destroy();

      if (TextWaitForNewValueIsVisible)
      {
        try
        {
          _messenger.UnSubscribe(_newValuesFromDeviceMessage);
          TextWaitForNewValueIsVisible = false;
        }
        catch (Exception e)
        {
          LogManager.TrackError(e, "Exception on unsubscribing in Destroy!");
        }
      }
    }

    /// <summary>
    /// Skips both a deleted measurement and a missing one.
    /// </summary>
    public void Save()
    {
      if (!_isDeleted) Measurement?.Save();
    }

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
    }

    private bool _textWaitForNewValueIsVisible;

    public bool TextWaitForNewValueIsVisible
    {
      get { return _textWaitForNewValueIsVisible; }
      set { SetProperty(ref _textWaitForNewValueIsVisible, value); }
    }

    /// <summary>
    /// Toggle: pressing while waiting cancels the wait by unsubscribing and hiding the text;
    /// pressing while idle shows the text and waits for the next device value.
    /// </summary>
    private void OverrideMeasure()
    {
      LogManager.DebugWriteLine("OverrideMeasure start.");

      if (TextWaitForNewValueIsVisible)
      {
        try
        {
          _messenger.UnSubscribe(_newValuesFromDeviceMessage);
          TextWaitForNewValueIsVisible = false;
        }
        catch (Exception e)
        {
          LogManager.TrackError(e, "Exception on unsubscribing in OverrideMeasure!");
        }
      }
      else
      {
        TextWaitForNewValueIsVisible = true;
        _newValuesFromDeviceMessage =
          _messenger.Subscribe<NewValuesFromDeviceMessage>(OnNewValuesFromDevice, true);

        LogManager.DebugWriteLine("OverrideMeasure subscription.");
      }
    }

    /// <summary>
    /// Null messages and messages without D values are ignored, and the subscription stays active.
    /// Example: DValues [12.5, 3.0] logs fe 12.5 and nf 3.0; a single value leaves nf as NaN. The
    /// vibration happens before the check, so even rejected values give feedback.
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

      var groupIdx = msg.GroupIndex;
      var dValues = msg.DValues.ToList();
      var fe = dValues.ElementAt(0);
      var nf = double.NaN;
      if (dValues.Count() > 1)
      {
        nf = dValues.ElementAt(1);
      }

      LogManager.DebugWriteLine($"{typeof(MeasurementPageViewModel).Name} got new target value group={groupIdx} " +
                                $"FE={fe} NF={nf}", "Meas");
      _vibrationService.Vibrate(100);

      // A rejected message returns while still subscribed, so the next device value gets another
      // chance.
      if (!_measurementValuesChecker.CheckValuesFromDeviceMessage(msg))
      {
        return;
      }

      // The A value at GroupIndex is taken, and the same index is passed on as state. Example:
      // GroupIndex 1 with AValues [4.0, 7.2] gives 7.2.
      var value = msg.AValues.ElementAt(msg.GroupIndex);

      // Unsubscribing before the write stops later messages from adding further readings for this
      // single re-measure.
      try
      {
        _messenger.UnSubscribe(_newValuesFromDeviceMessage); // deviceMessenger abmelden
      }
      catch (Exception e)
      {
        LogManager.TrackError(e, "Exception on unsubscribing in OnNewValuesFromDevice!");
      }

      OverrideMeasurement(value, msg.GroupIndex, msg.PenDevice.Name);
    }

    /// <summary>
    /// With UseGPS on but no location fix, an error is shown, but the reading is still added with
    /// NaN coordinates, as it is when GPS is off. The position is looked up in the product's actual
    /// block, and nothing is added when that block is null. Afterwards the page switches to that
    /// block's actual measurement. Failures are logged only, and the wait text then stays visible.
    /// </summary>
    private async void OverrideMeasurement(double value, int state, string deviceName)
    {
      try
      {
        var useGps = _dataManager.GetSettings().UseGPS;
        var gps = useGps ? LocationWorkerThread.Instance?.LocationGps : null;
        if (useGps && gps == null)
        {
          _informerService.ShowError(Properties.Resources.location_not_available, null, true);
        }
        var block = Product.ActualBlock;
        if (block != null)
        {
          var selectedIndex = block.GetIndexOf(Measurement);
          Product.AddMeasurement(value, state, gps?.Latitude ?? double.NaN, gps?.Longitude ?? double.NaN,
            Product.FirstProductReadingTypeMap, deviceName, selectedIndex);
          Measurement = block.ActualMeasurement;
          TextWaitForNewValueIsVisible = false;
          LogManager.DebugWriteLine($"Reading id {block.ActualMeasurement?.ActualReading?.ID} saved");
        }
      }
      catch (Exception e)
      {
        LogManager.TrackError(e, "Error adding new reading!");
      }
    }
  }
}
