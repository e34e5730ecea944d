using System;
using System.Threading;
using DeviceCommunication.Contract;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using DeviceCommunication.Contract.Messages;
using DeviceCommunication.Fidl;
using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.DataModel.Impl.Settings;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using fidlgen;
using fidlgen.fidl;

namespace DeviceCommunication
{
  public class FidlDevice : IPenDevice
  {
    private readonly ISubscription<NewMeasurementDataMessage> _newRawDataSubscription;
    private readonly IMessenger _messenger;
    private readonly ISubscription<DeviceDisconnectedMessage> _deviceDisconnectedSubscription;
    private readonly ISubscription<MeasurementModeChangedMessage> _measurementModeChangedSubscription;
    private readonly INormalizationFactory _normalizationFactory;
    private readonly ICalibrationFactory _calibrationFactory;
    private Thread _fidlAccessThread;
    private readonly ConcurrentQueue<FidlCommand> _commandQueue = new ConcurrentQueue<FidlCommand>();
    private readonly SemaphoreSlim _commandQueueSemaphore = new SemaphoreSlim(0);
    private Middleware _middleware;
    private FidlComm _fidlComm;

    public FidlDevice(IHardwareDevice device, IMessenger messenger, INormalizationFactory normalizationFactory, ICalibrationFactory calibrationFactory, bool freerunningMode) 
    {
      _messenger = messenger;
      _normalizationFactory = normalizationFactory;
      _calibrationFactory = calibrationFactory;
      FiBleDevice = device;
      FreerunningMode = freerunningMode;

      _newRawDataSubscription = _messenger.SubscribeWeak<NewMeasurementDataMessage>(OnNewMeasurementData);
      _deviceDisconnectedSubscription = _messenger.SubscribeWeak<DeviceDisconnectedMessage>(OnDeviceDisconnected);
      _measurementModeChangedSubscription = _messenger.SubscribeWeak<MeasurementModeChangedMessage>(OnMeasurementModeChanged);
      StartFidl();
    }

    /// <summary>
    /// Send a FIDL command to the device. This method is called by multiple threads that request FIDL access. It also
    /// runs in the BG notification thread to send current measurements values to the device. Access to the FIDL
    /// physical layer must be protected by a mutex. 
    /// </summary>
    public void SendFidlCommand(FidlCommand command)
    {
      // Post the command to the queue.
      _commandQueue.Enqueue(command);

      Log($"{this}.SendFidlCommand({command}). Queue size: {_commandQueue.Count}");

      _commandQueueSemaphore.Release();

      Log($"{this}.SendFidlCommand({command}). Semaphore Count: {_commandQueueSemaphore.CurrentCount}");
    }

    private void FidlAccess()
    {
      while (!_fidlComm.GetThread.StopRequested)
      {
        _commandQueueSemaphore.Wait(100);

        Log($"{this}.FidlAccess() Semaphore.Wait(100): Semaphore Count: {_commandQueueSemaphore.CurrentCount}");

        // Dequeue one command from the queue.
        if (_commandQueue.TryDequeue(out var command))
        {
          Log($"{this} Dequeue {command}, Queue size: {_commandQueue.Count}");

          if (command == FidlCommand.GetVersion)
          {
            Log($"{this}.FidlAccess() GetVersion...");
            GetVersion(out var version);
            _messenger.Publish(new FidlVersionMessage(version));
          }
          else if (command == FidlCommand.GetCalibrations)
          {
            Log($"{this}.FidlAccess() GetCalibrations...");
            GetCalibrations(out var calibrations);
            _messenger.Publish(new FidlGetCalibrationsMessage(calibrations));
          }
        }

        // Sleep just briefly otherwise we will block others.
        Thread.Sleep(200);
      }
    }

    private void OnNewMeasurementData(NewMeasurementDataMessage message)
    {
    }

    private bool GetPenInterface(out PenInterface penInterface)
    {
      _middleware.GetRemoteService(fidltest.Server.ServiceGuid_Server, out penInterface);
      penInterface.SetCallback(_fidlComm);
      return true;
    }

    private bool GetVersion(out fidlgen.pelnenix.Version version)
    {
      version = new fidlgen.pelnenix.Version();

      _middleware.GetRemoteService(fidltest.Server.ServiceGuid_VersionInfo, out fidlgen.pelnenix.IVersionInfo versionInfo);

      if (RefHelper.MakeRef(versionInfo).@get().GetVersion(out var receivedVersion) == Status.Ok)
      {
        version = receivedVersion;

        Log($"{this} FIDL Version:" +
            $"Major: {version.major}," +
            $" Minor: {version.minor}, " +
            $"Patch: {version.patch}, " +
            $"Revision: {version.revision}");

        return true;
      }

      return false;
    }

    private bool GetCalibrations(out fidlgen.CalibrationManager.CalibrationListItem[] calibrations)
    {
      calibrations = new fidlgen.CalibrationManager.CalibrationListItem[0];

      if (CalibrationManager == null)
      {
        _middleware.GetRemoteService(fidltest.Server.ServiceGuid_CalibrationManager, out fidlgen.CalibrationManager.ICalibrationManager calibrationManager);
        CalibrationManager = calibrationManager;
      }

      var calibrationManagerRef = RefHelper.MakeRef(CalibrationManager);

      if (calibrationManagerRef.@get().GetCalibrationCount(out var count) == Status.Ok &&
          calibrationManagerRef.@get().GetCalibrationList(0, count, out var receivedCalibrations) == Status.Ok)
      {
        calibrations = receivedCalibrations;

        Log($"{this} FIDL Calibrations: {calibrations.Length}");

        return true;
      }

      return false;
    }

    /// <summary>
    /// Return the OSAL interface for the calibration manager.
    /// </summary>
    public fidlgen.CalibrationManager.ICalibrationManager CalibrationManager { get; set; }

    private void StartFidl()
    {
      ulong InfiniteTimeout = fidlgen.osal.Event.Event.Infinite;
      _fidlComm = new FidlComm(FiBleDevice);
      _fidlComm.GetThread.Start();

      var fidlComm = new fidlgen.fidl.framing.Framing(_fidlComm);
      _middleware = new Middleware(fidlComm, InfiniteTimeout, 2UL, 10UL);

      _fidlAccessThread = new Thread(FidlAccess);
      _fidlAccessThread.Start();
    }

    private void OnMeasurementModeChanged(MeasurementModeChangedMessage msg)
    {
      FreerunningMode = msg.MeasurementMode == MeasurementModeEnum.Continuous;
    }

    /// <summary>
    /// Return reference and normalized values, taken during normalization.
    /// </summary>
    public IAlgosDataForDevice CalData { get; set; }

    /// <summary>
    /// Change the stored air value to the next received one.
    /// Used in config device use case.
    /// </summary>
    public void SetNextValueAsAirValue()
    {
    }

    /// <summary>
    /// Create instance of solid ISensorNormalization data.
    /// </summary>
    /// <param name="calibration">optional: null</param>
    /// <remarks>
    /// AddOn since 3.5.1
    /// </remarks>
    public INormalization CreateNormalization(bool bNormierungAufSchicht, AlgosCalibration calibration)
    {
      if (calibration != null && calibration.Data == null)
        calibration.Data = new byte[440];
      return _normalizationFactory.Create(bNormierungAufSchicht, calibration);
    }

    /// <summary>
    /// Create calibration data class for given device.
    /// </summary>
    /// <param name="bNeedsTempKorr">needs temperature correction?</param>
    /// <param name="bIsDuplex">is this a duplex pen?</param>
    /// <param name="bSkipNorm">skip normalization? Used only for A10 (oldest) pen</param>
    /// <param name="calibration">optional: null</param>
    /// <remarks>
    /// Important to call before starting calibration (in calibration manager).
    /// AddOn since 3.5.1
    /// </remarks>
    public ICalibration CreateCalibration(bool bNeedsTempKorr, bool bIsDuplex, bool bSkipNorm,
      AlgosCalibration calibration)
    {
      return _calibrationFactory.Create(bNeedsTempKorr, bIsDuplex, bSkipNorm, calibration);
    }

    public bool IsBasedOn(IHardwareDevice hardwareDevice)
    {
      return FiBleDevice.Equals(hardwareDevice);
    }

    public Task DisconnectAsync()
    {
      OnDeviceDisconnected(null);
      return FiBleDevice.DisconnectAsync();
    }

    private void OnDeviceDisconnected(DeviceDisconnectedMessage obj)
    {
      _fidlComm.GetThread.Stop();
      _middleware.Stop();
      _messenger.UnSubscribe<NewMeasurementDataMessage>(_newRawDataSubscription);
      _messenger.UnSubscribe<DeviceDisconnectedMessage>(_deviceDisconnectedSubscription);
      _messenger.UnSubscribe<MeasurementModeChangedMessage>(_measurementModeChangedSubscription);
    }

    private IHardwareDevice FiBleDevice { get; }

    public PenDeviceState State => FiBleDevice.State;

    public bool FreerunningMode { get; set; }

    public bool CountrateMode { get; set; }

    public string Name => FiBleDevice.Name;

    private void Log(string msg) => LogManager.DebugWriteLine(DateTime.Now.ToString("hh:mm:ss:fff") + " " + msg);
  }
}
