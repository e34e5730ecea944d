/*
 * Turns raw byte packets from one pen-style hardware device into measurement values and publishes
 * them on a messenger. OnNewRawData parses each packet, reports battery and tracker-state changes,
 * and feeds the counts to a MeasurementTracker. In continuous mode every packet is computed at
 * once; otherwise the tracker's OnNewTargetValue callback triggers the computation. Both paths go
 * through air subtraction, scaling, rotation and coil-based compensation before CalcAndPublish
 * either forwards the counts or runs the calculation service. That service is set up lazily by
 * InitializeMath, whose success flag is cached and cleared whenever CalData is replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceCommunication.Contract;
using DeviceCommunication.Contract.Messages;
using DeviceCommunication.MeasurementTracking;
using DeviceCommunication.Properties;
using Pelnenix.VelneVel.Algos.Contract;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.DataModel.Impl.Settings;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace DeviceCommunication
{
    /// <summary>
    /// Device wrapper that owns three weak messenger subscriptions, a MeasurementTracker and the
    /// cached state of the calculation service for one connected IHardwareDevice.
    /// </summary>
    public class PhascopeDevice : IPenDevice
    {
        private readonly ISubscription<NewRawDataMessage> _newRawDataSubscription;
        private readonly IMessenger _messenger;
        /// <summary>
        /// Last published battery state, compared with each packet so BatteryStateMessage is sent
        /// only on change.
        /// </summary>
        private byte _batteryState;
        private readonly ISubscription<DeviceDisconnectedMessage> _deviceDisconnectedSubscription;
        private readonly ISubscription<MeasurementModeChangedMessage> _measurementModeChangedSubscription;
        private readonly MeasurementTracker _measurementTracker;
        private readonly ICalculationService _calculationService;
        private readonly IInformerService _informerService;
        private readonly INormalizationFactory _normalizationFactory;
        private readonly ICalibrationFactory _calibrationFactory;
        private readonly byte[] _sensorSensorData;
        private readonly IDataManager _dataManager;
        private readonly IRuntimeSettings _runtimeSettings;
        private readonly IPersistenceService<Product> _productRepository;
        /// <summary>
        /// True once InitializeMath has loaded rule data and calibration into the calculation
        /// service; the CalData setter clears it so the next calculation reloads.
        /// </summary>
        private bool _calculationInitialized;
        /// <summary>
        /// Starts at -1, which no byte value can equal, so the first parsed packet always differs
        /// and publishes a BatteryStateMessage.
        /// </summary>
        private int _batteryPercentage = -1;
        private InterpretedRawData _currentIinterpretedRawData;
        private readonly TemperatureParams _temperatureParams;
        /// <summary>
        /// Calibration holder that InitializeMath passes to the calculation service and that the
        /// write-back callback updates and saves.
        /// </summary>
        private IAlgosDataForDevice _calData;
        private MeasTrackerParams _measTrackerParams;
        private IHardwareDevice FiBleDevice { get; }
        /// <summary>
        /// Last tracker state that was published, used to publish MeasuringStateMessage only when
        /// the state changes.
        /// </summary>
        private MeasurementState _measurementState;

        /// <summary>
        /// Stores the collaborators, parses the temperature parameters from sensorTemperatureData
        /// and subscribes to raw data, disconnect and mode-change messages. The tracker is built
        /// from parameters taken from the calculation service and _sensorSensorData; it reports
        /// targets through OnNewTargetValue and publishes air-value warning and cancel messages
        /// through the two lambdas.
        /// </summary>
        public PhascopeDevice(IHardwareDevice device,  IMessenger messenger, ICalculationService calculationService,
            IInformerService informerService, INormalizationFactory normalizationFactory,
            ICalibrationFactory calibrationFactory, byte[] sensorSensorData, byte[] sensorTemperatureData, bool freerunningMode,
            IDataManager dataManager, IRuntimeSettings runtimeSettings, IPersistenceService<Product> productRepository)
        {
            _messenger = messenger;
            _calculationService = calculationService;
            _informerService = informerService;
            _normalizationFactory = normalizationFactory;
            _calibrationFactory = calibrationFactory;
            _sensorSensorData = sensorSensorData;
            _dataManager = dataManager;
            _runtimeSettings = runtimeSettings;
            _productRepository = productRepository;
            _temperatureParams = TemperatureParams.Parse(sensorTemperatureData);
            FiBleDevice = device;
            FreerunningMode = freerunningMode;

            // Subscriptions are kept in fields so OnDeviceDisconnected can remove exactly these
            // three.
            _newRawDataSubscription =
                _messenger.SubscribeWeak<NewRawDataMessage>(OnNewRawData, true);
            _deviceDisconnectedSubscription =
                _messenger.SubscribeWeak<DeviceDisconnectedMessage>(OnDeviceDisconnected, true);
            _measurementModeChangedSubscription =
                _messenger.SubscribeWeak<MeasurementModeChangedMessage>(OnMeasurementModeChanged, true);
            _measTrackerParams = MeasTrackerParams.CreateMeasTrackerParams(_calculationService, _sensorSensorData);
            _measurementTracker =
                new MeasurementTracker(_measTrackerParams, OnNewTargetValue, null,
                    () => { _messenger.Publish(new AirValueWarningMessage()); }, () => { _messenger.Publish(new AirValueWarningCancelMessage()); }, 10);
            // Starting from the tracker's current state means the first MeasuringStateMessage is
            // sent only after a real change.
            _measurementState = _measurementTracker.State;
        }

        /// <summary>
        /// Continuous mode makes every raw packet produce a value; any other mode leaves that to
        /// the tracker's target callback.
        /// </summary>
        private void OnMeasurementModeChanged(MeasurementModeChangedMessage msg)
        {
            FreerunningMode = msg.MeasurementMode == MeasurementModeEnum.Continuous;
        }

        /// <summary>
        /// Hands the next value off to the tracker as the air reference; later compensation
        /// subtracts the tracker's CurrentAirCountrates.
        /// </summary>
        public void SetNextValueAsAirValue()
        {
            _measurementTracker.SetAirValue();
        }

        /// <summary>
        /// Returns null when the calculation service cannot be initialized. A calibration without a
        /// data buffer gets a zeroed one of the size the service reports for correction calibration
        /// data before the factory sees it.
        /// </summary>
        public INormalization CreateNormalization(bool bNormierungAufSchicht, AlgosCalibration calibration)
        {
            if (InitializeMath())
            {
                if (calibration != null && calibration.Data == null)
                {
                    calibration.Data = new byte[_calculationService.GetKorrKalDataSize()];
                }
                return _normalizationFactory.Create(bNormierungAufSchicht, calibration);
            }
            return null;
        }

        /// <summary>
        /// Like CreateNormalization, this needs InitializeMath to succeed first and returns null
        /// otherwise.
        /// </summary>
        public ICalibration CreateCalibration(bool bNeedsTempKorr, bool bIsDuplex, bool bSkipNorm,
            AlgosCalibration calibration)
        {
            if (InitializeMath())
            {
                return _calibrationFactory.Create(bNeedsTempKorr, bIsDuplex, bSkipNorm, calibration);
            }
            return null;
        }

        public bool IsBasedOn(IHardwareDevice hardwareDevice)
        {
            return FiBleDevice.Equals(hardwareDevice);
        }

        public System.Threading.Tasks.Task DisconnectAsync()
        {
            return FiBleDevice.DisconnectAsync();
        }

        /// <summary>
        /// Write-only: logs the byte sum of the new calibration data (an empty sum when the value
        /// or its data is null) and forces InitializeMath to run again on next use.
        /// </summary>
        public IAlgosDataForDevice CalData
        {
            set
            {
                LogManager.DebugWriteLine($"{typeof(PhascopeDevice).Name} Set cal to sum={value?.AlgosData?.Sum(b => b)}", "Math");
                _calData = value;
                _calculationInitialized = false;
            }
        }

        /// <summary>
        /// Tracker callback for a detected target. It is ignored in continuous mode because
        /// OnNewRawData already computes every packet there, so the same reading is not published
        /// twice. The air argument is unused; zero vectors are passed as air values instead.
        /// </summary>
        private void OnNewTargetValue(RawCountrates countrates, RawCountrates airCountrates)
        {
            if (!FreerunningMode)
            {
                Countrates[] zeroValues = {new Countrates(0, 0), new Countrates(0, 0)};
                CalcAndPublish(
                    true,
                    TransformRawCountrates(countrates),
                    zeroValues);
            }
        }

        /// <summary>
        /// Falls back to an all-zero air reading when the tracker has no air value yet, so the
        /// target is compensated against zero.
        /// </summary>
        private Countrates[] TransformRawCountrates(RawCountrates rawCountrates)
        {
            RawCountrates lastAirValue = _measurementTracker.CurrentAirCountrates ?? new RawCountrates(0, 0, 0, 0);
            return CompensateTarget(rawCountrates, lastAirValue);
        }

        /// <summary>
        /// Subtracts the air reading per axis and scales each axis by its tracker factor, then
        /// rotates the vector and applies coil compensation. Example: X 1200, air X 200, FactorX
        /// 0.5 gives X 500 before rotation. The air vector passed on is zero because air was
        /// already subtracted here; the raw coil values of target and air are still passed for the
        /// compensation.
        /// </summary>
        private Countrates[] CompensateTarget(RawCountrates rawCountrates, RawCountrates lastAirValue)
        {
            var compensatedTarget = new Countrates((rawCountrates.X - lastAirValue.X) * _measTrackerParams.FactorX,
                (rawCountrates.Y - lastAirValue.Y) * _measTrackerParams.FactorY);
            compensatedTarget = Rotate(compensatedTarget);
            return TemperatureCompensation(compensatedTarget, new Countrates(0, 0), rawCountrates.Coil1, rawCountrates.Coil2, lastAirValue.Coil1, lastAirValue.Coil2);
        }

        /// <summary>
        /// Returns two compensated vectors with the same angle but amplitudes from two different
        /// correction formulas; CalcAndPublish uses the first as inputs 0 and 1 and the second as
        /// inputs 2 and 3. Without temperature parameters both entries are simply target minus air.
        /// </summary>
        private Countrates[] TemperatureCompensation(Countrates target, Countrates air, int coil1Target,
            int coil2Target, int coil1Air, int coil2Air)
        {
            if (_temperatureParams == null)
            {
                var zeroAirVectorCompensation = new Countrates(target.X - air.X, target.Y - air.Y);
                return new[] {zeroAirVectorCompensation, zeroAirVectorCompensation};
            }

            var l1AirRef = _temperatureParams.L1AirRef;
            var l2AirRef = _temperatureParams.L2AirRef;
            var l1X = _temperatureParams.L1x;
            var l1Y = _temperatureParams.L1y;
            var l2X = _temperatureParams.L2x;
            var l2Y = _temperatureParams.L2y;
            var l1L2X = _temperatureParams.L1l2x;
            var l1L2Y = _temperatureParams.L1l2y;
            // Each coil reading is taken relative to its air reference; the mean and the two
            // single differences are weighted by the parameter sets to estimate the offset to
            // remove from X and Y.
            var coil1Coil2MeanAir = (coil1Air + coil2Air) / 2 - (l1AirRef + l2AirRef) / 2;
            var coil1DiffToAir = coil1Air - l1AirRef;
            var coil2DiffToAir = coil2Air - l2AirRef;
            var coil1Coil2MeanTarget = (coil1Target + coil2Target) / 2 -
                                       (l1AirRef + l2AirRef) / 2;
            var coil1DiffTarget = coil1Target - l1AirRef;
            var coil2DiffTarget = coil2Target - l2AirRef;
            var airXOffset = air.X - (coil1Coil2MeanAir * l1L2X + coil1DiffToAir * l1X + coil2DiffToAir * l2X);
            var airYOffset = air.Y - (coil1Coil2MeanAir * l1L2Y + coil1DiffToAir * l1Y + coil2DiffToAir * l2Y);
            var targetXOffset = target.X - (coil1Coil2MeanTarget * l1L2X + coil1DiffTarget * l1X + coil2DiffTarget * l2X);
            var targetYOffset = target.Y - (coil1Coil2MeanTarget * l1L2Y + coil1DiffTarget * l1Y + coil2DiffTarget * l2Y);
            // The net offset is target minus air after both were corrected, and it is split into
            // amplitude and angle so only the amplitude is adjusted below.
            var xOffset = targetXOffset - airXOffset;
            var yOffset = targetYOffset - airYOffset;
            var amplitudeDiff = Math.Sqrt(xOffset * xOffset + yOffset * yOffset);
            var angle = Math.Atan2(yOffset, xOffset);
            // Half the summed coil change between target and air, scaled by a factor that falls
            // off as the amplitude grows, gives the adjusted coil level used by both formulas.
            var coilDiffTargetAir = (coil1Target + coil2Target - (coil1Air + coil2Air)) / 2;
            var coilDiff = (coil1Target + coil2Target) / 2 +
                           25.26 * Math.Exp(-0.00006 * amplitudeDiff) * coilDiffTargetAir;
            var compensatedAmplitude = (amplitudeDiff + 0.0377 * Math.Exp(0.00014 * amplitudeDiff) * (coilDiff - (l1AirRef + l2AirRef) / 2));
            // The first formula scales the coil-level deviation by a factor that grows with
            // amplitude; the cast to long truncates toward zero.
            var result1 = new Countrates((long) (compensatedAmplitude * Math.Cos(angle)),
                (long) (compensatedAmplitude * Math.Sin(angle)));
            // The second formula uses a factor that is linear in amplitude instead.
            compensatedAmplitude = amplitudeDiff + (-0.00002 * amplitudeDiff + 0.0218) *
                                   (coilDiff - (l1AirRef + l2AirRef) / 2);
            var result2 = new Countrates((long) (compensatedAmplitude * Math.Cos(angle)),
                (long) (compensatedAmplitude * Math.Sin(angle)));
            return new[] {result1, result2};
        }

        /// <summary>
        /// Adds RotationAngle, given in degrees, to the vector's angle while keeping its length.
        /// Example: (100, 0) with 90 degrees becomes angle pi/2, and truncation turns the tiny
        /// cosine term into X 0, giving (0, 100).
        /// </summary>
        private Countrates Rotate(Countrates targetVector)
        {
            var angle = Math.Atan2(targetVector.Y, targetVector.X);
            var amplitude =
                Math.Sqrt(targetVector.X * targetVector.X + targetVector.Y * targetVector.Y);
            angle += (_measTrackerParams.RotationAngle / 180f) * Math.PI;
            return new Countrates((long) (amplitude * Math.Cos(angle)),
                (long) (amplitude * Math.Sin(angle)));
        }

        /// <summary>
        /// Pairs each compensated component with its air component in the order X1, Y1, X2, Y2. In
        /// CountrateMode the counts are published with -1 as the result and no calculation;
        /// otherwise the calculation service must be initialized, and if it is not, nothing is
        /// published. onTarget chooses between the target message and the free-running message.
        /// </summary>
        private void CalcAndPublish(bool onTarget, Countrates[] countrates, Countrates[] airCountrates)
        {
            var inputs = new[]
            {
                new Tuple<long, long>(countrates[0].X, airCountrates[0].X),
                new Tuple<long, long>(countrates[0].Y, airCountrates[0].Y),
                new Tuple<long, long>(countrates[1].X, airCountrates[1].X),
                new Tuple<long, long>(countrates[1].Y, airCountrates[1].Y)
            };
            if (onTarget)
            {
                string valueStr = "";
                // Each Tuple's text form is appended, giving a string like (500, 0)(120, 0) for
                // the log.
                Array.ForEach(inputs, c => valueStr += c);
                LogManager.DebugWriteLine($"{this} got new target value {valueStr}");
            }
            if (CountrateMode)
            {
                if (onTarget)
                {
                    LogManager.DebugWriteLine(typeof(PhascopeDevice).Name + " On target", "Meas");
                    // The long components are cast to int for the message arrays; a value beyond
                    // the int range wraps.
                    _messenger.Publish(new NewValuesFromDeviceMessage(this, -1,
                        new[] {(int) countrates[0].X, (int) countrates[0].Y, (int) countrates[1].X, (int) countrates[1].Y},
                        new[]
                        {
                            (int) airCountrates[0].X, (int) airCountrates[0].Y, (int) airCountrates[1].X,
                            (int) airCountrates[1].Y
                        }, null, null, null, null, NewValuesFromDeviceMessage.ErrorCodes.OK));
                }
                else
                {
                    _messenger.Publish(new NewFreerunningValuesFromDeviceMessage(this, -1,
                        new[] {(int) countrates[0].X, (int) countrates[0].Y, (int) countrates[1].X, (int) countrates[1].Y},
                        new[]
                        {
                            (int) airCountrates[0].X, (int) airCountrates[0].Y, (int) airCountrates[1].X,
                            (int) airCountrates[1].Y
                        }, null, null, null, null, NewValuesFromDeviceMessage.ErrorCodes.OK));

                }
            }
            else
            {
                if (InitializeMath())
                {
                    // The service gets the same pairs narrowed to int; the lists and dispersion
                    // are inputs the service may fill or read, and whatever the lists hold
                    // afterwards goes into the published message.
                    var resultCoordinates = inputs.Select(c => new Tuple<int, int>((int) c.Item1, (int) c.Item2));
                    var generalExcludes = new List<double>();
                    var generalDampings = new List<double>();
                    var xFactors = new List<double>();
                    var yFactors = new List<double>();
                    double dDispersion = 0;
                    AlgoSrsCalcMsg errorStatus = default;
                    var result = _calculationService.Calc(resultCoordinates, dDispersion, generalExcludes,
                        generalDampings, xFactors, yFactors, out errorStatus);
                    // Negative results are logged with the raw status below, while the mapped code
                    // travels with the message in every case.
                    var errorCode = ConvertToErrorCode(errorStatus);
                    if (onTarget)
                    {
                        LogManager.DebugWriteLine(typeof(PhascopeDevice).Name + " On target", "Meas");
                        _messenger.Publish(new NewValuesFromDeviceMessage(this, result,
                            new[] {(int) countrates[0].X, (int) countrates[0].Y, (int) countrates[1].X, (int) countrates[1].Y},
                            new[]
                            {
                                (int) airCountrates[0].X, (int) airCountrates[0].Y, (int) airCountrates[1].X,
                                (int) airCountrates[1].Y
                            }, generalExcludes, generalDampings, xFactors, yFactors, errorCode));
                        if (result < 0)
                        {
                            LogManager.DebugWriteLine(string.Format("{0} calc error={1}", this, errorStatus.ToString()));
                        }
                    }
                    else
                    {
                        _messenger.Publish(new NewFreerunningValuesFromDeviceMessage(this, result,
                            new[] {(int) countrates[0].X, (int) countrates[0].Y, (int) countrates[1].X, (int) countrates[1].Y},
                            new[]
                            {
                                (int) airCountrates[0].X, (int) airCountrates[0].Y, (int) airCountrates[1].X,
                                (int) airCountrates[1].Y
                            }, generalExcludes, generalDampings, xFactors, yFactors, errorCode));

                    }
                }
            }
        }

        /// <summary>
        /// Maps each calculation status to the message error code with the matching name; any
        /// status not listed is logged and reported as Unknown.
        /// </summary>
        private NewValuesFromDeviceMessage.ErrorCodes ConvertToErrorCode(AlgoSrsCalcMsg errorStatus)
        {
            switch (errorStatus)
            {
                case AlgoSrsCalcMsg.AlgosRSCalcOK:
                    return NewValuesFromDeviceMessage.ErrorCodes.OK;
                case AlgoSrsCalcMsg.AlgosRSCalcUnknown:
                    return NewValuesFromDeviceMessage.ErrorCodes.Unknown;
                case AlgoSrsCalcMsg.AlgosRSRuleUnknown:
                    return NewValuesFromDeviceMessage.ErrorCodes.RuleUnknown;
                case AlgoSrsCalcMsg.AlgosRSCalcXnENormierung:
                    return NewValuesFromDeviceMessage.ErrorCodes.XnENormierung;
                case AlgoSrsCalcMsg.AlgosRSCalcXnNorule:
                    return NewValuesFromDeviceMessage.ErrorCodes.XnNorule;
                case AlgoSrsCalcMsg.AlgosRSCalcXnEx0Xs0:
                    return NewValuesFromDeviceMessage.ErrorCodes.XnEx0Xs0;
                case AlgoSrsCalcMsg.AlgosRSCalcXnEx0Xs:
                    return NewValuesFromDeviceMessage.ErrorCodes.XnEx0Xs;
                case AlgoSrsCalcMsg.AlgosRSCalcXnEPhi0Phis:
                    return NewValuesFromDeviceMessage.ErrorCodes.XnEPhi0Phis;
                case AlgoSrsCalcMsg.AlgosRSCalcXnEPhi00:
                    return NewValuesFromDeviceMessage.ErrorCodes.XnEPhi00;
                case AlgoSrsCalcMsg.AlgosRSCalcXnEPhi0:
                    return NewValuesFromDeviceMessage.ErrorCodes.XnEPhi0;
                case AlgoSrsCalcMsg.AlgosRSCalcDeNorule:
                    return NewValuesFromDeviceMessage.ErrorCodes.DeNorule;
                case AlgoSrsCalcMsg.AlgosRSCalcDeXn099999:
                    return NewValuesFromDeviceMessage.ErrorCodes.DeXn099999;
                case AlgoSrsCalcMsg.AlgosRSCalcDeXn0001:
                    return NewValuesFromDeviceMessage.ErrorCodes.DeXn0001;
                case AlgoSrsCalcMsg.AlgosRSCalcDey0:
                    return NewValuesFromDeviceMessage.ErrorCodes.Dey0;
                case AlgoSrsCalcMsg.AlgosRSCalcDeXnNegativ:
                    return NewValuesFromDeviceMessage.ErrorCodes.DeXnNegativ;
                case AlgoSrsCalcMsg.AlgosRSCalcDeXn09998:
                    return NewValuesFromDeviceMessage.ErrorCodes.DeXn09998;
                case AlgoSrsCalcMsg.AlgosRSCalcDeXnmagnaSignif:
                    return NewValuesFromDeviceMessage.ErrorCodes.DeXnmagnaSignif;
                case AlgoSrsCalcMsg.AlgosRSCalcDeXneddySignif:
                    return NewValuesFromDeviceMessage.ErrorCodes.DeXneddySignif;
                case AlgoSrsCalcMsg.AlgosRSCalcDeDtsOben:
                    return NewValuesFromDeviceMessage.ErrorCodes.DeDtsOben;
                case AlgoSrsCalcMsg.AlgosRSCalcDeDtsUnten:
                    return NewValuesFromDeviceMessage.ErrorCodes.DeDtsUnten;
                case AlgoSrsCalcMsg.AlgosRSCalcDeMastkalFehlt:
                    return NewValuesFromDeviceMessage.ErrorCodes.DeMastkalFehlt;
                case AlgoSrsCalcMsg.AlgosRSCalcDeFestgezurrt:
                    return NewValuesFromDeviceMessage.ErrorCodes.DeFestgezurrt;
                case AlgoSrsCalcMsg.AlgosRSCalcKeNorule:
                    return NewValuesFromDeviceMessage.ErrorCodes.KeNorule;
                case AlgoSrsCalcMsg.AlgosRSCalcKeBeta10:
                    return NewValuesFromDeviceMessage.ErrorCodes.KeBeta10;
                case AlgoSrsCalcMsg.AlgosRSCalcKeBeta20:
                    return NewValuesFromDeviceMessage.ErrorCodes.KeBeta20;
                case AlgoSrsCalcMsg.AlgosRSCalcKeAnzkorrstd1:
                    return NewValuesFromDeviceMessage.ErrorCodes.KeAnzkorrstd1;
                case AlgoSrsCalcMsg.AlgosRSCalcKeAnzkorrstd4:
                    return NewValuesFromDeviceMessage.ErrorCodes.KeAnzkorrstd4;
                case AlgoSrsCalcMsg.AlgosRSCalcAeNorule:
                    return NewValuesFromDeviceMessage.ErrorCodes.AeNorule;
                case AlgoSrsCalcMsg.AlgosRSCalcAMessbereich:
                    return NewValuesFromDeviceMessage.ErrorCodes.AMessbereich;
                default:
                    LogManager.DebugWriteLine(string.Format("Unknown error status from algos:{0}",errorStatus));
                    return
                        NewValuesFromDeviceMessage.ErrorCodes.Unknown;
            }
        }

        /// <summary>
        /// Shows the error to the user only in target mode and when not suppressed; in free-running
        /// mode it is only logged, since that path would otherwise raise it for every packet.
        /// </summary>
        private void ShowError(string errorMessage, bool suppress = false)
        {
            if (!FreerunningMode && !suppress)
            {
                _informerService.ShowError(errorMessage, null, true);
            }
            else
            {
                LogManager.DebugWriteLine("Supressing Error: " + errorMessage);
            }
        }

        /// <summary>
        /// Does the work only while not yet initialized, so once it has succeeded later calls just
        /// return true. Order matters: rule data and application data go in first with
        /// SetAlgFileData, then the calibration bytes with SetKalData, and only success of the last
        /// step sets the flag.
        /// </summary>
        private bool InitializeMath()
        {
            if (!_calculationInitialized)
            {
                if (_sensorSensorData != null)
                {
                    bool newApplicationDataNeeded = false;
                    
                    // The local copy is captured by the write-back callback, so it keeps targeting
                    // this calibration even if CalData is replaced later; the setter then clears
                    // the flag so a new callback is built.
                    var calData = _calData;

                    // The service's count is turned into a zero-based index by subtracting one, so
                    // a count of 3 selects index 2.
                    short rsIndex = (short)(_calculationService.GetnRegelsatzMetadata(this._sensorSensorData, out _) - 1);
                    uint regelSatzInstanz = 0;

                    var currentProduct = _runtimeSettings.CurrentProduct;
                    AlgosAppData applicationData = null;
                    if (currentProduct != null)
                    {
                        LogManager.DebugWriteLine($"{typeof(PhascopeDevice).Name} loading AppData with ID {currentProduct.AlgosAppDataId}","Math");
                        applicationData = _dataManager.GetAlgosAppData(currentProduct.AlgosAppDataId);
                    }

                    // A missing product or missing stored data leads to fresh application data,
                    // and newApplicationDataNeeded asks the service to set it up and later causes
                    // it to be saved.
                    if (applicationData == null)
                    {
                        LogManager.DebugWriteLine(typeof(PhascopeDevice).Name + " AppData not found. Initializing AppData", "Math");
                        newApplicationDataNeeded = true;
                        applicationData = new AlgosAppData();
                    }
                    if (_calculationService.CheckAlgFileData(this._sensorSensorData) == AlgosRsCheckAlgFile.AlgosRsFileOk)
                    {
                        var algosCallbackInfo = new AlgosCallbackInfo();
                        // Copies bytes the service writes back into the calibration data and saves
                        // it, but only after initialization has finished; writes during setup are
                        // accepted yet ignored.
                        algosCallbackInfo.WriteToCalFunction = (zielRelativZuNull, size, source) =>
                        {
                            if (_calculationInitialized)
                            {
                                this.WriteToDataFunction(zielRelativZuNull, size, source, calData.AlgosData);
                                LogManager.DebugWriteLine($"{typeof(PhascopeDevice).Name} writing {size} bytes to {zielRelativZuNull} sum={calData.AlgosData?.Sum(b => b)}", "Math");
                                calData.SaveProperties();
                            }
                            return true;
                        };

                        if (_calculationService.SetAlgFileData(this._sensorSensorData, rsIndex, applicationData,
                            regelSatzInstanz, newApplicationDataNeeded, algosCallbackInfo))
                        {
                            // New application data is persisted only with a product to attach its
                            // ID to; without a product it lives only for this initialization.
                            if (newApplicationDataNeeded && currentProduct != null)
                            {
                                SaveNewApplicationData(applicationData, currentProduct);
                            }
                            if (calData != null )
                            {
                                // A calibration without data gets a zeroed buffer of the service's
                                // correction calibration size before it is loaded.
                                if (calData.AlgosData == null)
                                {
                                    calData.AlgosData = new byte[this._calculationService.GetKorrKalDataSize()];
                                }

                                if (_calculationService.SetKalData(calData.AlgosData))
                                {
                                    LogManager.DebugWriteLine($"{typeof(PhascopeDevice).Name} Cal set to sum={calData.AlgosData?.Sum(b => b)}", "Math");
                                    _calculationInitialized = true;
                                }
                                else
                                {
                                    // When application data was just created, a missing
                                    // calibration is only logged rather than shown.
                                    ShowError(Resources.NoCalibrationSelected, newApplicationDataNeeded);
                                }
                            }
                            else
                            {
                                ShowError(Resources.NoCalibrationSelected, newApplicationDataNeeded);
                            }
                        }
                        else
                        {
                            ShowError(Resources.UnknownProbeType, false);
                        }
                    }
                    else
                    {
                        ShowError(Resources.UnknownProbeType, false);
                    }
                }
                else 
                {
                    ShowError(Resources.MissingProbeData, false);
                }
            }

            return _calculationInitialized;
        }

        /// <summary>
        /// Saves the application data first so its ID exists, then stores that ID on the product
        /// and saves the product; if the first save fails the product is left unchanged and the
        /// failure is logged.
        /// </summary>
        private void SaveNewApplicationData(AlgosAppData applicationData, IProduct currentProduct)
        {
            if (_dataManager.Save(applicationData))
            {
                currentProduct.AlgosAppDataId = applicationData.ID;
                _productRepository.Save((Product)currentProduct);
            }
            else 
            {
                LogManager.DebugWriteLine($"{typeof(PhascopeDevice).Name} AlgosAppData for product with ID {currentProduct.ID} cannot be saved.","Math");
            }
        }

        /// <summary>
        /// Copies size bytes from the start of source into target beginning at zielRelativZuNull; a
        /// range past either array's end throws IndexOutOfRangeException.
        /// </summary>
        private void WriteToDataFunction(int zielRelativZuNull, int size, byte[] source, byte[] target)
        {
            for (var i = 0; i < size; i++)
                target[zielRelativZuNull + i] = source[i];
        }
        /// <summary>
        /// Removes all three subscriptions, after which this instance gets no more raw data,
        /// disconnect or mode messages.
        /// </summary>
        private void OnDeviceDisconnected(DeviceDisconnectedMessage obj)
        {
            _messenger.UnSubscribe(_newRawDataSubscription);
            _messenger.UnSubscribe(_deviceDisconnectedSubscription);
            _messenger.UnSubscribe(_measurementModeChangedSubscription);
        }

        /// <summary>
        /// The messenger delivers packets from any device, so only those whose name matches this
        /// device are processed. Battery and tracker-state messages are published only on change;
        /// in continuous mode the tracker's current counts are then computed at once. Any exception
        /// is logged and the packet dropped.
        /// </summary>
        private void OnNewRawData(NewRawDataMessage message)
        {
            try
            {
                if (message.DeviceName == Name)
                {
                    _currentIinterpretedRawData = ParseValues(message.Bytes);
                    if (
                        _currentIinterpretedRawData.BatteryPercentage != _batteryPercentage || 
                        _currentIinterpretedRawData.BatteryState != _batteryState)
                    {
                        _batteryPercentage = _currentIinterpretedRawData.BatteryPercentage;
                        _batteryState = _currentIinterpretedRawData.BatteryState;
                        _messenger.Publish(new BatteryStateMessage(this, _batteryPercentage, _batteryState));
                    }

                    // The tracker must see the packet before its state and current counts are read
                    // below, since both come from this update.
                    _measurementTracker.Update(_currentIinterpretedRawData.RawCountrates);
                    if (_measurementState != _measurementTracker.State)
                    {
                        _measurementState = _measurementTracker.State;
                        _messenger.Publish(new MeasuringStateMessage(this, _measurementState));
                    }
                    if (FreerunningMode)
                    {
                        Countrates[] zeroValues = {new Countrates(0, 0), new Countrates(0, 0)};
                        
                        CalcAndPublish(false,
                            TransformRawCountrates(_measurementTracker.CurrentCountrates),
                            zeroValues);
                    }
                }
                else
                {
                    LogManager.DebugWriteLine(
                        $"{this}.{nameof(OnNewRawData)}: readings from unexpected device {message.DeviceName}");
                }
            }
            catch (Exception e)
            {
                LogManager.TrackError(e, $"{this}.{nameof(OnNewRawData)}");
            }
        }

        /// <summary>
        /// Packet layout, little-endian: bytes 0-3 and 4-7 are two signed ints, 8-9 and 10-11 two
        /// shorts, byte 12 the battery percentage, byte 13 the battery state and bytes 14-15 the
        /// internal temperature, so 16 bytes are needed. A shorter array throws, which is logged
        /// and gives null. Angle is in degrees and Amplitude is the length of the two int values.
        /// </summary>
        private InterpretedRawData ParseValues(byte[] rawData)
        {
            InterpretedRawData result;
            try
            {
                var coil1 = ParseInt(rawData, 0);
                var coil2 = ParseInt(rawData, 4);
                var temperature1 = ParseShort(rawData, 8);
                var temperature2 = ParseShort(rawData, 10);
                var rawCountrates = new RawCountrates(coil1, coil2, temperature1, temperature2);
                result = new InterpretedRawData()
                {
                    RawCountrates = rawCountrates,
                    BatteryPercentage = rawData[12],
                    BatteryState = rawData[13],
                    InternalTemperature = ParseShort(rawData, 14),
                    Angle = Math.Atan2(coil2, coil1) * 180 / Math.PI,
                    Amplitude = Math.Sqrt(Math.Pow(coil1, 2) + Math.Pow(coil2, 2))
                };
            }
            catch (Exception ex)
            {
                LogManager.TrackError(ex);
                result = null;
            }

            return result;
        }


        /// <summary>
        /// Joins four bytes low byte first. Example: 0x10 0x27 0x00 0x00 gives 10000; a top byte of
        /// 0x80 or more gives a negative int.
        /// </summary>
        private int ParseInt(byte[] rawData, int offset)
        {
            return rawData[offset++] |
                   rawData[offset++] << 8 | rawData[offset++] << 16 | rawData[offset] << 24;
        }

        /// <summary>
        /// Joins two bytes low byte first and narrows to short, so 0xFF 0xFF gives -1.
        /// </summary>
        private short ParseShort(byte[] rawData, int offset)
        {
            return (short) (rawData[offset++] | rawData[offset] << 8);
        }

        public PenDeviceState State => FiBleDevice.State;
        /// <summary>
        /// Set at construction and changed by MeasurementModeChangedMessage; decides whether values
        /// are computed per packet or only on tracker targets.
        /// </summary>
        public bool FreerunningMode { get; set; }
        /// <summary>
        /// When true, CalcAndPublish publishes compensated counts with -1 as the result and skips
        /// the calculation service.
        /// </summary>
        public bool CountrateMode { get; set; }
        /// <summary>
        /// Compared with NewRawDataMessage.DeviceName to filter packets for this device.
        /// </summary>
        public string Name => FiBleDevice.Name;

        /// <summary>
        /// Holds one parsed packet; OnNewRawData uses the counts and battery fields, while angle,
        /// amplitude and internal temperature are only kept.
        /// </summary>
        private class InterpretedRawData
        {
            public RawCountrates RawCountrates { get; set; }
            public double Angle { get; set; }
            public double Amplitude { get; set; }
            public byte BatteryPercentage { get; set; }
            public byte BatteryState { get; set; }
            public int InternalTemperature { get; set; }
        }
    }
}
