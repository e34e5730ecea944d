/*
 * Connects to pen hardware devices and, for all but one device kind, runs a background loop that
 * polls measurement values. CreateDeviceAsync stops any running loop and builds the device through
 * CreateDevice. A device whose name contains "pen2" becomes a FidlDevice, while others pass a
 * three-command handshake and become a PhascopeDevice that gets a polling task. StartMeasuring
 * polls compensated values about every 50 ms, publishes them, and runs commands queued by the
 * messenger handlers. The shared _isRunning flag controls that loop: clearing it ends the loop,
 * which then publishes a disconnect message and disconnects the hardware.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using DeviceCommunication.Commands;
using DeviceCommunication.Contract;
using DeviceCommunication.Contract.Messages;
using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace DeviceCommunication
{
    public class AisDeviceHandler : IDeviceHandler
    {
        /// <summary>
        /// Loop condition for StartMeasuring; set true by DeviceThreadMethod and cleared by
        /// StopListening, by failed handshakes and by the loop's own exit paths.
        /// </summary>
        private bool _isRunning;
        private readonly IDeviceCommandFactory _deviceCommandFactory;
        private readonly IMessenger _messenger;
        private readonly ICalculationService _calculationService;
        private readonly IInformerService _informerService;
        private readonly INormalizationFactory _normalizationFactory;
        private readonly ICalibrationFactory _calibrationFactory;
        /// <summary>
        /// Filled by the messenger handlers and drained only inside StartMeasuring; whatever is
        /// still queued when a new loop starts is thrown away.
        /// </summary>
        private readonly ConcurrentQueue<IDeviceCommand> _commandQueue;
        private readonly IDataManager _dataManager;
        private readonly ITimeService _timeService;
        private readonly IRuntimeSettings _runtimeSettings;
        private readonly IPersistenceService<Product> _productRepository;

        public AisDeviceHandler(IDeviceCommandFactory deviceCommandFactory, IMessenger messenger,
                                ICalculationService calculationService, IInformerService informerService,
                                INormalizationFactory normalizationFactory, ICalibrationFactory calibrationFactory,
                                IDataManager dataManager, ITimeService timeService,
                                IRuntimeSettings runtimeSettings, IPersistenceService<Product> productRepository)
        {
            _commandQueue = new ConcurrentQueue<IDeviceCommand>();
            _deviceCommandFactory = deviceCommandFactory;
            _messenger = messenger;
            _calculationService = calculationService;
            _informerService = informerService;
            _normalizationFactory = normalizationFactory;
            _calibrationFactory = calibrationFactory;
            _dataManager = dataManager;
            _timeService = timeService;
            _runtimeSettings = runtimeSettings;
            _productRepository = productRepository;

            // The handlers only enqueue, so these requests reach the hardware only while a polling
            // loop is running.
            _messenger.Subscribe<FlashLedOnDeviceMessage>(FlashLed);
            _messenger.Subscribe<ShutdownDeviceMessage>(ShutdownDevice);
            _messenger.Subscribe<SetToUsbModeMessage>(SetToUsbMode);
        }

        private void ShutdownDevice(ShutdownDeviceMessage obj)
        {
            _commandQueue.Enqueue(_deviceCommandFactory.ShutdownDeviceCommand());
        }

        private void SetToUsbMode(SetToUsbModeMessage obj)
        {
            _commandQueue.Enqueue(_deviceCommandFactory.SetToUsbModeCommand());
        }

        private void FlashLed(FlashLedOnDeviceMessage msg)
        {
            _commandQueue.Enqueue(_deviceCommandFactory.FlashLedCommand(msg.Color));
        }

        public async Task<IPenDevice> CreateDeviceAsync(IHardwareDevice device, Action<IPenDevice> disconnectCallback)
        {
            Log("CreateDeviceAsync() called");
            // Clearing the flag makes an earlier loop exit at its next check, but nothing here
            // waits for that loop to finish.
            if (_isRunning)
            {
                StopListening();
            }

            IPenDevice dev = await CreateDevice(device);

            if (dev != null)
            {
                // A FidlDevice gets a version request and no polling task, so queued commands are
                // not executed for it.
                if (dev is FidlDevice fd)
                {
                    fd.SendFidlCommand(FidlCommand.GetVersion);
                }
                else
                {
                    // start thread to permanently read data
                    Task.Run(async () =>
                    {
                        await DeviceThreadMethod(dev, device, disconnectCallback);
                    }).ContinueWith((t) =>
                    {
                        // The task and its continuation are not awaited, so CreateDeviceAsync
                        // returns at once; faults from the loop are only logged.
                        if (t.IsFaulted)
                        {
                            LogManager.TrackError(t.Exception);
                        }
                    });
                }
            }

            return dev;
        }

        public void StopListening()
        {
            Log("StopListening() called");
            _isRunning = false;
        }

        private async Task DeviceThreadMethod(IPenDevice device, IHardwareDevice hwDevice, Action<IPenDevice> disconnectCallback)
        {
            Log("DeviceThreadMethod() called");
            var phascopeDevice = device;
            try
            {
                // Must be set before StartMeasuring, whose while loop would otherwise exit
                // immediately.
                _isRunning = true;
                await StartMeasuring(hwDevice);
            }
            finally
            {
                _isRunning = false;
                // Runs in the finally, so the callback fires whether the loop ended normally or
                // threw; it is started on its own task and not awaited, and a null callback is
                // skipped.
                _ = Task.Run(() => disconnectCallback?.Invoke(phascopeDevice));
            }
        }

        private async Task<IPenDevice> CreateDevice(IHardwareDevice device)
        {
            Log("CreateDevice() called");
            // Plain case-sensitive substring test on the name; this path skips the handshake and
            // never sets IsConnecting to true.
            if (device.Name.Contains("pen2"))
            {
                var fd = CreateFidlDevice(device);
                device.IsConnecting = false;
                return fd;
            }

            PhascopeDevice phascopeDevice = null;
            try
            {
                device.IsConnecting = true;
                // Handshake order matters: connection check, then firmware query, then sensor
                // read, which needs the firmware version from the second step. Any error returns
                // null, and the finally then disconnects.
                var initCmd = _deviceCommandFactory.InitialConnectionCheckCommand();

                await device.ExecuteCommandAsync(initCmd);
                Log("ExecuteCommandAsync(init) finished");
                if (initCmd.HasError())
                {
                    Log("initCmd.HasError(), leave...");
                    return null;
                }

                var fwcmd = _deviceCommandFactory.GetFirmwareCommand();
                await device.ExecuteCommandAsync(fwcmd);

                if (fwcmd.HasError())
                {
                    Log("GetFirmwareCommand.HasError(), leave...");
                    return null;
                }

                var probeCmd = _deviceCommandFactory.CheckAndSaveSensorDataCommand(fwcmd.FirmwareVersion);

                await device.ExecuteCommandAsync(probeCmd);

                if (probeCmd.HasError())
                {
                    Log("CheckAndSaveSensorDataCommand.HasError(), leave...");
                    return null;
                }

                device.IsConnecting = false;

                // True only when the stored measurement mode is Continuous; every other mode gives
                // false.
                var normalizedMode = _dataManager.GetSettings().MeasurementMode == Pelnenix.VelneVel.DataModel.Impl.Settings.MeasurementModeEnum.Continuous;

                phascopeDevice = new PhascopeDevice(device, _messenger, _calculationService, _informerService, _normalizationFactory,
                                                    _calibrationFactory, probeCmd.Sensor.SensorData,
                                                    probeCmd.Sensor.TempParamsRawData, normalizedMode,
                                                    _dataManager, _runtimeSettings, _productRepository);

                _ = new InactivityManager(_messenger, _dataManager, phascopeDevice, _timeService);

                return phascopeDevice;
            }
            finally
            {
                // phascopeDevice stays null on every early return and on any exception before
                // construction finishes, so in those cases the hardware is disconnected and the
                // flags reset; an exception still propagates afterwards.
                if (phascopeDevice == null)
                {
                    device.IsConnecting = false;
                    _isRunning = false;
                    await device.DisconnectAsync();
                }
            }
        }

        private FidlDevice CreateFidlDevice(IHardwareDevice device)
        {
            var normalizedMode = _dataManager.GetSettings().MeasurementMode == Pelnenix.VelneVel.DataModel.Impl.Settings.MeasurementModeEnum.Continuous;

            var fd = new FidlDevice(device, _messenger, _normalizationFactory,
                                _calibrationFactory, normalizedMode);
            return fd;
        }

        private async Task StartMeasuring(IHardwareDevice dev)
        {
            Log("StartMeasuring() called");
            //remove old commands in queue
            while (_commandQueue.TryDequeue(out IDeviceCommand cmd))
            {
                Log("removing old cmd from queue " + cmd.GetType().Name);
            }
            var device = dev;
            try
            {
                //main data collection loop
                while (_isRunning)
                {
                    // Checked at the top of every cycle, before any queued command is sent.
                    if (device.State != PenDeviceState.Connected)
                    {
                        Log("Lost communication to device");
                        StopListening();
                        return;
                    }
                    // At most one queued command runs per cycle, before the value poll; three
                    // queued requests therefore take three cycles.
                    if (_commandQueue.TryDequeue(out IDeviceCommand dcmd))
                    {
                        await device.ExecuteCommandAsync(dcmd);
                    }

                    var getValuesCmd = _deviceCommandFactory.GetValuesCompensatedCommand();
                    await device.ExecuteCommandAsync(getValuesCmd);
                    // A single failed poll ends the whole session rather than retrying.
                    if (!getValuesCmd.HasError())
                    {
                        _messenger.Publish(new NewRawDataMessage(device.Name, getValuesCmd.RawData));
                    }
                    else
                    {
                        Log("StartMeasuring(): getValuesCmd.HasError()");
                        StopListening();
                        return;
                    }
                    // A cycle lasts the command times plus 50 ms; if both commands take 30 ms in
                    // total, a cycle is about 80 ms, roughly 12 readings per second.
                    await Task.Delay(50);
                }
            }
            finally
            {
                Log("calling DisconnectAsync...");
                // Reached on every exit path (flag cleared, lost connection, failed poll or
                // exception), and subscribers are told of the disconnect before the hardware
                // disconnect is awaited.
                _messenger.Publish(new DeviceDisconnectedMessage(dev.Name));
                await dev.DisconnectAsync();
            }
        }

        private static void Log(string message)
        {
            // Prefixes the class name and uses the "Com" category, for example "AisDeviceHandler
            // StopListening() called".
            LogManager.DebugWriteLine(typeof(AisDeviceHandler).Name + " " + message, "Com");
        }
    }
}
