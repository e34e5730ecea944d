namespace fidlgen.series_a.pc.model {
public class IEnumPensProxy : fidlgen.fidl.Proxy, IEnumPens, fidlgen.fidl.IObject {
  public IEnumPensProxy(fidlgen.fidl.Middleware middleware, ulong objectId)
    : base(middleware, objectId) { }

  public fidlgen.fidl.Status Next(out IPen _fidl_pen) {
    return CallNext(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdNext, out _fidl_pen);
  }

  public fidlgen.fidl.Status Reset() {
    return CallReset(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdReset);
  }

  private enum MethodId : byte {
    MethodIdNext = 1,
    MethodIdReset = 2,
    CountMethodId = 3,
  }

  private static fidlgen.fidl.Status CallNext(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId, out IPen _fidl_pen) {
    // Assigned first so the out parameter holds null on every early failure return, as C# requires
    // before the method returns.
    _fidl_pen = default(IPen);

    byte[] _data = null;
    // Sized for the eight-byte reply that is decoded into the pen reference; it is passed by ref,
    // so the middleware can substitute another array.
    byte[] _reply = new byte[8];
    fidlgen.fidl.Status _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _data, ref _reply);
    if (_status != fidlgen.fidl.Status.Ok) return _status;

    fidlgen.fidl.Deserializer _deserializer = new fidlgen.fidl.Deserializer(_reply);
    // Decode errors are not returned by this call; they are read from the deserializer on the next
    // line.
    fidlgen.fidl.Deserializer.Deserialize<IPen>(_deserializer, middleware, ref _fidl_pen);
    _status = _deserializer.GetStatus();
    if (_status != fidlgen.fidl.Status.Ok) return _status;
    return fidlgen.fidl.Status.Ok;
  }

  private static fidlgen.fidl.Status CallReset(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId) {

    byte[] _data = null;
    // Reset carries no arguments and no results, so both buffers stay null and only the call
    // status is returned.
    byte[] _reply = null;
    fidlgen.fidl.Status _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _data, ref _reply);
    if (_status != fidlgen.fidl.Status.Ok) return _status;

    return fidlgen.fidl.Status.Ok;
  }
}
} // namespace fidlgen.series_a.pc.model
