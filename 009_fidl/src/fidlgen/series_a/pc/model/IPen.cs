/*
 * Acts as a client-side proxy for a remote pen. Each getter forwards its stored middleware and
 * object id, with a one-byte method id from MethodId, to a static helper. Each helper first sets
 * its out value to a fallback. It then sends an empty request through RemoteProcedureCall into a
 * four-byte reply buffer and decodes a single value with a Deserializer. A failure status from the
 * call or from decoding is returned as is, which leaves the fallback in the out value.
 */
namespace fidlgen.series_a.pc.model {
public class IPenProxy : fidlgen.fidl.Proxy, IPen, fidlgen.fidl.IObject {
  public IPenProxy(fidlgen.fidl.Middleware middleware, ulong objectId)
    : base(middleware, objectId) { }

  public fidlgen.fidl.Status GetMeasurementUnitType(out MeasurementUnitType_t _fidl_measurementUnitType) {
    return CallGetMeasurementUnitType(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetMeasurementUnitType, out _fidl_measurementUnitType);
  }

  public fidlgen.fidl.Status GetCapabilityMap(out uint _fidl_capabilityMap) {
    return CallGetCapabilityMap(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetCapabilityMap, out _fidl_capabilityMap);
  }

  public fidlgen.fidl.Status GetAirMode(out AirMode_t _fidl_airMode) {
    return CallGetAirMode(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetAirMode, out _fidl_airMode);
  }

  /// <summary>
  /// Each id is cast to a byte in the call, and CountMethodId is one past the last id (3 + 1 = 4).
  /// </summary>
  private enum MethodId : byte {
    MethodIdGetMeasurementUnitType = 1,
    MethodIdGetCapabilityMap = 2,
    MethodIdGetAirMode = 3,
    CountMethodId = 4,
  }

  private static fidlgen.fidl.Status CallGetMeasurementUnitType(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId, out MeasurementUnitType_t _fidl_measurementUnitType) {
    // Thickness is the value the caller sees if the call or the decoding fails.
    _fidl_measurementUnitType = MeasurementUnitType_t.Thickness;

    byte[] _data = null;
    byte[] _reply = new byte[4];
    fidlgen.fidl.Status _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _data, ref _reply);
    if (_status != fidlgen.fidl.Status.Ok) return _status;

    fidlgen.fidl.Deserializer _deserializer = new fidlgen.fidl.Deserializer(_reply);
    _deserializer.Deserialize<MeasurementUnitType_t>(ref _fidl_measurementUnitType);
    _status = _deserializer.GetStatus();
    if (_status != fidlgen.fidl.Status.Ok) return _status;
    return fidlgen.fidl.Status.Ok;
  }

  private static fidlgen.fidl.Status CallGetCapabilityMap(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId, out uint _fidl_capabilityMap) {
    // The caller gets zero in the capability map if the call or the decoding fails.
    _fidl_capabilityMap = default(uint);

    byte[] _data = null;
    // A uint is four bytes, so the capability map fills the whole reply buffer.
    byte[] _reply = new byte[4];
    fidlgen.fidl.Status _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _data, ref _reply);
    if (_status != fidlgen.fidl.Status.Ok) return _status;

    fidlgen.fidl.Deserializer _deserializer = new fidlgen.fidl.Deserializer(_reply);
    _deserializer.Deserialize<uint>(ref _fidl_capabilityMap);
    _status = _deserializer.GetStatus();
    if (_status != fidlgen.fidl.Status.Ok) return _status;
    return fidlgen.fidl.Status.Ok;
  }

  private static fidlgen.fidl.Status CallGetAirMode(fidlgen.fidl.Middleware middleware, ulong objectId, MethodId methodId, out AirMode_t _fidl_airMode) {
    // The caller gets Invalid if the call or the decoding fails.
    _fidl_airMode = AirMode_t.Invalid;

    byte[] _data = null;
    byte[] _reply = new byte[4];
    fidlgen.fidl.Status _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _data, ref _reply);
    if (_status != fidlgen.fidl.Status.Ok) return _status;

    fidlgen.fidl.Deserializer _deserializer = new fidlgen.fidl.Deserializer(_reply);
    _deserializer.Deserialize<AirMode_t>(ref _fidl_airMode);
    // Decode problems, such as a reply that is too short, show up only through this status and not
    // at the Deserialize call.
    _status = _deserializer.GetStatus();
    if (_status != fidlgen.fidl.Status.Ok) return _status;
    return fidlgen.fidl.Status.Ok;
  }
}
} // namespace fidlgen.series_a.pc.model
