/*
 * Client proxy for a single query: it forwards a parameterless call to the remote object
 * identified by the Proxy base and decodes a ProbeInformation reply. The status follows the same
 * order as the other proxies: transport first, then decoding.
 */
namespace fidlgen.Algos {

public class IAlgosInfoProxy : fidlgen.fidl.Proxy, IAlgosInfo {
    public IAlgosInfoProxy(fidlgen.fidl.Middleware middleware, ulong objectId)
        : base(middleware, objectId) {}

    public fidlgen.fidl.Status GetProbeInformation  (
        out ProbeInformation _fidl_probeInfo
    ) {
        return CallGetProbeInformation(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetProbeInformation, out _fidl_probeInfo);
    }

    private static fidlgen.fidl.Status CallGetProbeInformation(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId
                                             , out ProbeInformation _fidl_probeInfo) {

        _fidl_probeInfo = default(ProbeInformation);
        byte[] send = null;
        // The request is empty, and the reply buffer is pre-sized to 23 bytes, the expected
        // encoded size of ProbeInformation.
        byte[] response = new byte[23];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        _decoder.Deserialize<ProbeInformation>(false, out _fidl_probeInfo);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    private enum MethodId : byte {
        MethodIdGetProbeInformation = 1,
        CountMethodId
    }
}
}
