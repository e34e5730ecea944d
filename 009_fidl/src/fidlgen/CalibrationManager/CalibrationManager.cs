// Generated-style proxy (app side) and stub (pen side: the calls the pen answers) of CalibrationManager.ICalibrationManager.
namespace fidlgen.CalibrationManager {

/// <summary>
/// Client side of ICalibrationManager: each public method passes its arguments and the object id it
/// was built with to a static helper, which encodes them into a fixed-size request, makes one
/// RemoteProcedureCall, and decodes the reply in the order the pen writes it. A non-Ok status from
/// transport, encoding or decoding is returned as is. The CalibrationManagerResult out value
/// defaults to Ok, so the returned Status must be checked before that value is trusted.
/// </summary>
public class ICalibrationManagerProxy : fidlgen.fidl.Proxy, ICalibrationManager {
    /// <summary>
    /// ProxyHelper finds and invokes exactly this (Middleware, ulong) constructor through
    /// reflection; if its parameters change, the class drops out of ProxyConstructors and
    /// CreateProxy returns null for this interface.
    /// </summary>
    public ICalibrationManagerProxy(fidlgen.fidl.Middleware middleware, ulong objectId)
        : base(middleware, objectId) {}

    // Names travel in a fixed field, as in CalibrationListItem.
    private const int NameSize = 32;
    /// <summary>
    /// Marshaled size of one list item; GetCalibrationList sizes its reply as the count times this
    /// value.
    /// </summary>
    private static readonly int ListItemSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(CalibrationListItem));
    /// <summary>
    /// Marshaled size of the meta info struct, used both for the SaveCalibration request and for
    /// the GetCalibrationMetaInfo reply.
    /// </summary>
    private static readonly int MetaInfoSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(CalibrationMetaInfo));

    public fidlgen.fidl.Status GetCalibrationCount(out byte _fidl_numberOfCalibrations) {
        return CallGetCalibrationCount(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetCalibrationCount, out _fidl_numberOfCalibrations);
    }

    public fidlgen.fidl.Status GetCalibrationList  (
        [System.Runtime.InteropServices.In] byte _fidl_startIndex, [System.Runtime.InteropServices.In] byte _fidl_numberOfCalibrations  ,
        out CalibrationListItem[] _fidl_listItems
    ) {
        return CallGetCalibrationList(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetCalibrationList, _fidl_startIndex, _fidl_numberOfCalibrations, out _fidl_listItems);
    }

    public fidlgen.fidl.Status GetCalibrationMetaInfo  (
        [System.Runtime.InteropServices.In] uint _fidl_calibrationId  ,
        out CalibrationMetaInfo _fidl_metaInfo, out CalibrationManagerResult _fidl_result
    ) {
        return CallGetCalibrationMetaInfo(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetCalibrationMetaInfo, _fidl_calibrationId, out _fidl_metaInfo, out _fidl_result);
    }

    public fidlgen.fidl.Status DeleteCalibration  (
        [System.Runtime.InteropServices.In] uint _fidl_calibrationId  ,
        out CalibrationManagerResult _fidl_result
    ) {
        return CallWithId(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdDeleteCalibration, _fidl_calibrationId, out _fidl_result);
    }

    /// <summary>
    /// DeleteAll has no arguments and no reply data, so both buffers are null; only the call status
    /// comes back and no CalibrationManagerResult is read.
    /// </summary>
    public fidlgen.fidl.Status DeleteAll() {
        byte[] nobytes = null;
        return GetProxyBase.m_middleware.RemoteProcedureCall(GetProxyBase.m_objectId, (byte)MethodId.MethodIdDeleteAll, null, ref nobytes);
    }

    public fidlgen.fidl.Status AddCalibration  (
        [System.Runtime.InteropServices.In] byte[] _fidl_name  ,
        out uint _fidl_calibrationId, out CalibrationManagerResult _fidl_result
    ) {
        return CallAddCalibration(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdAddCalibration, _fidl_name, out _fidl_calibrationId, out _fidl_result);
    }

    public fidlgen.fidl.Status SaveCalibration  (
        [System.Runtime.InteropServices.In] uint _fidl_calibrationId, [System.Runtime.InteropServices.In] CalibrationMetaInfo _fidl_metaInfo  ,
        out CalibrationManagerResult _fidl_result
    ) {
        return CallSaveCalibration(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdSaveCalibration, _fidl_calibrationId, _fidl_metaInfo, out _fidl_result);
    }

    public fidlgen.fidl.Status LoadCalibration  (
        [System.Runtime.InteropServices.In] uint _fidl_calibrationId  ,
        out CalibrationManagerResult _fidl_result
    ) {
        return CallWithId(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdLoadCalibration, _fidl_calibrationId, out _fidl_result);
    }

    public fidlgen.fidl.Status EditName  (
        [System.Runtime.InteropServices.In] uint _fidl_calibrationId, [System.Runtime.InteropServices.In] byte[] _fidl_name  ,
        out CalibrationManagerResult _fidl_result
    ) {
        return CallEditName(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdEditName, _fidl_calibrationId, _fidl_name, out _fidl_result);
    }

    /// <summary>
    /// Sends no arguments and reads a one-byte reply holding the count; the out value is set to 0
    /// first so that it has a value on every early return, as C# requires of out parameters.
    /// </summary>
    private static fidlgen.fidl.Status CallGetCalibrationCount(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId
                                             , out byte _fidl_numberOfCalibrations) {

        _fidl_numberOfCalibrations = default(byte);
        byte[] send = null;
        byte[] response = new byte[1];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        _decoder.Deserialize(ref _fidl_numberOfCalibrations);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    private static fidlgen.fidl.Status CallGetCalibrationList  (
        fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId,
        [System.Runtime.InteropServices.In] byte _fidl_startIndex, [System.Runtime.InteropServices.In] byte _fidl_numberOfCalibrations  ,
        out CalibrationListItem[] _fidl_listItems
    ) {

        // The array is allocated with the requested length before the call, so even after a failed
        // call the caller gets that many default items rather than null.
        _fidl_listItems = new CalibrationListItem[_fidl_numberOfCalibrations];
        // Two bytes: the start index, then the count, in the order the stub reads them.
        byte[] send = new byte[2];
        var _encoder = new fidlgen.fidl.Serializer(ref send);

        _encoder.Serialize(_fidl_startIndex);
        _encoder.Serialize(_fidl_numberOfCalibrations);
        fidlgen.fidl.Status _en_st = _encoder.GetStatus();
        if (_en_st != fidlgen.fidl.Status.Ok) { return _en_st; }
        // The reply buffer is sized for the requested number of items: asking for 3 gives 3 ×
        // ListItemSize bytes, and a count of 0 gives an empty buffer and an empty array.
        byte[] response = new byte[_fidl_numberOfCalibrations * ListItemSize];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        _decoder.Deserialize(ref _fidl_listItems);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    private static fidlgen.fidl.Status CallGetCalibrationMetaInfo  (
        fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId,
        [System.Runtime.InteropServices.In] uint _fidl_calibrationId  ,
        out CalibrationMetaInfo _fidl_metaInfo, out CalibrationManagerResult _fidl_result
    ) {

        _fidl_metaInfo = default(CalibrationMetaInfo);
        _fidl_result = CalibrationManagerResult.Ok;
        byte[] send = new byte[4];
        var _encoder = new fidlgen.fidl.Serializer(ref send);

        _encoder.Serialize(_fidl_calibrationId);
        fidlgen.fidl.Status _en_st = _encoder.GetStatus();
        if (_en_st != fidlgen.fidl.Status.Ok) { return _en_st; }
        // Reply layout is the meta info struct followed by one result byte, decoded in that order
        // below.
        byte[] response = new byte[MetaInfoSize + 1];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        _decoder.Deserialize<CalibrationMetaInfo>(false, out _fidl_metaInfo);
        _decoder.Deserialize<CalibrationManagerResult>(ref _fidl_result);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    // DeleteCalibration and LoadCalibration: a calibration id in, a result out.
    private static fidlgen.fidl.Status CallWithId  (
        fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId,
        [System.Runtime.InteropServices.In] uint _fidl_calibrationId  ,
        out CalibrationManagerResult _fidl_result
    ) {

        _fidl_result = CalibrationManagerResult.Ok;
        // Four bytes, just the uint calibration id.
        byte[] send = new byte[4];
        var _encoder = new fidlgen.fidl.Serializer(ref send);

        _encoder.Serialize(_fidl_calibrationId);
        fidlgen.fidl.Status _en_st = _encoder.GetStatus();
        if (_en_st != fidlgen.fidl.Status.Ok) { return _en_st; }
        // The request is complete here; CallResult sends it and reads back the one-byte result.
        return CallResult(middleware, objectId, methodId, send, out _fidl_result);
    }

    private static fidlgen.fidl.Status CallAddCalibration  (
        fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId,
        [System.Runtime.InteropServices.In] byte[] _fidl_name  ,
        out uint _fidl_calibrationId, out CalibrationManagerResult _fidl_result
    ) {

        _fidl_calibrationId = default(uint);
        _fidl_result = CalibrationManagerResult.Ok;
        // The name goes into a buffer of the fixed NameSize, and the encoder's status is checked
        // before anything is sent.
        byte[] send = new byte[NameSize];
        var _encoder = new fidlgen.fidl.Serializer(ref send);

        _encoder.Serialize(_fidl_name);
        fidlgen.fidl.Status _en_st = _encoder.GetStatus();
        if (_en_st != fidlgen.fidl.Status.Ok) { return _en_st; }
        // Five bytes: the four-byte new calibration id, then one result byte, decoded in that
        // order.
        byte[] response = new byte[5];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        _decoder.Deserialize(ref _fidl_calibrationId);
        _decoder.Deserialize<CalibrationManagerResult>(ref _fidl_result);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    private static fidlgen.fidl.Status CallSaveCalibration  (
        fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId,
        [System.Runtime.InteropServices.In] uint _fidl_calibrationId, [System.Runtime.InteropServices.In] CalibrationMetaInfo _fidl_metaInfo  ,
        out CalibrationManagerResult _fidl_result
    ) {

        _fidl_result = CalibrationManagerResult.Ok;
        // The id comes first, then the meta info struct, so the request is 4 + MetaInfoSize bytes.
        byte[] send = new byte[4 + MetaInfoSize];
        var _encoder = new fidlgen.fidl.Serializer(ref send);

        _encoder.Serialize(_fidl_calibrationId);
        _encoder.Serialize(false, _fidl_metaInfo);
        fidlgen.fidl.Status _en_st = _encoder.GetStatus();
        if (_en_st != fidlgen.fidl.Status.Ok) { return _en_st; }
        return CallResult(middleware, objectId, methodId, send, out _fidl_result);
    }

    private static fidlgen.fidl.Status CallEditName  (
        fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId,
        [System.Runtime.InteropServices.In] uint _fidl_calibrationId, [System.Runtime.InteropServices.In] byte[] _fidl_name  ,
        out CalibrationManagerResult _fidl_result
    ) {

        _fidl_result = CalibrationManagerResult.Ok;
        // The id comes first, then the name in its fixed field: 4 + 32 = 36 bytes.
        byte[] send = new byte[4 + NameSize];
        var _encoder = new fidlgen.fidl.Serializer(ref send);

        _encoder.Serialize(_fidl_calibrationId);
        _encoder.Serialize(_fidl_name);
        fidlgen.fidl.Status _en_st = _encoder.GetStatus();
        if (_en_st != fidlgen.fidl.Status.Ok) { return _en_st; }
        return CallResult(middleware, objectId, methodId, send, out _fidl_result);
    }

    /// <summary>
    /// Shared tail of every call whose only reply is a CalibrationManagerResult; CallWithId,
    /// CallSaveCalibration and CallEditName encode their own requests and hand them here, and a
    /// one-byte reply is decoded.
    /// </summary>
    private static fidlgen.fidl.Status CallResult(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId, byte[] send
                                             , out CalibrationManagerResult _fidl_result) {

        _fidl_result = CalibrationManagerResult.Ok;
        byte[] response = new byte[1];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        _decoder.Deserialize<CalibrationManagerResult>(ref _fidl_result);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    /// <summary>
    /// Wire ids of the methods. Numbering starts at 1 because the stub side uses 0 for Release, so
    /// GetCalibrationCount is 1 and GetCalibrationList is 2 in both enums; reordering members
    /// changes the ids on the wire.
    /// </summary>
    private enum MethodId : byte {
        MethodIdGetCalibrationCount = 1,
        MethodIdGetCalibrationList,
        MethodIdGetCalibrationMetaInfo,
        MethodIdDeleteCalibration,
        MethodIdDeleteAll,
        MethodIdAddCalibration,
        MethodIdSaveCalibration,
        MethodIdLoadCalibration,
        MethodIdEditName,
        CountMethodId
    }
}

/// <summary>
/// Server side: picks the handler by method id, calls the wrapped ICalibrationManager, and sends
/// the encoded results back with RemoteProcedureCallResponse. Only Release, GetCalibrationCount and
/// GetCalibrationList are dispatched here; every other id yields InvalidMethod.
/// </summary>
public class ICalibrationManagerStub : fidlgen.fidl.Stub {
    public ICalibrationManagerStub(fidlgen.fidl.Middleware middleware, ICalibrationManager _interface) : base(_interface, middleware) {
    }

    /// <summary>
    /// A non-Ok status returned from here sends no reply by itself; MiddlewareWorkerThread answers
    /// the caller with that status instead.
    /// </summary>
    public override fidlgen.fidl.Status Deserialize(ulong context, byte methodId, byte[] data) {
        switch ((MethodId)methodId) {
            case MethodId.MethodIdCallRelease:
                return CallStubRelease(context, data);
            case MethodId.MethodIdGetCalibrationCount:
                return CallGetCalibrationCount(m_middleware, (ICalibrationManager)m_object, context, data);
            case MethodId.MethodIdGetCalibrationList:
                return CallGetCalibrationList(m_middleware, (ICalibrationManager)m_object, context, data);
            default:
                return fidlgen.fidl.Status.InvalidMethod;
        }
    }

    public static fidlgen.fidl.Status CallGetCalibrationCount(fidlgen.fidl.Middleware middleware, ICalibrationManager _interface, ulong context, byte[] data) {
        // The count takes no arguments, so data is not read.
        fidlgen.fidl.Status status = _interface.GetCalibrationCount(out byte numberOfCalibrations);
        if (status != fidlgen.fidl.Status.Ok) {
            return status;
        }
        // One byte, matching the proxy's one-byte reply buffer.
        var _encoded = new byte[1];
        var _Serializer = new fidlgen.fidl.Serializer(ref _encoded);
        _Serializer.Serialize(numberOfCalibrations);
        status = _Serializer.GetStatus();
        if (status != fidlgen.fidl.Status.Ok) {
            return status;
        }
        return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _encoded);
    }

    public static fidlgen.fidl.Status CallGetCalibrationList(fidlgen.fidl.Middleware middleware, ICalibrationManager _interface, ulong context, byte[] data) {
        byte startIndex = 0;
        byte numberOfCalibrations = 0;
        // The arguments are read in the order the proxy wrote them: start index, then count; a
        // decode failure returns before the interface is called.
        var _Deserializer = new fidlgen.fidl.Deserializer(data);
        _Deserializer.Deserialize(ref startIndex);
        _Deserializer.Deserialize(ref numberOfCalibrations);
        fidlgen.fidl.Status status = _Deserializer.GetStatus();
        if (status != fidlgen.fidl.Status.Ok) {
            return status;
        }
        status = _interface.GetCalibrationList(startIndex, numberOfCalibrations, out CalibrationListItem[] listItems);
        if (status != fidlgen.fidl.Status.Ok) {
            return status;
        }
        // The reply is sized from the requested count, as on the proxy side, so both ends agree on
        // its length; for example, a count of 3 gives 3 × the item size.
        var _encoded = new byte[numberOfCalibrations * System.Runtime.InteropServices.Marshal.SizeOf(typeof(CalibrationListItem))];
        var _Serializer = new fidlgen.fidl.Serializer(ref _encoded);
        _Serializer.Serialize(listItems);
        status = _Serializer.GetStatus();
        if (status != fidlgen.fidl.Status.Ok) {
            return status;
        }
        return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _encoded);
    }

    /// <summary>
    /// Stub-side ids: Release is 0, then the methods with the same values as the proxy's MethodId.
    /// </summary>
    private enum MethodId : byte {
        MethodIdCallRelease,
        MethodIdGetCalibrationCount,
        MethodIdGetCalibrationList,
        CountMethodId
    }
}

}  // fidlgen.CalibrationManager
