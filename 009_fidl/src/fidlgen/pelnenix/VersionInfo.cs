// Generated-style proxy (app side) and stub (pen side) of pelnenix.IVersionInfo.
namespace fidlgen.pelnenix {

/// <summary>
/// This is the client side. Each call sends a method id and a payload for the object id through the
/// middleware, then decodes the reply.
/// </summary>
public class IVersionInfoProxy : fidlgen.fidl.Proxy, IVersionInfo {
    public IVersionInfoProxy(fidlgen.fidl.Middleware middleware, ulong objectId)
        : base(middleware, objectId) {}

    public fidlgen.fidl.Status GetVersion  (
        out Version _fidl_version
    ) {
        return CallGetVersion(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetVersion, out _fidl_version);
    }

    private static fidlgen.fidl.Status CallGetVersion(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId
                                             , out Version _fidl_version) {

        // The out value is set first, so every early return leaves it at its default.
        _fidl_version = default(Version);
        // GetVersion has no arguments, so no request payload is built.
        byte[] send = null;
        // The buffer is passed by ref, so RemoteProcedureCall may hand back a different array.
        byte[] response = new byte[4];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        // A failed call returns its status as it is, and nothing is decoded.
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        _decoder.Deserialize<Version>(false, out _fidl_version);
        // The decoder's status is read after decoding. Any failure is returned in place of Ok.
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    private enum MethodId : byte {
        /// <summary>
        /// The value 1 matches MethodIdGetVersion in the stub's enum, where Release takes 0. Both
        /// sides must keep the same ids.
        /// </summary>
        MethodIdGetVersion = 1,
        CountMethodId
    }
}

public class IVersionInfoStub : fidlgen.fidl.Stub {
    public IVersionInfoStub(fidlgen.fidl.Middleware middleware, IVersionInfo _interface) : base(_interface, middleware) {
    }

    /// <summary>
    /// Incoming calls are dispatched by method id. Any id the switch does not name, such as 2
    /// (CountMethodId), gives InvalidMethod.
    /// </summary>
    public override fidlgen.fidl.Status Deserialize(ulong context, byte methodId, byte[] data) {
        switch ((MethodId)methodId) {
            case MethodId.MethodIdCallRelease:
                return CallStubRelease(context, data);
            case MethodId.MethodIdGetVersion:
                return CallGetVersion(m_middleware, (IVersionInfo)m_object, context, data);
            default:
                return fidlgen.fidl.Status.InvalidMethod;
        }
    }

    /// <summary>
    /// Runs the local implementation, serializes the Version it returns and sends it with Ok for
    /// the caller's context. If the implementation or the serializer fails, that status is returned
    /// and no response is sent.
    /// </summary>
    public static fidlgen.fidl.Status CallGetVersion(fidlgen.fidl.Middleware middleware, IVersionInfo _interface, ulong context, byte[] data) {
        fidlgen.fidl.Status status = _interface.GetVersion(out Version version);
        if (status != fidlgen.fidl.Status.Ok) {
            return status;
        }
        var _encoded = new byte[4];
        // The buffer is passed by ref, so the serializer may replace it. For that reason _encoded
        // is read only after serializing.
        var _Serializer = new fidlgen.fidl.Serializer(ref _encoded);
        _Serializer.Serialize(false, version);
        status = _Serializer.GetStatus();
        if (status != fidlgen.fidl.Status.Ok) {
            return status;
        }
        return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _encoded);
    }

    private enum MethodId : byte {
        MethodIdCallRelease,
        MethodIdGetVersion,
        CountMethodId
    }
}

}  // fidlgen.pelnenix
