/*
 * Client proxy for the application lifecycle on a remote object: initialisation, deinitialisation,
 * triggering a measurement and selecting a measurement mode. Each public method forwards to a
 * static helper with the base's middleware, object id and a byte method id. Init is the only call
 * that both sends and receives data. Deinit and TriggerMeasurement carry no payload, and
 * SetMeasurementMode sends one byte and reads no reply body.
 */
namespace fidlgen.Algos {

public class IApplicationProxy : fidlgen.fidl.Proxy, IApplication {
    public IApplicationProxy(fidlgen.fidl.Middleware middleware, ulong objectId)
        : base(middleware, objectId) {}

    /// <summary>
    /// ApplicationData is passed by ref because it travels both ways: the caller's value is sent,
    /// and on success it is replaced by the remote side's version.
    /// </summary>
    public fidlgen.fidl.Status Init  (
        [System.Runtime.InteropServices.In] byte _fidl_ruleSet, [System.Runtime.InteropServices.In] bool _fidl_forceInit, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref ApplicationData _fidl_applData  ,
        out uint _fidl_capabilityMap, out bool _fidl_result
    ) {
        return CallInit(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdInit, _fidl_ruleSet, _fidl_forceInit, ref _fidl_applData, out _fidl_capabilityMap, out _fidl_result);
    }

    public fidlgen.fidl.Status Deinit() {
        return CallDeinit(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdDeinit);
    }

    public fidlgen.fidl.Status TriggerMeasurement() {
        return CallTriggerMeasurement(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdTriggerMeasurement);
    }

    public fidlgen.fidl.Status SetMeasurementMode  (
        [System.Runtime.InteropServices.In] MeasurementMode _fidl_mode
    ) {
        return CallSetMeasurementMode(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdSetMeasurementMode, _fidl_mode);
    }

    private static fidlgen.fidl.Status CallInit(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId,
        [System.Runtime.InteropServices.In] byte _fidl_ruleSet, [System.Runtime.InteropServices.In] bool _fidl_forceInit, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] ref ApplicationData _fidl_applData  ,
        out uint _fidl_capabilityMap, out bool _fidl_result
    ) {

        _fidl_capabilityMap = default(uint);
        _fidl_result = false;
        // The request is rule set (1) + force flag (1) + ApplicationData (30) = 32 bytes, which
        // gives ApplicationData an encoded size of 30 bytes.
        byte[] send = new byte[32];
        var _encoder = new fidlgen.fidl.Serializer(ref send);

        _encoder.Serialize(_fidl_ruleSet);
        _encoder.Serialize(_fidl_forceInit);
        _encoder.Serialize(false, _fidl_applData);
        fidlgen.fidl.Status _en_st = _encoder.GetStatus();
        if (_en_st != fidlgen.fidl.Status.Ok) { return _en_st; }
        // The reply is ApplicationData (30) + capability map uint (4) + result bool (1) = 35
        // bytes, decoded in that order below.
        byte[] response = new byte[35];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        // This overwrites the caller's ApplicationData even if a later field fails to decode,
        // because the status is only checked after all three reads.
        _decoder.Deserialize<ApplicationData>(false, out _fidl_applData);
        _decoder.Deserialize(ref _fidl_capabilityMap);
        _decoder.Deserialize(ref _fidl_result);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    /// <summary>
    /// No payload either way; success means only that the transport call returned Ok.
    /// </summary>
    private static fidlgen.fidl.Status CallDeinit(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId
                    ) {

        byte[] send = null;
        byte[] response = null;

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }

        return fidlgen.fidl.Status.Ok;
    }

    private static fidlgen.fidl.Status CallTriggerMeasurement(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId
                    ) {

        byte[] send = null;
        byte[] response = null;

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }

        return fidlgen.fidl.Status.Ok;
    }

    private static fidlgen.fidl.Status CallSetMeasurementMode  (
        fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId,
        [System.Runtime.InteropServices.In] MeasurementMode _fidl_mode  
    ) {

        // The mode is encoded into one byte, so the encoded form of MeasurementMode is expected to
        // fit in a single byte.
        byte[] send = new byte[1];
        var _encoder = new fidlgen.fidl.Serializer(ref send);

        _encoder.Serialize(_fidl_mode);
        fidlgen.fidl.Status _en_st = _encoder.GetStatus();
        if (_en_st != fidlgen.fidl.Status.Ok) { return _en_st; }
        // A null response means no reply body is expected; the call succeeds or fails on transport
        // status alone.
        byte[] response = null;

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }

        return fidlgen.fidl.Status.Ok;
    }

    private enum MethodId : byte {
        MethodIdInit = 1,
        MethodIdDeinit = 2,
        MethodIdTriggerMeasurement = 3,
        MethodIdSetMeasurementMode = 4,
        CountMethodId
    }
}
}
