/*
 * Client proxy that turns each calibration operation into a remote procedure call on one remote
 * object reached through a middleware. Each public method passes the middleware and object id held
 * by the Proxy base, plus a byte method id, to a private static helper. The helper encodes the
 * inputs into a request buffer of fixed or computed size and calls RemoteProcedureCall with a
 * response buffer sized for the expected reply. It then decodes the reply into the out parameters
 * in wire order. The first non-Ok status from encoding, transport or decoding is returned as is,
 * and the out values keep their defaults in that case.
 */
namespace fidlgen.Algos {

/// <summary>
/// Keeps no state of its own: every call reads the middleware and object id from the Proxy base, so
/// one instance addresses exactly one remote object.
/// </summary>
public class CalibrationInterfaceProxy : fidlgen.fidl.Proxy, CalibrationInterface {
    public CalibrationInterfaceProxy(fidlgen.fidl.Middleware middleware, ulong objectId)
        : base(middleware, objectId) {}

    public fidlgen.fidl.Status GetMetaInfo(out CalMetaInfo _fidl_metaInfo) {
        // The wrappers add nothing beyond supplying base-class state and the matching MethodId, so
        // the id passed here is what selects the remote operation.
        return CallGetMetaInfo(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetMetaInfo, out _fidl_metaInfo);
    }

    public fidlgen.fidl.Status Start  (
        [System.Runtime.InteropServices.In] bool _fidl_skipNorm, [System.Runtime.InteropServices.In] sbyte _fidl_restrictGroup, [System.Runtime.InteropServices.In] CalibrationParams _fidl_params  ,
        out bool _fidl_result, out CalibrationCtx _fidl_ctx
    ) {
        return CallStart(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdStart, _fidl_skipNorm, _fidl_restrictGroup, _fidl_params, out _fidl_result, out _fidl_ctx);
    }

    public fidlgen.fidl.Status SetCalIndex  (
        [System.Runtime.InteropServices.In] byte _fidl_calIndex ,
        out CalibrationCtx _fidl_ctx
    ) {
        return CallSetCalIndex(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdSetCalIndex, _fidl_calIndex, out _fidl_ctx);
    }

    public fidlgen.fidl.Status SetNumOfStds  (
        [System.Runtime.InteropServices.In] byte _fidl_numberOfStds ,
        out CalibrationCtx _fidl_ctx
    ) {
        return CallSetNumOfStds(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdSetNumOfStds, _fidl_numberOfStds, out _fidl_ctx);
    }

    public fidlgen.fidl.Status SetTemperature  (
        [System.Runtime.InteropServices.In] bool _fidl_useTemperature ,
        out CalibrationCtx _fidl_ctx
    ) {
        return CallSetTemperature(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdSetTemperature, _fidl_useTemperature, out _fidl_ctx);
    }

    public fidlgen.fidl.Status SetMeasurement  (
        [System.Runtime.InteropServices.In] byte _fidl_numberOfValues, [System.Runtime.InteropServices.In] MeasurementRawValue[] _fidl_rawValues, [System.Runtime.InteropServices.In] float _fidl_std, [System.Runtime.InteropServices.In] float _fidl_temperature  ,
        out CalibrationCtx _fidl_ctx
    ) {
        return CallSetMeasurement(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdSetMeasurement, _fidl_numberOfValues, _fidl_rawValues, _fidl_std, _fidl_temperature, out _fidl_ctx);
    }

    public fidlgen.fidl.Status End() {
        return CallEnd(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdEnd);
    }

    public fidlgen.fidl.Status DeleteCalibration  (
        [System.Runtime.InteropServices.In] sbyte _fidl_calIndex, [System.Runtime.InteropServices.In] sbyte _fidl_groupIndex  ,
        out bool _fidl_result
    ) {
        return CallDeleteCalibration(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdDeleteCalibration, _fidl_calIndex, _fidl_groupIndex, out _fidl_result);
    }

    /// <summary>
    /// Sends no request payload (null) and pre-sizes the reply to 12 bytes, the encoded size of
    /// CalMetaInfo expected here.
    /// </summary>
    private static fidlgen.fidl.Status CallGetMetaInfo(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId
                                             , out CalMetaInfo _fidl_metaInfo) {

        // The out value is assigned before any work so that an early return on a bad status still
        // leaves a defined default for the caller.
        _fidl_metaInfo = default(CalMetaInfo);
        byte[] send = null;
        byte[] response = new byte[12];

        // The response array is passed by ref, so the call may fill it in place or hand back a
        // different array; the decoder below reads whatever array results.
        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        _decoder.Deserialize<CalMetaInfo>(false, out _fidl_metaInfo);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    /// <summary>
    /// Request layout is bool (1) + sbyte (1) + CalibrationParams (4) = 6 bytes; reply is bool (1)
    /// + CalibrationCtx (5) = 6 bytes.
    /// </summary>
    private static fidlgen.fidl.Status CallStart  (
        fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId,
        [System.Runtime.InteropServices.In] bool _fidl_skipNorm, [System.Runtime.InteropServices.In] sbyte _fidl_restrictGroup, [System.Runtime.InteropServices.In] CalibrationParams _fidl_params  ,
        out bool _fidl_result, out CalibrationCtx _fidl_ctx
    ) {

        _fidl_result = false;
        _fidl_ctx = default(CalibrationCtx);
        byte[] send = new byte[6];
        var _encoder = new fidlgen.fidl.Serializer(ref send);

        // Encoding order defines the byte layout the remote side reads, so reordering these three
        // calls changes the wire format.
        _encoder.Serialize(_fidl_skipNorm);
        _encoder.Serialize(_fidl_restrictGroup);
        _encoder.Serialize(false, _fidl_params);
        fidlgen.fidl.Status _en_st = _encoder.GetStatus();
        // Any encoding problem is reported here and stops the call before anything is sent.
        if (_en_st != fidlgen.fidl.Status.Ok) { return _en_st; }
        byte[] response = new byte[6];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        // The result flag comes first and the context follows it, matching the 6-byte reply;
        // decoding in another order would misread both.
        _decoder.Deserialize(ref _fidl_result);
        _decoder.Deserialize<CalibrationCtx>(false, out _fidl_ctx);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    /// <summary>
    /// One input byte in and a 5-byte CalibrationCtx back, the same reply shape used by
    /// SetNumOfStds, SetTemperature and SetMeasurement.
    /// </summary>
    private static fidlgen.fidl.Status CallSetCalIndex  (
        fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId,
        [System.Runtime.InteropServices.In] byte _fidl_calIndex  ,
        out CalibrationCtx _fidl_ctx
    ) {

        _fidl_ctx = default(CalibrationCtx);
        byte[] send = new byte[1];
        var _encoder = new fidlgen.fidl.Serializer(ref send);

        _encoder.Serialize(_fidl_calIndex);
        fidlgen.fidl.Status _en_st = _encoder.GetStatus();
        if (_en_st != fidlgen.fidl.Status.Ok) { return _en_st; }
        byte[] response = new byte[5];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        _decoder.Deserialize<CalibrationCtx>(false, out _fidl_ctx);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    /// <summary>
    /// Same pattern as CallSetCalIndex: a single byte argument, and the updated context as the only
    /// reply field.
    /// </summary>
    private static fidlgen.fidl.Status CallSetNumOfStds  (
        fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId,
        [System.Runtime.InteropServices.In] byte _fidl_numberOfStds  ,
        out CalibrationCtx _fidl_ctx
    ) {

        _fidl_ctx = default(CalibrationCtx);
        byte[] send = new byte[1];
        var _encoder = new fidlgen.fidl.Serializer(ref send);

        _encoder.Serialize(_fidl_numberOfStds);
        fidlgen.fidl.Status _en_st = _encoder.GetStatus();
        if (_en_st != fidlgen.fidl.Status.Ok) { return _en_st; }
        byte[] response = new byte[5];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        _decoder.Deserialize<CalibrationCtx>(false, out _fidl_ctx);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    /// <summary>
    /// The bool is encoded as one byte, which is why the request buffer is a single byte long.
    /// </summary>
    private static fidlgen.fidl.Status CallSetTemperature  (
        fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId,
        [System.Runtime.InteropServices.In] bool _fidl_useTemperature  ,
        out CalibrationCtx _fidl_ctx
    ) {

        _fidl_ctx = default(CalibrationCtx);
        byte[] send = new byte[1];
        var _encoder = new fidlgen.fidl.Serializer(ref send);

        _encoder.Serialize(_fidl_useTemperature);
        fidlgen.fidl.Status _en_st = _encoder.GetStatus();
        if (_en_st != fidlgen.fidl.Status.Ok) { return _en_st; }
        byte[] response = new byte[5];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        _decoder.Deserialize<CalibrationCtx>(false, out _fidl_ctx);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    /// <summary>
    /// The request has a variable length, so its buffer is computed from the value count instead of
    /// being a constant like in the other helpers.
    /// </summary>
    private static fidlgen.fidl.Status CallSetMeasurement  (
        fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId,
        [System.Runtime.InteropServices.In] byte _fidl_numberOfValues, [System.Runtime.InteropServices.In] MeasurementRawValue[] _fidl_rawValues, [System.Runtime.InteropServices.In] float _fidl_std, [System.Runtime.InteropServices.In] float _fidl_temperature  ,
        out CalibrationCtx _fidl_ctx
    ) {

        _fidl_ctx = default(CalibrationCtx);
        // The layout is 1 count byte + 9 bytes per raw value + 4-byte float std + 4-byte float
        // temperature; for example, 3 values give 1 + 27 + 4 + 4 = 36 bytes. The size comes from
        // the count byte, not from the array's length, and any encoding problem surfaces through
        // GetStatus below.
        byte[] send = new byte[1 + 9 * _fidl_numberOfValues + 4 + 4];
        var _encoder = new fidlgen.fidl.Serializer(ref send);

        // The count is written ahead of the array, so the remote side can learn how many 9-byte
        // entries follow.
        _encoder.Serialize(_fidl_numberOfValues);
        _encoder.Serialize(_fidl_rawValues);
        _encoder.Serialize(_fidl_std);
        _encoder.Serialize(_fidl_temperature);
        fidlgen.fidl.Status _en_st = _encoder.GetStatus();
        if (_en_st != fidlgen.fidl.Status.Ok) { return _en_st; }
        byte[] response = new byte[5];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        _decoder.Deserialize<CalibrationCtx>(false, out _fidl_ctx);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    /// <summary>
    /// Both buffers are null: nothing is sent and no reply body is read, so only the transport
    /// status reaches the caller.
    /// </summary>
    private static fidlgen.fidl.Status CallEnd(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId
                    ) {

        byte[] send = null;
        byte[] response = null;

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }

        return fidlgen.fidl.Status.Ok;
    }

    /// <summary>
    /// Two signed bytes go out and a single bool comes back; signed types are used here for the
    /// indices, unlike the unsigned byte in SetCalIndex.
    /// </summary>
    private static fidlgen.fidl.Status CallDeleteCalibration  (
        fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId,
        [System.Runtime.InteropServices.In] sbyte _fidl_calIndex, [System.Runtime.InteropServices.In] sbyte _fidl_groupIndex  ,
        out bool _fidl_result
    ) {

        _fidl_result = false;
        byte[] send = new byte[2];
        var _encoder = new fidlgen.fidl.Serializer(ref send);

        _encoder.Serialize(_fidl_calIndex);
        _encoder.Serialize(_fidl_groupIndex);
        fidlgen.fidl.Status _en_st = _encoder.GetStatus();
        if (_en_st != fidlgen.fidl.Status.Ok) { return _en_st; }
        byte[] response = new byte[1];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        _decoder.Deserialize(ref _fidl_result);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    /// <summary>
    /// Each value is cast to byte and sent as the method selector, so renumbering or reordering
    /// entries changes which remote operation a call reaches.
    /// </summary>
    private enum MethodId : byte {
        MethodIdGetMetaInfo = 1,
        MethodIdStart = 2,
        MethodIdSetCalIndex = 3,
        MethodIdSetNumOfStds = 4,
        MethodIdSetTemperature = 5,
        MethodIdSetMeasurement = 6,
        MethodIdEnd = 7,
        MethodIdDeleteCalibration = 8,
        /// <summary>
        /// Takes the next implicit value, 9, one past the last real method id.
        /// </summary>
        CountMethodId
    }
}
}
