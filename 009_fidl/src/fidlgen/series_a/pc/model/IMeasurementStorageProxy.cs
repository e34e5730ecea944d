/*
 * Exposes a measurement-storage object that lives on the far side of a middleware connection as an
 * ordinary C# interface. Each public getter passes the middleware and object id stored by the
 * Proxy base, plus a one-byte method number, to a static Call helper. The helper encodes any input
 * into a request buffer, runs RemoteProcedureCall, and decodes a fixed-size response into out
 * parameters. Every call is independent, so getters can be called in any order. Two getters return
 * further remote objects, bound to the same middleware, for reaching blocks. The only state is the
 * middleware and object id given at construction.
 */
using System.Runtime.InteropServices;
using fidlgen.fidl;
namespace fidlgen.series_a.pc.model
{
  public class IMeasurementStorageProxy
    : Proxy, IMeasurementStorage, fidlgen.fidl.IObject
  {
    /// <summary>
    /// Hands the middleware and remote object id to the Proxy base; the getters read them back
    /// through GetProxyBase on each call. Nothing here checks the id, so a wrong id only shows up
    /// as a failing Status from a later call.
    /// </summary>
    public IMeasurementStorageProxy(Middleware middleware, ulong objectId)
      : base(middleware, objectId)
    {
    }

    /// <summary>
    /// Wire numbers for the remote methods, sent as a single byte with every call. The remote side
    /// dispatches on these numbers, so a value must match the remote definition exactly;
    /// renumbering or inserting an entry in the middle would route calls to the wrong method.
    /// </summary>
    private enum MethodId : byte
    {

      /// <summary>
      /// Numbering starts at 1 and rises by one per method, in the order the getters appear below.
      /// </summary>
      MethodIdGetVersionId = 1,

      MethodIdGetBatchType = 2,

      MethodIdGetBlockSizeType = 3,

      MethodIdGetMeasurementUnitType = 4,

      MethodIdGetBlockSize = 5,

      MethodIdGetToleranceLimitCount = 6,

      MethodIdGetToleranceLimit = 7,

      MethodIdGetSspcPa2RestrictionLevel = 8,

      MethodIdGetNdftLimit = 9,

      MethodIdGetDftMaxLimit = 10,

      MethodIdGetMeasurementsPerArea = 11,

      MethodIdGetFreakControl = 12,

      MethodIdGetFreakControlDeviation = 13,

      MethodIdGetMeasurandCount = 14,

      /// <summary>
      /// The member name keeps the spelling "Measureand" used by the matching getter, so both sides
      /// must be renamed together if it changes.
      /// </summary>
      MethodIdGetMeasureandInfo = 15,

      MethodIdGetThicknessUnitType = 16,

      MethodIdGetTemperatureUnitType = 17,

      MethodIdGetConductivityUnitType = 18,

      MethodIdGetCustomUnitMultiplier = 19,

      MethodIdGetCustomUnitText = 20,

      MethodIdGetComment = 21,

      MethodIdGetCustomReportName = 22,

      MethodIdGetProductName = 23,

      MethodIdGetProductNumber = 24,

      MethodIdGetSspcPa2ReadingsPerSpot = 25,

      MethodIdGetSspcPa2SpotsPerArea = 26,

      MethodIdGetSspcPa2ToleranceLimitLower = 27,

      MethodIdGetSspcPa2ToleranceLimitUpper = 28,

      MethodIdGetCountedAverageOn = 29,

      MethodIdGetCountedAverageNumber = 30,

      MethodIdGetOffsetType = 31,

      MethodIdGetOffsetValue = 32,

      MethodIdGetFoilForOffsetByMeasurement = 33,

      /// <summary>
      /// Ids 34 and 36 are the two calls whose answers are remote object references rather than
      /// plain values.
      /// </summary>
      MethodIdGetCurrentBlock = 34,

      MethodIdGetBlockCount = 35,

      MethodIdEnumBlocks = 36,

      /// <summary>
      /// One past the highest real id (36 + 1 = 37); it is not sent by any getter here.
      /// </summary>
      CountMethodId = 37,
    }

    /// <summary>
    /// Every public getter has this shape: it forwards the stored middleware, object id and its own
    /// MethodId to a static helper and returns that helper's Status unchanged.
    /// </summary>
    public Status GetVersionId(out int _fidl_versionId)
    {
      return CallGetVersionId(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetVersionId, out _fidl_versionId);
    }

    /// <summary>
    /// Template followed by every parameterless helper: set the out value, send an empty request,
    /// decode the reply, and report the first non-Ok status met. The helpers are static and take
    /// the middleware and id as arguments, so they touch no instance state.
    /// </summary>
    static Status CallGetVersionId(Middleware middleware, ulong objectId, MethodId methodId, out int _fidl_versionId)
    {
      // The out value is set before anything can fail, so on any non-Ok return the caller still
      // gets a defined value, here 0, instead of leftover data.
      _fidl_versionId = default(int);
      // The method takes no arguments, so no request bytes are built and null is passed as the
      // request body.
      byte[] _request = null;
      // The reply buffer is sized for exactly one 4-byte int. The remote side must answer with
      // this layout; the size is fixed here, not read from the reply.
      byte[] _response = new byte[4/* sizeof(response) */];
      // The reply buffer goes by ref, so RemoteProcedureCall may swap in a different array; the
      // decoder below is built on whatever array comes back, not necessarily the one allocated
      // above.
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      // A transport or remote failure is returned as is, and no decoding is tried on a reply that
      // may not have been filled.
      if (_status != Status.Ok)
        return _status;
      // The decoder reads the reply from its start; for this getter one Deserialize call consumes
      // the whole 4-byte buffer.
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_versionId);
      // Decoding problems are reported through the decoder's status rather than an exception, so
      // the status must be read after the last Deserialize call to learn whether the out value is
      // usable.
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      // Reached only when both the call and the decoding succeeded; this is the same result as
      // returning the decoder status directly.
      return Status.Ok;
    }

    public Status GetBatchType(out BatchType_t _fidl_batchType)
    {
      return CallGetBatchType(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetBatchType, out _fidl_batchType);
    }

    static Status CallGetBatchType(Middleware middleware, ulong objectId, MethodId methodId, out BatchType_t _fidl_batchType)
    {
      // Enum outs start at a named member instead of default(...), so a failed call leaves
      // Individual in the out value, not whatever member has the value 0.
      _fidl_batchType = BatchType_t.Individual;
      byte[] _request = null;
      // Enum values travel as 4 bytes, the same width as the int replies, so enum getters allocate
      // the same 4-byte buffer.
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_batchType);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetBlockSizeType(out BlockSizeType_t _fidl_blockSizeType)
    {
      return CallGetBlockSizeType(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetBlockSizeType, out _fidl_blockSizeType);
    }

    static Status CallGetBlockSizeType(Middleware middleware, ulong objectId, MethodId methodId, out BlockSizeType_t _fidl_blockSizeType)
    {
      // On failure the caller sees Free as the block size type.
      _fidl_blockSizeType = BlockSizeType_t.Free;
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_blockSizeType);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetMeasurementUnitType(out MeasurementUnitType_t _fidl_measurementUnitType)
    {
      return CallGetMeasurementUnitType(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetMeasurementUnitType, out _fidl_measurementUnitType);
    }

    static Status CallGetMeasurementUnitType(Middleware middleware, ulong objectId, MethodId methodId, out MeasurementUnitType_t _fidl_measurementUnitType)
    {
      // On failure the caller sees Thickness, the same member the measurand getter uses as its
      // fallback.
      _fidl_measurementUnitType = MeasurementUnitType_t.Thickness;
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_measurementUnitType);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    /// <summary>
    /// Returns a plain int; any limit on its range comes from the remote side, not from this proxy.
    /// </summary>
    public Status GetBlockSize(out int _fidl_blockSize)
    {
      return CallGetBlockSize(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetBlockSize, out _fidl_blockSize);
    }

    static Status CallGetBlockSize(Middleware middleware, ulong objectId, MethodId methodId, out int _fidl_blockSize)
    {
      _fidl_blockSize = default(int);
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_blockSize);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    /// <summary>
    /// Returns the count of entries reachable through GetToleranceLimit; callers loop indices 0 ..
    /// count-1 with it, though this proxy never checks the index against the count.
    /// </summary>
    public Status GetToleranceLimitCount(out uint _fidl_toleranceLimitCount)
    {
      return CallGetToleranceLimitCount(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetToleranceLimitCount, out _fidl_toleranceLimitCount);
    }

    static Status CallGetToleranceLimitCount(Middleware middleware, ulong objectId, MethodId methodId, out uint _fidl_toleranceLimitCount)
    {
      _fidl_toleranceLimitCount = default(uint);
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_toleranceLimitCount);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    /// <summary>
    /// One of the two getters that take an input: the index is encoded and sent, and three values
    /// come back from a single round trip.
    /// </summary>
    public Status GetToleranceLimit([In] uint _fidl_index, out ToleranceLimit_t _fidl_toleranceLimitType, out float _fidl_toleranceLimitLower, out float _fidl_toleranceLimitUpper)
    {
      return CallGetToleranceLimit(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetToleranceLimit, _fidl_index, out _fidl_toleranceLimitType, out _fidl_toleranceLimitLower, out _fidl_toleranceLimitUpper);
    }

    /// <summary>
    /// Unlike the parameterless helpers, this helper first builds a request; if encoding fails, it
    /// returns before any remote call is made.
    /// </summary>
    static Status CallGetToleranceLimit(Middleware middleware, ulong objectId, MethodId methodId, [In] uint _fidl_index, out ToleranceLimit_t _fidl_toleranceLimitType, out float _fidl_toleranceLimitLower, out float _fidl_toleranceLimitUpper)
    {
      // All three outs are set up front, so any early return, including an encoding failure,
      // leaves No with 0 and 0 as the limits.
      _fidl_toleranceLimitType = ToleranceLimit_t.No;
      _fidl_toleranceLimitLower = default(float);
      _fidl_toleranceLimitUpper = default(float);
      // Four bytes hold the single uint index; a value of 3, for example, fills all four bytes of
      // this buffer.
      byte[] _request = new byte[4/* sizeof(request) */];
      // The serializer writes into the request array given by ref, so the bytes sent below are the
      // ones it produced.
      Serializer _encoder = new Serializer(ref _request);
      _encoder.Serialize(_fidl_index);
      // Encoding errors are found here, before the middleware is involved, so a bad request never
      // reaches the remote object.
      Status _status = _encoder.GetStatus();
      if (_status != Status.Ok)
        return _status;
      // The reply holds three 4-byte fields: 4 for the enum + 4 for the lower float + 4 for the
      // upper float = 12 bytes.
      byte[] _response = new byte[12/* sizeof(response) */];
      // _status is reused from the encoding step; only the call result matters from this point on.
      _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      // The three reads share one decoder, so their order must match the order of fields in the
      // reply; swapping them would put the lower limit into the type or the upper limit into the
      // lower.
      _decoder.Deserialize(ref _fidl_toleranceLimitType);
      _decoder.Deserialize(ref _fidl_toleranceLimitLower);
      _decoder.Deserialize(ref _fidl_toleranceLimitUpper);
      // A single status check covers all three reads; if any of them failed, the outs may hold
      // partly decoded values even though the call reports an error.
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetSspcPa2RestrictionLevel(out SspcPa2RestrictionLevel_t _fidl_sspcpa2RestrictionLevel)
    {
      return CallGetSspcPa2RestrictionLevel(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetSspcPa2RestrictionLevel, out _fidl_sspcpa2RestrictionLevel);
    }

    static Status CallGetSspcPa2RestrictionLevel(Middleware middleware, ulong objectId, MethodId methodId, out SspcPa2RestrictionLevel_t _fidl_sspcpa2RestrictionLevel)
    {
      // On failure the restriction level reads as None.
      _fidl_sspcpa2RestrictionLevel = SspcPa2RestrictionLevel_t.None;
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_sspcpa2RestrictionLevel);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetNdftLimit(out float _fidl_ndftLimit)
    {
      return CallGetNdftLimit(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetNdftLimit, out _fidl_ndftLimit);
    }

    static Status CallGetNdftLimit(Middleware middleware, ulong objectId, MethodId methodId, out float _fidl_ndftLimit)
    {
      // Float outs start at 0.0f; a failed call is told apart from a real zero limit only by the
      // returned Status.
      _fidl_ndftLimit = default(float);
      byte[] _request = null;
      // A float is 4 bytes on the wire, the same as an int.
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_ndftLimit);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetDftMaxLimit(out float _fidl_dftMaxLimit)
    {
      return CallGetDftMaxLimit(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetDftMaxLimit, out _fidl_dftMaxLimit);
    }

    static Status CallGetDftMaxLimit(Middleware middleware, ulong objectId, MethodId methodId, out float _fidl_dftMaxLimit)
    {
      _fidl_dftMaxLimit = default(float);
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_dftMaxLimit);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetMeasurementsPerArea(out int _fidl_measurementsPerArea)
    {
      return CallGetMeasurementsPerArea(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetMeasurementsPerArea, out _fidl_measurementsPerArea);
    }

    static Status CallGetMeasurementsPerArea(Middleware middleware, ulong objectId, MethodId methodId, out int _fidl_measurementsPerArea)
    {
      _fidl_measurementsPerArea = default(int);
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_measurementsPerArea);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetFreakControl(out FreakControl_t _fidl_freakControl)
    {
      return CallGetFreakControl(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetFreakControl, out _fidl_freakControl);
    }

    static Status CallGetFreakControl(Middleware middleware, ulong objectId, MethodId methodId, out FreakControl_t _fidl_freakControl)
    {
      // On failure freak control reads as No.
      _fidl_freakControl = FreakControl_t.No;
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_freakControl);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetFreakControlDeviation(out float _fidl_freakControlDeviation)
    {
      return CallGetFreakControlDeviation(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetFreakControlDeviation, out _fidl_freakControlDeviation);
    }

    static Status CallGetFreakControlDeviation(Middleware middleware, ulong objectId, MethodId methodId, out float _fidl_freakControlDeviation)
    {
      // The deviation and the freak-control flag come from separate calls, so the pair is not read
      // as one consistent snapshot.
      _fidl_freakControlDeviation = default(float);
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_freakControlDeviation);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    /// <summary>
    /// Gives the upper bound for indices passed to GetMeasureandInfo; valid indices run from 0 to
    /// count-1.
    /// </summary>
    public Status GetMeasurandCount(out uint _fidl_measurandCount)
    {
      return CallGetMeasurandCount(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetMeasurandCount, out _fidl_measurandCount);
    }

    static Status CallGetMeasurandCount(Middleware middleware, ulong objectId, MethodId methodId, out uint _fidl_measurandCount)
    {
      _fidl_measurandCount = default(uint);
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_measurandCount);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    /// <summary>
    /// Like GetToleranceLimit, it sends an index and gets two values back in one round trip.
    /// </summary>
    public Status GetMeasureandInfo([In] uint _fidl_index, out MeasurandType_t _fidl_measurandType, out Unit_t _fidl_baseUnit)
    {
      return CallGetMeasureandInfo(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetMeasureandInfo, _fidl_index, out _fidl_measurandType, out _fidl_baseUnit);
    }

    static Status CallGetMeasureandInfo(Middleware middleware, ulong objectId, MethodId methodId, [In] uint _fidl_index, out MeasurandType_t _fidl_measurandType, out Unit_t _fidl_baseUnit)
    {
      // Both outs are set before encoding, so an early return gives Thickness and None.
      _fidl_measurandType = MeasurandType_t.Thickness;
      _fidl_baseUnit = Unit_t.None;
      // Four bytes for the uint index, encoded the same way as in GetToleranceLimit.
      byte[] _request = new byte[4/* sizeof(request) */];
      Serializer _encoder = new Serializer(ref _request);
      _encoder.Serialize(_fidl_index);
      Status _status = _encoder.GetStatus();
      if (_status != Status.Ok)
        return _status;
      // Two 4-byte enums: 4 + 4 = 8 bytes of reply.
      byte[] _response = new byte[8/* sizeof(response) */];
      _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      // The measurand type is read first and the base unit second, matching the reply layout; the
      // order must not change.
      _decoder.Deserialize(ref _fidl_measurandType);
      _decoder.Deserialize(ref _fidl_baseUnit);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetThicknessUnitType(out Unit_t _fidl_thicknessUnitType)
    {
      return CallGetThicknessUnitType(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetThicknessUnitType, out _fidl_thicknessUnitType);
    }

    static Status CallGetThicknessUnitType(Middleware middleware, ulong objectId, MethodId methodId, out Unit_t _fidl_thicknessUnitType)
    {
      // The three unit getters all fall back to Unit_t.None when a call fails.
      _fidl_thicknessUnitType = Unit_t.None;
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_thicknessUnitType);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetTemperatureUnitType(out Unit_t _fidl_temperatureUnitType)
    {
      return CallGetTemperatureUnitType(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetTemperatureUnitType, out _fidl_temperatureUnitType);
    }

    static Status CallGetTemperatureUnitType(Middleware middleware, ulong objectId, MethodId methodId, out Unit_t _fidl_temperatureUnitType)
    {
      _fidl_temperatureUnitType = Unit_t.None;
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_temperatureUnitType);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetConductivityUnitType(out Unit_t _fidl_conductivityUnitType)
    {
      return CallGetConductivityUnitType(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetConductivityUnitType, out _fidl_conductivityUnitType);
    }

    static Status CallGetConductivityUnitType(Middleware middleware, ulong objectId, MethodId methodId, out Unit_t _fidl_conductivityUnitType)
    {
      _fidl_conductivityUnitType = Unit_t.None;
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_conductivityUnitType);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetCustomUnitMultiplier(out float _fidl_customUnitMultiplier)
    {
      return CallGetCustomUnitMultiplier(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetCustomUnitMultiplier, out _fidl_customUnitMultiplier);
    }

    static Status CallGetCustomUnitMultiplier(Middleware middleware, ulong objectId, MethodId methodId, out float _fidl_customUnitMultiplier)
    {
      // The multiplier is returned raw; applying it to measurements is left to the caller.
      _fidl_customUnitMultiplier = default(float);
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_customUnitMultiplier);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    /// <summary>
    /// Returns raw bytes rather than a string; turning them into text is up to the caller.
    /// </summary>
    public Status GetCustomUnitText(out byte[] _fidl_customUnitText)
    {
      return CallGetCustomUnitText(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetCustomUnitText, out _fidl_customUnitText);
    }

    static Status CallGetCustomUnitText(Middleware middleware, ulong objectId, MethodId methodId, out byte[] _fidl_customUnitText)
    {
      // The out array is allocated at 32 bytes before the call, so a failed call still returns a
      // usable 32-byte array and never null.
      _fidl_customUnitText = new byte[32];
      byte[] _request = null;
      // Text replies use a fixed 32-byte field; nothing here handles longer text, and the text
      // length is not sent separately.
      byte[] _response = new byte[32/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      // The array is passed by ref into the decoder; whether it is filled in place or replaced,
      // the caller gets the array the decoder leaves in the out variable.
      _decoder.Deserialize(ref _fidl_customUnitText);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetComment(out byte[] _fidl_comment)
    {
      return CallGetComment(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetComment, out _fidl_comment);
    }

    static Status CallGetComment(Middleware middleware, ulong objectId, MethodId methodId, out byte[] _fidl_comment)
    {
      // Uses the same fixed 32-byte text layout as the custom unit text.
      _fidl_comment = new byte[32];
      byte[] _request = null;
      byte[] _response = new byte[32/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_comment);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetCustomReportName(out byte[] _fidl_customReportName)
    {
      return CallGetCustomReportName(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetCustomReportName, out _fidl_customReportName);
    }

    static Status CallGetCustomReportName(Middleware middleware, ulong objectId, MethodId methodId, out byte[] _fidl_customReportName)
    {
      // Same 32-byte pre-allocated text pattern as the other text getters.
      _fidl_customReportName = new byte[32];
      byte[] _request = null;
      byte[] _response = new byte[32/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_customReportName);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetProductName(out byte[] _fidl_productName)
    {
      return CallGetProductName(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetProductName, out _fidl_productName);
    }

    static Status CallGetProductName(Middleware middleware, ulong objectId, MethodId methodId, out byte[] _fidl_productName)
    {
      // Same 32-byte fixed-width reply as the other text fields.
      _fidl_productName = new byte[32];
      byte[] _request = null;
      byte[] _response = new byte[32/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_productName);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetProductNumber(out byte[] _fidl_productNumber)
    {
      return CallGetProductNumber(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetProductNumber, out _fidl_productNumber);
    }

    static Status CallGetProductNumber(Middleware middleware, ulong objectId, MethodId methodId, out byte[] _fidl_productNumber)
    {
      // Even though it is called a number, this value travels as a 32-byte text field, not as an
      // integer.
      _fidl_productNumber = new byte[32];
      byte[] _request = null;
      byte[] _response = new byte[32/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_productNumber);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    /// <summary>
    /// Returns an int count; this proxy does not check it against the value from
    /// GetSspcPa2SpotsPerArea or any other setting.
    /// </summary>
    public Status GetSspcPa2ReadingsPerSpot(out int _fidl_sspcpa2ReadingsPerSpot)
    {
      return CallGetSspcPa2ReadingsPerSpot(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetSspcPa2ReadingsPerSpot, out _fidl_sspcpa2ReadingsPerSpot);
    }

    static Status CallGetSspcPa2ReadingsPerSpot(Middleware middleware, ulong objectId, MethodId methodId, out int _fidl_sspcpa2ReadingsPerSpot)
    {
      _fidl_sspcpa2ReadingsPerSpot = default(int);
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_sspcpa2ReadingsPerSpot);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetSspcPa2SpotsPerArea(out int _fidl_sspcpa2SpotsPerArea)
    {
      return CallGetSspcPa2SpotsPerArea(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetSspcPa2SpotsPerArea, out _fidl_sspcpa2SpotsPerArea);
    }

    static Status CallGetSspcPa2SpotsPerArea(Middleware middleware, ulong objectId, MethodId methodId, out int _fidl_sspcpa2SpotsPerArea)
    {
      _fidl_sspcpa2SpotsPerArea = default(int);
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_sspcpa2SpotsPerArea);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetSspcPa2ToleranceLimitLower(out float _fidl_sspcpa2ToleranceLimitLower)
    {
      return CallGetSspcPa2ToleranceLimitLower(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetSspcPa2ToleranceLimitLower, out _fidl_sspcpa2ToleranceLimitLower);
    }

    static Status CallGetSspcPa2ToleranceLimitLower(Middleware middleware, ulong objectId, MethodId methodId, out float _fidl_sspcpa2ToleranceLimitLower)
    {
      // The lower and upper SSPC limits come from two separate round trips, unlike
      // GetToleranceLimit, which returns its pair together.
      _fidl_sspcpa2ToleranceLimitLower = default(float);
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_sspcpa2ToleranceLimitLower);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetSspcPa2ToleranceLimitUpper(out float _fidl_sspcpa2ToleranceLimitUpper)
    {
      return CallGetSspcPa2ToleranceLimitUpper(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetSspcPa2ToleranceLimitUpper, out _fidl_sspcpa2ToleranceLimitUpper);
    }

    static Status CallGetSspcPa2ToleranceLimitUpper(Middleware middleware, ulong objectId, MethodId methodId, out float _fidl_sspcpa2ToleranceLimitUpper)
    {
      _fidl_sspcpa2ToleranceLimitUpper = default(float);
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_sspcpa2ToleranceLimitUpper);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    /// <summary>
    /// The only getter whose reply is a single byte.
    /// </summary>
    public Status GetCountedAverageOn(out bool _fidl_countedAverageOn)
    {
      return CallGetCountedAverageOn(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetCountedAverageOn, out _fidl_countedAverageOn);
    }

    static Status CallGetCountedAverageOn(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_countedAverageOn)
    {
      // On failure the flag reads false, which can't be told apart from a real "off" without
      // checking the Status.
      _fidl_countedAverageOn = default(bool);
      byte[] _request = null;
      // A bool takes 1 byte on the wire, so this buffer is a quarter of the size of the int
      // replies.
      byte[] _response = new byte[1/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_countedAverageOn);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    /// <summary>
    /// Read separately from GetCountedAverageOn; the proxy returns the number even when averaging
    /// reads as off.
    /// </summary>
    public Status GetCountedAverageNumber(out int _fidl_countedAverageNumber)
    {
      return CallGetCountedAverageNumber(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetCountedAverageNumber, out _fidl_countedAverageNumber);
    }

    static Status CallGetCountedAverageNumber(Middleware middleware, ulong objectId, MethodId methodId, out int _fidl_countedAverageNumber)
    {
      _fidl_countedAverageNumber = default(int);
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_countedAverageNumber);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetOffsetType(out OffsetType_t _fidl_offsetType)
    {
      return CallGetOffsetType(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetOffsetType, out _fidl_offsetType);
    }

    static Status CallGetOffsetType(Middleware middleware, ulong objectId, MethodId methodId, out OffsetType_t _fidl_offsetType)
    {
      // On failure the offset type reads as No.
      _fidl_offsetType = OffsetType_t.No;
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_offsetType);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetOffsetValue(out float _fidl_offsetValue)
    {
      return CallGetOffsetValue(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetOffsetValue, out _fidl_offsetValue);
    }

    static Status CallGetOffsetValue(Middleware middleware, ulong objectId, MethodId methodId, out float _fidl_offsetValue)
    {
      // Read separately from GetOffsetType, so the value and its type come from two different
      // calls.
      _fidl_offsetValue = default(float);
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_offsetValue);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetFoilForOffsetByMeasurement(out float _fidl_foilForOffsetByMeasurement)
    {
      return CallGetFoilForOffsetByMeasurement(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetFoilForOffsetByMeasurement, out _fidl_foilForOffsetByMeasurement);
    }

    static Status CallGetFoilForOffsetByMeasurement(Middleware middleware, ulong objectId, MethodId methodId, out float _fidl_foilForOffsetByMeasurement)
    {
      // Same 4-byte float reply as the other float getters.
      _fidl_foilForOffsetByMeasurement = default(float);
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_foilForOffsetByMeasurement);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    /// <summary>
    /// Returns another proxy-facing interface instead of a value, so the caller can go on making
    /// remote calls on the current block.
    /// </summary>
    public Status GetCurrentBlock(out IBlock _fidl_currentBlock)
    {
      return CallGetCurrentBlock(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetCurrentBlock, out _fidl_currentBlock);
    }

    static Status CallGetCurrentBlock(Middleware middleware, ulong objectId, MethodId methodId, out IBlock _fidl_currentBlock)
    {
      // The reference starts as null, so callers must check the Status, or the out value for null,
      // before using it.
      _fidl_currentBlock = null;
      byte[] _request = null;
      // Eight bytes carry the object reference, the same width as the ulong object id this proxy
      // itself is built from.
      byte[] _response = new byte[8/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      // This static decode overload also takes the middleware, so the returned IBlock can be tied
      // to the same connection that made this call.
      Deserializer.Deserialize(_decoder, middleware, ref _fidl_currentBlock);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    public Status GetBlockCount(out uint _fidl_blockCount)
    {
      return CallGetBlockCount(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetBlockCount, out _fidl_blockCount);
    }

    static Status CallGetBlockCount(Middleware middleware, ulong objectId, MethodId methodId, out uint _fidl_blockCount)
    {
      // The count is a uint; it is fetched separately from any enumerator, so it may not match
      // what EnumBlocks later yields if blocks change between the two calls.
      _fidl_blockCount = default(uint);
      byte[] _request = null;
      byte[] _response = new byte[4/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      _decoder.Deserialize(ref _fidl_blockCount);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }

    /// <summary>
    /// Gives back an enumerator object, not a list, so walking the blocks happens through further
    /// remote calls on that object.
    /// </summary>
    public Status EnumBlocks(out IEnumBlocks _fidl_enumBlocks)
    {
      return CallEnumBlocks(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdEnumBlocks, out _fidl_enumBlocks);
    }

    static Status CallEnumBlocks(Middleware middleware, ulong objectId, MethodId methodId, out IEnumBlocks _fidl_enumBlocks)
    {
      // Null until decoding succeeds; on any failure the caller gets null together with the non-Ok
      // Status.
      _fidl_enumBlocks = null;
      byte[] _request = null;
      // Eight bytes for the remote object reference, as in GetCurrentBlock.
      byte[] _response = new byte[8/* sizeof(response) */];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request, ref _response);
      if (_status != Status.Ok)
        return _status;
      Deserializer _decoder = new Deserializer(_response);
      // Decoded with the middleware-aware overload, so the enumerator runs its later calls over
      // this proxy's connection.
      Deserializer.Deserialize(_decoder, middleware, ref _fidl_enumBlocks);
      _status = _decoder.GetStatus();
      if (_status != fidlgen.fidl.Status.Ok)
        return _status;
      return Status.Ok;
    }
  }
} //series_a.pc.model
