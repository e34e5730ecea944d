/*
 * Client proxy for a remote file-like store: size, block size and CRC queries, deletion, and
 * offset-based reads and writes. Public methods pass the base's middleware and object id with a
 * byte method id to static helpers. Each helper encodes arguments, calls RemoteProcedureCall and
 * decodes the reply. Write and Read size their buffers from the caller's dataSize, so each
 * transfer moves at most 65535 bytes, the range of a ushort. File-level outcomes come back as an
 * AlgFileResult, separate from the transport or codec Status the method returns.
 */
namespace fidlgen.Algos {

public class AlgFileInterfaceProxy : fidlgen.fidl.Proxy, AlgFileInterface {
    public AlgFileInterfaceProxy(fidlgen.fidl.Middleware middleware, ulong objectId)
        : base(middleware, objectId) {}

    public fidlgen.fidl.Status GetSize  (
        out ushort _fidl_size
    ) {
        return CallGetSize(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetSize, out _fidl_size);
    }

    public fidlgen.fidl.Status GetBlockSize  (
        out ushort _fidl_blockSize
    ) {
        return CallGetBlockSize(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetBlockSize, out _fidl_blockSize);
    }

    public fidlgen.fidl.Status GetCrc  (
        out uint _fidl_crc
    ) {
        return CallGetCrc(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetCrc, out _fidl_crc);
    }

    public fidlgen.fidl.Status DeleteFile() {
        return CallDeleteFile(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdDeleteFile);
    }

    public fidlgen.fidl.Status Write  (
        [System.Runtime.InteropServices.In] ushort _fidl_offset, [System.Runtime.InteropServices.In] ushort _fidl_dataSize, [System.Runtime.InteropServices.In] byte[] _fidl_data  ,
        out AlgFileResult _fidl_result
    ) {
        return CallWrite(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdWrite, _fidl_offset, _fidl_dataSize, _fidl_data, out _fidl_result);
    }

    public fidlgen.fidl.Status Read  (
        [System.Runtime.InteropServices.In] ushort _fidl_offset, [System.Runtime.InteropServices.In] ushort _fidl_dataSize ,
        out byte[] _fidl_data, out AlgFileResult _fidl_result
    ) {
        return CallRead(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdRead, _fidl_offset, _fidl_dataSize, out _fidl_data, out _fidl_result);
    }

    /// <summary>
    /// No request body; the reply is the 2-byte ushort size.
    /// </summary>
    private static fidlgen.fidl.Status CallGetSize(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId
                                             , out ushort _fidl_size) {

        _fidl_size = default(ushort);
        byte[] send = null;
        byte[] response = new byte[2];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        _decoder.Deserialize(ref _fidl_size);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    private static fidlgen.fidl.Status CallGetBlockSize(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId
                                             , out ushort _fidl_blockSize) {

        _fidl_blockSize = default(ushort);
        byte[] send = null;
        byte[] response = new byte[2];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        _decoder.Deserialize(ref _fidl_blockSize);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    /// <summary>
    /// Reply is a single 4-byte uint checksum; no request body.
    /// </summary>
    private static fidlgen.fidl.Status CallGetCrc(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId
                                             , out uint _fidl_crc) {

        _fidl_crc = default(uint);
        byte[] send = null;
        byte[] response = new byte[4];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        _decoder.Deserialize(ref _fidl_crc);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    /// <summary>
    /// Neither a request nor a reply body is used, so the caller learns only the transport status.
    /// </summary>
    private static fidlgen.fidl.Status CallDeleteFile(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId
                    ) {

        byte[] send = null;
        byte[] response = null;

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }

        return fidlgen.fidl.Status.Ok;
    }

    private static fidlgen.fidl.Status CallWrite  (
        fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId,
        [System.Runtime.InteropServices.In] ushort _fidl_offset, [System.Runtime.InteropServices.In] ushort _fidl_dataSize, [System.Runtime.InteropServices.In] byte[] _fidl_data  ,
        out AlgFileResult _fidl_result
    ) {

        // Starts as Success, so on an early failure the caller sees Success alongside a non-Ok
        // Status; check the returned Status first.
        _fidl_result = AlgFileResult.Success;
        // Layout is offset (2) + dataSize (2) + data bytes; for example, dataSize 16 gives a
        // 20-byte request. The buffer follows dataSize, not the length of the data array.
        byte[] send = new byte[4 + _fidl_dataSize];
        var _encoder = new fidlgen.fidl.Serializer(ref send);

        _encoder.Serialize(_fidl_offset);
        _encoder.Serialize(_fidl_dataSize);
        _encoder.Serialize(_fidl_data);
        fidlgen.fidl.Status _en_st = _encoder.GetStatus();
        if (_en_st != fidlgen.fidl.Status.Ok) { return _en_st; }
        // The one-byte reply carries only the AlgFileResult.
        byte[] response = new byte[1];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        _decoder.Deserialize<AlgFileResult>(ref _fidl_result);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    private static fidlgen.fidl.Status CallRead  (
        fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId,
        [System.Runtime.InteropServices.In] ushort _fidl_offset, [System.Runtime.InteropServices.In] ushort _fidl_dataSize  ,
        out byte[] _fidl_data, out AlgFileResult _fidl_result
    ) {

        // The output array is allocated at the requested size before any call, so even on failure
        // the caller gets a zeroed array of dataSize bytes, not null.
        _fidl_data = new byte[_fidl_dataSize];
        _fidl_result = AlgFileResult.Success;
        byte[] send = new byte[4];
        var _encoder = new fidlgen.fidl.Serializer(ref send);

        _encoder.Serialize(_fidl_offset);
        _encoder.Serialize(_fidl_dataSize);
        fidlgen.fidl.Status _en_st = _encoder.GetStatus();
        if (_en_st != fidlgen.fidl.Status.Ok) { return _en_st; }
        // The reply is dataSize data bytes followed by one AlgFileResult byte; for example, a
        // 64-byte read expects a 65-byte reply.
        byte[] response = new byte[_fidl_dataSize + 1];

        fidlgen.fidl.Status st = middleware.RemoteProcedureCall(
            objectId, (byte)methodId, send, ref response);
        if (st != fidlgen.fidl.Status.Ok) { return st; }
        var _decoder = new fidlgen.fidl.Deserializer(response);
        fidlgen.fidl.Status _re_st;
        // The decoder's status is checked right after construction, before any field is read, so a
        // problem creating the decoder is reported before decoding starts.
        _re_st = _decoder.GetStatus();
        if (_re_st != fidlgen.fidl.Status.Ok) { return _re_st; }
        _decoder.Deserialize(ref _fidl_data);
        // The result is read after the data, matching its position as the final byte of the reply.
        _decoder.Deserialize<AlgFileResult>(ref _fidl_result);
        fidlgen.fidl.Status _de_st = _decoder.GetStatus();
        if (_de_st != fidlgen.fidl.Status.Ok) { return _de_st; }

        return fidlgen.fidl.Status.Ok;
    }

    /// <summary>
    /// Values 1 to 6 are the wire selectors for this interface; changing them redirects calls to
    /// other remote operations.
    /// </summary>
    private enum MethodId : byte {
        MethodIdGetSize = 1,
        MethodIdGetBlockSize = 2,
        MethodIdGetCrc = 3,
        MethodIdDeleteFile = 4,
        MethodIdWrite = 5,
        MethodIdRead = 6,
        /// <summary>
        /// Implicitly 7, one past the last real method id.
        /// </summary>
        CountMethodId
    }
}
}
