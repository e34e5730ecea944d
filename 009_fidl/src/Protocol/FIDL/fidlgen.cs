#pragma warning disable 1591

namespace fidlgen {
// interface GetRawValueCallback
[System.Runtime.InteropServices.Guid("6044c6ec-d030-ecee-951a-9ec84f648109")]
public interface GetRawValueCallback : fidlgen.fidl.IObject {
  /// <summary>
  /// Each array follows a byte count, so a single call can describe at most 255 raw values and 255
  /// results; CalcError reports a status in place of values.
  /// </summary>
  void NewRawValue([System.Runtime.InteropServices.In] byte _fidl_numberOfRawValues, [System.Runtime.InteropServices.In] Algos.MeasurementRawValue[] _fidl_rawValues, [System.Runtime.InteropServices.In] byte _fidl_numberOfValues, [System.Runtime.InteropServices.In] Algos.MeasurementResult[] _fidl_measurementResults);
  void CalcError([System.Runtime.InteropServices.In] Algos.CalcErrorStatus _fidl_errorStatus);
}

// interface GetValueCallback
[System.Runtime.InteropServices.Guid("e3a3d8ad-4d94-90cf-99ea-734a88fe45ac")]
public interface GetValueCallback : fidlgen.fidl.IObject {
  /// <summary>
  /// Uses the same count-then-array pairing as NewRawValue, but carries only the computed results.
  /// </summary>
  void NewValue([System.Runtime.InteropServices.In] byte _fidl_numberOfValues, [System.Runtime.InteropServices.In] Algos.MeasurementResult[] _fidl_measurementResults);
  void CalcError([System.Runtime.InteropServices.In] Algos.CalcErrorStatus _fidl_errorStatus);
}

// interface PenInterface
[System.Runtime.InteropServices.Guid("951985f0-2d98-0628-1e8b-da1fd607c52d")]
public interface PenInterface : fidlgen.fidl.IObject {
  /// <summary>
  /// Each setter registers a callback object for a different kind of data. ProbeFWDebug here
  /// resolves to fidlgen.ProbeFWDebug, not to EnergySaveOptions.ProbeFWDebug.
  /// </summary>
  fidlgen.fidl.Status SetCallback([System.Runtime.InteropServices.In] GetValueCallback _fidl_callback);
  fidlgen.fidl.Status SetRawValueCallback([System.Runtime.InteropServices.In] GetRawValueCallback _fidl_callback);
  fidlgen.fidl.Status SetProbeFWDataCallback([System.Runtime.InteropServices.In] ProbeFWDebug.GetProbeFWDataCallback _fidl_callback);
  fidlgen.fidl.Status SetPhysicalValueCallback([System.Runtime.InteropServices.In] Physic.GetPhysicalValueCallback _fidl_callback);
  fidlgen.fidl.Status SoftShutdown();
}


// interface AlgFileInterface
// interface CalibrationInterface
// interface IAlgosInfo
// interface IApplication
// interface NormalizationInterface


namespace Algos {
/// <summary>
/// The members get implicit values: Static is 0, Dynamic is 1 and DynamicLimited is 2. The byte
/// base type makes each value one byte wide.
/// </summary>
public enum AirMode : byte {
  Static,
  Dynamic,
  DynamicLimited,
}


[System.Runtime.InteropServices.Guid("3de56e4f-ccd6-698d-69c0-0bd8075074da")]
public interface AlgFileInterface : fidlgen.fidl.IObject {
  /// <summary>
  /// Size, block size, offsets and data sizes are all ushort, so each is capped at 65535. Write and
  /// Read report two results: the Status of the call and an AlgFileResult for the file operation
  /// itself.
  /// </summary>
  fidlgen.fidl.Status GetSize(out ushort _fidl_size);
  fidlgen.fidl.Status GetBlockSize(out ushort _fidl_blockSize);
  fidlgen.fidl.Status GetCrc(out uint _fidl_crc);
  fidlgen.fidl.Status DeleteFile();
  fidlgen.fidl.Status Write([System.Runtime.InteropServices.In] ushort _fidl_offset, [System.Runtime.InteropServices.In] ushort _fidl_dataSize, [System.Runtime.InteropServices.In] byte[] _fidl_data, out AlgFileResult _fidl_result);
  fidlgen.fidl.Status Read([System.Runtime.InteropServices.In] ushort _fidl_offset, [System.Runtime.InteropServices.In] ushort _fidl_dataSize, out byte[] _fidl_data, out AlgFileResult _fidl_result);
}

/// <summary>
/// Success is 0, so a default-initialised result reads as Success; OutOfBounds is 3.
/// </summary>
public enum AlgFileResult : byte {
  Success,
  Error,
  NoData,
  OutOfBounds,
}

/// <summary>
/// The base type is signed. Ok is 0, PointCloud (1) is the only positive value, and the other codes
/// run from -1 down to -10.
/// </summary>
public enum CalibrationError : sbyte {
  PointCloud = 1,
  Ok = 0,
  Consistency = -1,
  NotAvailable = -2,
  TooSmall = -3,
  TooBig = -4,
  Unknown = -5,
  Internal = -6,
  StoreCalData = -7,
  StoreProbeData = -8,
  InvalidProbeData = -9,
  Init = -10,
}


[System.Runtime.InteropServices.Guid("85efd4a6-b3b7-b7c1-b764-8604523180e4")]
public interface CalibrationInterface : fidlgen.fidl.IObject {
  fidlgen.fidl.Status GetMetaInfo(out CalMetaInfo _fidl_metaInfo);
  /// <summary>
  /// Start and every Set method return an updated CalibrationCtx through an out parameter.
  /// restrictGroup is an sbyte, so it can be negative.
  /// </summary>
  fidlgen.fidl.Status Start([System.Runtime.InteropServices.In] bool _fidl_skipNorm, [System.Runtime.InteropServices.In] sbyte _fidl_restrictGroup, [System.Runtime.InteropServices.In] CalibrationParams _fidl_params, out bool _fidl_result, out CalibrationCtx _fidl_ctx);
  fidlgen.fidl.Status SetCalIndex([System.Runtime.InteropServices.In] byte _fidl_calIndex, out CalibrationCtx _fidl_ctx);
  fidlgen.fidl.Status SetNumOfStds([System.Runtime.InteropServices.In] byte _fidl_numberOfStds, out CalibrationCtx _fidl_ctx);
  fidlgen.fidl.Status SetTemperature([System.Runtime.InteropServices.In] bool _fidl_useTemperature, out CalibrationCtx _fidl_ctx);
  fidlgen.fidl.Status SetMeasurement([System.Runtime.InteropServices.In] byte _fidl_numberOfValues, [System.Runtime.InteropServices.In] MeasurementRawValue[] _fidl_rawValues, [System.Runtime.InteropServices.In] float _fidl_std, [System.Runtime.InteropServices.In] float _fidl_temperature, out CalibrationCtx _fidl_ctx);
  fidlgen.fidl.Status End();
  /// <summary>
  /// The indices here are signed, while SetCalIndex takes an unsigned byte.
  /// </summary>
  fidlgen.fidl.Status DeleteCalibration([System.Runtime.InteropServices.In] sbyte _fidl_calIndex, [System.Runtime.InteropServices.In] sbyte _fidl_groupIndex, out bool _fidl_result);
}

/// <summary>
/// The values run from 200 to 208, while NormalizationState uses 100 to 104, so a state byte from
/// one enum never equals one from the other.
/// </summary>
public enum CalibrationState : byte {
  GetCalIndex = 200,
  GetNStd = 201,
  GetTemperature = 202,
  GetNormAirValue = 203,
  GetNormMeasurement = 204,
  NormEnd = 205,
  GetMeasurement = 206,
  Error = 207,
  End = 208,
}
/// <summary>
/// Each member occupies a single bit, so several can be combined with OR; for example, Offset |
/// MatIndex is 33. The enum lacks the Flags attribute, so ToString on a combined value prints the
/// number.
/// </summary>
public enum CapabilityList : uint {
  Offset = 1,
  PcbThickness = 2,
  InsideHoleFactor = 4,
  CurvatureDiameter = 8,
  BetaConcentrationFactor = 16,
  MatIndex = 32,
  TemperatureCompensation = 64,
  CurvatureCompensation = 128,
  RestrictGroup = 256,
  AirMode = 512,
  ThicknessCorrection = 1024,
  ThicknessCorrectionValue = 2048,
}

[System.Runtime.InteropServices.Guid("7ee9f42d-36e0-0b64-4233-129afe98fe17")]
public interface IAlgosInfo : fidlgen.fidl.IObject {
  fidlgen.fidl.Status GetProbeInformation(out ProbeInformation _fidl_probeInfo);
}

[System.Runtime.InteropServices.Guid("7138ce46-38e0-f2ba-851d-563a45d7218a")]
public interface IApplication : fidlgen.fidl.IObject {
  /// <summary>
  /// ApplicationData is passed by ref and marked both In and Out, so the caller's struct is sent
  /// and may be overwritten. capabilityMap is decoded by ANDing it with CapabilityList bits; for
  /// example, 0x240 contains AirMode (512) and TemperatureCompensation (64).
  /// </summary>
  fidlgen.fidl.Status Init([System.Runtime.InteropServices.In] byte _fidl_ruleSet, [System.Runtime.InteropServices.In] bool _fidl_forceInit, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref ApplicationData _fidl_applData, out uint _fidl_capabilityMap, out bool _fidl_result);
  fidlgen.fidl.Status Deinit();
  fidlgen.fidl.Status TriggerMeasurement();
  fidlgen.fidl.Status SetMeasurementMode([System.Runtime.InteropServices.In] MeasurementMode _fidl_mode);
}

/// <summary>
/// The implicit values run from Freerun (0) to NormalExternTrigger (3).
/// </summary>
public enum MeasurementMode : byte {
  Freerun,
  Normal,
  ExternTrigger,
  NormalExternTrigger,
}

/// <summary>
/// Several names match CalibrationError but carry different numbers; for example, StoreCalData is
/// -2 here and -7 there. A raw sbyte must therefore be read against the right enum.
/// </summary>
public enum NormalizationError : sbyte {
  Ok = 0,
  Unknown = -1,
  StoreCalData = -2,
  StoreProbeData = -3,
  InvalidProbeData = -4,
  InvalidGroup = -5,
  Calc = -6,
}


[System.Runtime.InteropServices.Guid("dd8a323a-90e5-f02d-2546-a9a7f0f5cba9")]
public interface NormalizationInterface : fidlgen.fidl.IObject {
  fidlgen.fidl.Status GetMetaInfo(out NormMetaInfo _fidl_metaInfo);
  /// <summary>
  /// Start and each Set call return a NormCtx, the same pattern as calibration. Here SetTemperature
  /// takes a float, while the calibration version takes a bool.
  /// </summary>
  fidlgen.fidl.Status Start([System.Runtime.InteropServices.In] sbyte _fidl_restrictGroup, out bool _fidl_result, out NormCtx _fidl_ctx);
  fidlgen.fidl.Status SetTemperature([System.Runtime.InteropServices.In] float _fidl_temperature, out NormCtx _fidl_ctx);
  fidlgen.fidl.Status SetAirValue([System.Runtime.InteropServices.In] byte _fidl_numberOfValues, [System.Runtime.InteropServices.In] MeasurementRawValue[] _fidl_rawValues, out NormCtx _fidl_ctx);
  fidlgen.fidl.Status SetMeasurement([System.Runtime.InteropServices.In] byte _fidl_numberOfValues, [System.Runtime.InteropServices.In] MeasurementRawValue[] _fidl_rawValues, out NormCtx _fidl_ctx);
  fidlgen.fidl.Status End();
}

public enum NormalizationState : byte {
  GetAirValue = 100,
  GetTemperature = 101,
  GetMeasurement = 102,
  Error = 103,
  End = 104,
}
/// <summary>
/// Values 8 to 11 and 18 are not assigned. Casting those bytes gives a ProbeType for which
/// Enum.IsDefined returns false.
/// </summary>
public enum ProbeType : byte {
  MagnaBase = 1,
  Eddy = 2,
  Dual = 3,
  Phase = 4,
  DoubleEddy = 5,
  Hall = 6,
  Ferrit = 7,
  Duplex = 12,
  EddyRoad = 13,
  DoubleHall = 14,
  InnerHole = 15,
  EddyCrCu = 16,
  EddyCrCuPeriod = 17,
  MagnaNormal = 19,
  HallEddy = 20,
  ConductivityNF = 21,
  ConductivityHF = 22,
  Profile = 23,
  PhaseCoating = 24,
  PhaseAdapter1 = 25,
  DoubleMagna = 26,
  PhaseDuplex = 27,
  PicoPen = 28,
}

/// <summary>
/// The codes run without gaps from Ok (0) to MeasurementOutOfRange (28).
/// </summary>
public enum ValueStatus : byte {
  Ok = 0,
  Unknown = 1,
  RuleUnknown = 2,
  NoNormalization = 3,
  NoXnRule = 4,
  X0EqualsXs0 = 5,
  X0EqualsXs = 6,
  AngleDifferenceTooSmall = 7,
  Phi0IsZero = 8,
  PhiIsZero = 9,
  NoDRule = 10,
  XnTooBig = 11,
  XnTooSmall = 12,
  YIsZero = 13,
  XnIsNegative = 14,
  XnTooBig2 = 15,
  MagnaSignificant = 16,
  EddySignificant = 17,
  OutOfUpperRange = 18,
  OutOfLowerRange = 19,
  NoMasterCalibration = 20,
  WrongGroup = 21,
  NoKRule = 22,
  Beta1IsZero = 23,
  Beta2IsZero = 24,
  NotEnoughCalibrationStandards = 25,
  TooManyCalibrationStandards = 26,
  NoARule = 27,
  MeasurementOutOfRange = 28,
}

} // namespace Algos


namespace CalibrationManager {
/// <summary>
/// Ok is 0, so a zeroed result byte reads as success.
/// </summary>
public enum CalibrationManagerResult : byte {
  Ok,
  CalibrationNotFound,
  Empty,
  NoMemory,
  NoCurrentCalibration,
  CouldNotSetCalibration,
}
public enum CalibrationMethod : byte {
  None,
  Flexible,
  ZeroOnly,
  OneFoil,
  ZeroOneFoil,
  TwoFoils,
  ZeroTwoFoils,
}
public enum CheckType : byte {
  None,
  AbsoluteTolerance,
  RelativeTolerance,
  Uncertainty,
}

[System.Runtime.InteropServices.Guid("a9365b41-3db5-46d1-51ef-fe4abddaf865")]
public interface ICalibrationManager : fidlgen.fidl.IObject {
  fidlgen.fidl.Status GetCalibrationCount(out byte _fidl_numberOfCalibrations);
  /// <summary>
  /// Both the start index and the count are bytes, so a list is paged in windows of at most 255
  /// items.
  /// </summary>
  fidlgen.fidl.Status GetCalibrationList([System.Runtime.InteropServices.In] byte _fidl_startIndex, [System.Runtime.InteropServices.In] byte _fidl_numberOfCalibrations, out CalibrationListItem[] _fidl_listItems);
  fidlgen.fidl.Status GetCalibrationMetaInfo([System.Runtime.InteropServices.In] uint _fidl_calibrationId, out CalibrationMetaInfo _fidl_metaInfo, out CalibrationManagerResult _fidl_result);
  fidlgen.fidl.Status DeleteCalibration([System.Runtime.InteropServices.In] uint _fidl_calibrationId, out CalibrationManagerResult _fidl_result);
  fidlgen.fidl.Status DeleteAll();
  /// <summary>
  /// The name is passed as a byte array, so its text encoding is set by the caller. The new id
  /// comes back in calibrationId.
  /// </summary>
  fidlgen.fidl.Status AddCalibration([System.Runtime.InteropServices.In] byte[] _fidl_name, out uint _fidl_calibrationId, out CalibrationManagerResult _fidl_result);
  fidlgen.fidl.Status SaveCalibration([System.Runtime.InteropServices.In] uint _fidl_calibrationId, [System.Runtime.InteropServices.In] CalibrationMetaInfo _fidl_metaInfo, out CalibrationManagerResult _fidl_result);
  fidlgen.fidl.Status LoadCalibration([System.Runtime.InteropServices.In] uint _fidl_calibrationId, out CalibrationManagerResult _fidl_result);
  fidlgen.fidl.Status EditName([System.Runtime.InteropServices.In] uint _fidl_calibrationId, [System.Runtime.InteropServices.In] byte[] _fidl_name, out CalibrationManagerResult _fidl_result);
}

} // namespace CalibrationManager


namespace EnergySaveOptions {
[System.Runtime.InteropServices.Guid("0b751a2a-8e12-dd5c-ff2a-dc55731cbb7e")]
public interface IEnergySaver : fidlgen.fidl.IObject {
  /// <summary>
  /// The mode is a raw byte with no enum, and the outcome is a bool separate from the call Status.
  /// </summary>
  fidlgen.fidl.Status SetEnergySaveMode([System.Runtime.InteropServices.In] byte _fidl_energySaveMode, out bool _fidl_result);
}

} // namespace EnergySaveOptions


namespace EnergySaveOptions { namespace ProbeFWDebug {
/// <summary>
/// This IEnergySaver shares its name with the one in EnergySaveOptions but has a different GUID and
/// method. It lives in EnergySaveOptions.ProbeFWDebug, a namespace separate from
/// fidlgen.ProbeFWDebug.
/// </summary>
[System.Runtime.InteropServices.Guid("e70c8c0f-25b3-fd6f-c652-1fea19687198")]
public interface IEnergySaver : fidlgen.fidl.IObject {
  fidlgen.fidl.Status SetEnergySaveParameters([System.Runtime.InteropServices.In] ushort _fidl_dataOutputRate, [System.Runtime.InteropServices.In] ushort _fidl_measureCyclePeriodCount);
}

}} // namespace ProbeFWDebug EnergySaveOptions


namespace Physic {
// interface GetPhysicalValueCallback
[System.Runtime.InteropServices.Guid("736bb71a-e63d-5771-bf39-6d799823b78b")]
public interface GetPhysicalValueCallback : fidlgen.fidl.IObject {
  /// <summary>
  /// Five count-then-array pairs, one per processing layer from input to postprocessing, with the
  /// final measurement results last; each count is a byte.
  /// </summary>
  void NewPhysicalValue([System.Runtime.InteropServices.In] byte _fidl_numberOfInputLayerValues, [System.Runtime.InteropServices.In] InputLayerValue[] _fidl_inputLayerValues, [System.Runtime.InteropServices.In] byte _fidl_numberOfPreprocessingLayerValues, [System.Runtime.InteropServices.In] PreprocessingLayerValue[] _fidl_preprocessingLayerValues, [System.Runtime.InteropServices.In] byte _fidl_numberOfTrackerLayerValues, [System.Runtime.InteropServices.In] TrackerLayerValue[] _fidl_trackerLayerValues, [System.Runtime.InteropServices.In] byte _fidl_numberOfPostprocessingLayerValues, [System.Runtime.InteropServices.In] PostprocessingLayerValue[] _fidl_postprocessingLayerValues, [System.Runtime.InteropServices.In] byte _fidl_numberOfMeasurementResultValues, [System.Runtime.InteropServices.In] Algos.MeasurementResult[] _fidl_measurementResultValues);
}

} // namespace Physic


namespace ProbeFWDebug {
// interface GetProbeFWDataCallback
[System.Runtime.InteropServices.Guid("5df663fb-cc8f-efa6-f822-adbd40bcd152")]
public interface GetProbeFWDataCallback : fidlgen.fidl.IObject {
  /// <summary>
  /// Unlike the other callbacks, this one delivers a single struct with no count.
  /// </summary>
  void NewProbeFWData([System.Runtime.InteropServices.In] ProbeFWData _fidl_rawValue);
}

} // namespace ProbeFWDebug
namespace fidl {
/// <summary>
/// Pack=1 removes padding from the marshaled layout, so field sizes add up directly: this struct is
/// 8 bytes.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
public struct GetRemoteServiceMessageContext {
  public ulong objectId;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
public struct GetRemoteServiceMessageData {
  /// <summary>
  /// With Pack=1 the marshaled size is 1 + 8 + 16 + 16 = 41 bytes, and the command byte comes
  /// first.
  /// </summary>
  public MiddlewareMessage command;
  public ulong context;
  public System.Guid interfaceGuid;
  public System.Guid serviceGuid;
}

/// <summary>
/// Byte-level transport: outgoing data goes through Write, and incoming data is passed to the
/// callback registered with SetCallback.
/// </summary>
public interface IChannel {
  void SetCallback(IDataReceivedCallback dataReceivedCallback);
  Status Write(byte[] data);
}

public interface IDataReceivedCallback {
  /// <summary>
  /// Returns a Status to the channel for each received buffer.
  /// </summary>
  Status OnDataReceived(byte[] data);
}

[System.Runtime.InteropServices.Guid("577B43FE-7D59-204B-BD3A-3888B919C32D")]
public interface IObject {
  /// <summary>
  /// AddRef and Release return a ulong count. QueryInterface takes the GUID declared on an
  /// interface and returns the matching IObject.
  /// </summary>
  ulong AddRef();
  ulong Release();
  Status QueryInterface([System.Runtime.InteropServices.In] System.Guid requestedInterface, out IObject iface);
}

/// <summary>
/// Internal, so it cannot be seen outside the assembly.
/// </summary>
internal interface IProxyAddOn {
  ProxyBaseFn GetProxyBase { get; }
}

/// <summary>
/// Not the same type as pelnenix.IVersionInfo: it has a different GUID and returns IVersion rather
/// than Version.
/// </summary>
[System.Runtime.InteropServices.Guid("9f2b3c2c-b529-6039-8835-b8f1313495c6")]
public interface IVersionInfo : IObject {
  Status GetVersion(out IVersion _fidl_version);
}

/// <summary>
/// Ids run from 0 to 29, and None takes 30, after the last interface.
/// </summary>
public enum InterfaceId : int {
  InterfaceIObject = 0,
  Interface__fidl__IVersionInfo = 1,
  Interface__series_a__pc__model__IModel = 2,
  Interface__series_a__pc__model__ISettings = 3,
  Interface__series_a__pc__model__IPen = 4,
  Interface__series_a__pc__model__IEnumPens = 5,
  Interface__series_a__pc__model__IBatch = 6,
  Interface__series_a__pc__model__IEnumBatches = 7,
  Interface__series_a__pc__model__IProcessStatistics = 8,
  Interface__series_a__pc__model__ILatestCalibration = 9,
  Interface__series_a__pc__model__IHIDDataExportSettings = 10,
  Interface__series_a__pc__model__ICloudSettings = 11,
  Interface__series_a__pc__model__IPrinterSettings = 12,
  Interface__series_a__pc__model__ICalibration = 13,
  Interface__series_a__pc__model__IStatisticalValuesSetupMeasurement = 14,
  Interface__series_a__pc__model__IStatisticalValuesSetupBatch = 15,
  Interface__series_a__pc__model__IStatisticalValuesSetupBlock = 16,
  Interface__series_a__pc__model__IMeasurementStorage = 17,
  Interface__series_a__pc__model__IBlock = 18,
  Interface__series_a__pc__model__IEnumBlocks = 19,
  Interface__series_a__pc__model__ISubBlock = 20,
  Interface__series_a__pc__model__IEnumSubBlocks = 21,
  Interface__series_a__pc__model__IMeasurement = 22,
  Interface__series_a__pc__model__IEnumMeasurements = 23,
  Interface__series_a__pc__model__IReading = 24,
  Interface__series_a__pc__model__IEnumReadings = 25,
  Interface__series_a__pc__model__IApplicationData = 26,
  Interface__series_a__pc__model__IStatisticalValues = 27,
  Interface__series_a__pc__IBitmapGrabber = 28,
  Interface__series_a__pc__IDisplayUnit = 29,
  None = 30,
}

/// <summary>
/// CountMethodId takes the next implicit value, 2, which equals the number of method ids listed
/// before it.
/// </summary>
public enum MethodId : byte {
  MethodIdCallRelease = 0,
  MethodIdCallAddRef = 1,
  CountMethodId,
}

/// <summary>
/// Each request sits next to its response: GetRemoteService is 0 and 1, RemoteProcedureCall is 2
/// and 3, QueryInterface is 5 and 6. RemoteProcedureCallOneWay (4) has no response value.
/// </summary>
public enum MiddlewareMessage : byte {
  GetRemoteService = 0,
  GetRemoteServiceResponse = 1,
  RemoteProcedureCall = 2,
  RemoteProcedureCallResponse = 3,
  RemoteProcedureCallOneWay = 4,
  QueryInterface = 5,
  QueryInterfaceResponse = 6,
}

/// <summary>
/// The packed size is 1 + 8 + 8 + 16 = 33 bytes.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
public struct QueryInterfaceMessageData {
  public MiddlewareMessage command;
  public ulong context;
  public ulong objectId;
  public System.Guid interfaceGuid;
}

/// <summary>
/// The packed size is 1 + 8 + 8 + 1 = 18 bytes.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
public struct RemoteProcedureCallMessageData {
  public MiddlewareMessage command;
  public ulong context;
  public ulong objectId;
  public MethodId methodId;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
public struct RemoteProcedureCallMessageResponseData {
  public MiddlewareMessage command;
  public ulong context;
  public byte status;
}

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=1)]
public struct RemoteProcedureCallOneWayMessageData {
  public MiddlewareMessage command;
  public ulong objectId;
  public MethodId methodId;
}

/// <summary>
/// The implicit values run from Ok (0) to InvalidType (5).
/// </summary>
public enum Status : byte {
  Ok,
  InvalidBufferSize,
  InvalidMethod,
  Timeout,
  Offline,
  InvalidType,
}
namespace crc {
/// <summary>
/// The int base type differs from the byte-based enums above; InCodePrecalculated is 0 and InRAM is
/// 1.
/// </summary>
public enum LookupTableLocation : int {
  InCodePrecalculated,
  InRAM,
}

} // namespace fidl::crc
} // namespace fidl

// interface IVersionInfo
// interface ILegacyVersionInfo


namespace pelnenix {
[System.Runtime.InteropServices.Guid("45bc14f5-0ec3-1312-fd5b-a619b2a68124")]
public interface ILegacyVersionInfo : fidlgen.fidl.IObject {
  fidlgen.fidl.Status GetVersion(out LegacyVersion _fidl_version);
}

[System.Runtime.InteropServices.Guid("64b2224c-3c14-95b1-dcd0-478caeef1ca3")]
public interface IVersionInfo : fidlgen.fidl.IObject {
  fidlgen.fidl.Status GetVersion(out Version _fidl_version);
}

} // namespace pelnenix


namespace pelnenix { namespace bootloader {
[System.Runtime.InteropServices.Guid("258ec8ff-f346-45d7-62fa-045ff1816efd")]
public interface IBootloaderControl : fidlgen.fidl.IObject {
  /// <summary>
  /// Takes no arguments and returns only the call Status.
  /// </summary>
  fidlgen.fidl.Status SwitchToBootloader();
}

}} // namespace bootloader pelnenix


namespace osal { namespace Thread {
/// <summary>
/// Internal, like IProxyAddOn, and exposes a single getter.
/// </summary>
internal interface IThreadAddOn {
  Thread GetThread { get; }
}

}} // namespace Thread osal

} // namespace fidlgen
