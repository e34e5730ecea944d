/*
 * Client-side proxy for a remote model object. Each public method forwards a call with no
 * arguments through the middleware, addressed by the object id and a one-byte method id, and
 * decodes the reply into its typed out parameter. The public methods read the middleware and
 * object id from the proxy base and hand them, with their enum value, to a static helper. All
 * helpers share one shape: reset the out value, send no payload, receive into a fixed-size buffer,
 * deserialize, and return the first status that is not Ok. The class has no fields of its own, so
 * the proxy adds no state between calls.
 */
using System;
using fidlgen.fidl;
namespace fidlgen.series_a.pc.model {
public class IModelProxy : fidl.Proxy , IModel, fidl.IObject {
/// <summary>
/// Byte selectors sent as the method argument of RemoteProcedureCall; ids run from 0x01 to 0x09,
/// and CountMethodId (0x0a) is one past the highest.
/// </summary>
private enum MethodId : byte {
	MethodIdGetSettings = 0x01,
	MethodIdGetCurrentPen = 0x02,
	MethodIdGetCurrentBatch = 0x03,
	MethodIdGetBatchCount = 0x04,
	MethodIdEnumBatches = 0x05,
	MethodIdGetPenCount = 0x06,
	MethodIdEnumPens = 0x07,
	MethodIdGetProcessStatistics = 0x08,
	MethodIdGetLatestCalibration = 0x09,
	CountMethodId = 0xa,
}
/// <summary>
/// The base keeps the middleware and object id that every forwarding method later reads back
/// through GetProxyBase.
/// </summary>
public IModelProxy(fidl.Middleware middleware, ulong objectId)
	: base(middleware, objectId){
}
/// <summary>
/// Like every public method below, this returns the helper's status unchanged, and on any non-Ok
/// status the out value is left at its default.
/// </summary>
public fidl.Status GetSettings(out ISettings _fidl_settings){
  return CallGetSettings(  GetProxyBase.m_middleware, GetProxyBase.m_objectId, IModelProxy.MethodId.MethodIdGetSettings,   out _fidl_settings);
}
public fidl.Status GetCurrentPen(out IPen _fidl_currentPen){
  return CallGetCurrentPen(  GetProxyBase.m_middleware, GetProxyBase.m_objectId, IModelProxy.MethodId.MethodIdGetCurrentPen,   out _fidl_currentPen);
}
public fidl.Status GetCurrentBatch(out IBatch _fidl_currentBatch){
  return CallGetCurrentBatch(  GetProxyBase.m_middleware, GetProxyBase.m_objectId, IModelProxy.MethodId.MethodIdGetCurrentBatch,   out _fidl_currentBatch);
}
public fidl.Status GetBatchCount(out UInt32 _fidl_batchCount){
  return CallGetBatchCount(  GetProxyBase.m_middleware, GetProxyBase.m_objectId, IModelProxy.MethodId.MethodIdGetBatchCount,   out _fidl_batchCount);
}
public fidl.Status EnumBatches(out IEnumBatches _fidl_enumBatches){
  return CallEnumBatches(  GetProxyBase.m_middleware, GetProxyBase.m_objectId, IModelProxy.MethodId.MethodIdEnumBatches,   out _fidl_enumBatches);
}
public fidl.Status GetPenCount(out UInt32 _fidl_penCount){
  return CallGetPenCount(  GetProxyBase.m_middleware, GetProxyBase.m_objectId, IModelProxy.MethodId.MethodIdGetPenCount,   out _fidl_penCount);
}
public fidl.Status EnumPens(out IEnumPens _fidl_enumPens){
  return CallEnumPens(  GetProxyBase.m_middleware, GetProxyBase.m_objectId, IModelProxy.MethodId.MethodIdEnumPens,   out _fidl_enumPens);
}
public fidl.Status GetProcessStatistics(out IProcessStatistics _fidl_processStatistics){
  return CallGetProcessStatistics(  GetProxyBase.m_middleware, GetProxyBase.m_objectId, IModelProxy.MethodId.MethodIdGetProcessStatistics,   out _fidl_processStatistics);
}
public fidl.Status GetLatestCalibration(out ILatestCalibration _fidl_latestCalibration){
  return CallGetLatestCalibration(  GetProxyBase.m_middleware, GetProxyBase.m_objectId, IModelProxy.MethodId.MethodIdGetLatestCalibration,   out _fidl_latestCalibration);
}
/// <summary>
/// Object-typed replies use an 8-byte receive buffer and the static Deserialize overload, which
/// also gets the middleware; the two count helpers differ only in those two points.
/// </summary>
private static fidl.Status CallGetSettings(fidl.Middleware middleware,
              ulong objectId,
              MethodId methodId, 
            out ISettings _fidl_settings) {
	Status status = Status.Ok;
	// Assigned first so that every early return leaves the out parameter at default, which is null
	// for this interface type.
	_fidl_settings = default(ISettings);
	// A null send buffer because the call takes no arguments, so no request payload is built.
	byte[] _sendBuff = null;
	// Passed by ref below, so the middleware may replace it; the deserializer reads whatever array
	// comes back.
	byte[] _recvBuff = new byte[8];
	status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _sendBuff, ref _recvBuff);
	// A failed call returns before any decoding, leaving the out value at default.
	if (status != Status.Ok) {
		return status;
	}
	Deserializer deserializer = new Deserializer(_recvBuff);
	Deserializer.Deserialize<ISettings>(deserializer, middleware, ref _fidl_settings);
	// Decoding problems surface through the deserializer's status, checked here, not through the
	// Deserialize call's return value.
	status = deserializer.GetStatus();
	if (status != Status.Ok) {
	  return status;
	}
	
	// Reached only when both the call and the decoding reported Ok.
	return fidl.Status.Ok;
}
/// <summary>
/// Same sequence as CallGetSettings, with the decoded reply typed as IPen.
/// </summary>
private static fidl.Status CallGetCurrentPen(fidl.Middleware middleware,
              ulong objectId,
              MethodId methodId, 
            out IPen _fidl_currentPen) {
	Status status = Status.Ok;
	_fidl_currentPen = default(IPen);
	byte[] _sendBuff = null;
	byte[] _recvBuff = new byte[8];
	status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _sendBuff, ref _recvBuff);
	if (status != Status.Ok) {
		return status;
	}
	Deserializer deserializer = new Deserializer(_recvBuff);
	Deserializer.Deserialize<IPen>(deserializer, middleware, ref _fidl_currentPen);
	status = deserializer.GetStatus();
	if (status != Status.Ok) {
	  return status;
	}
	
	return fidl.Status.Ok;
}
/// <summary>
/// Same sequence as CallGetSettings, with the decoded reply typed as IBatch.
/// </summary>
private static fidl.Status CallGetCurrentBatch(fidl.Middleware middleware,
              ulong objectId,
              MethodId methodId, 
            out IBatch _fidl_currentBatch) {
	Status status = Status.Ok;
	_fidl_currentBatch = default(IBatch);
	byte[] _sendBuff = null;
	byte[] _recvBuff = new byte[8];
	status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _sendBuff, ref _recvBuff);
	if (status != Status.Ok) {
		return status;
	}
	Deserializer deserializer = new Deserializer(_recvBuff);
	Deserializer.Deserialize<IBatch>(deserializer, middleware, ref _fidl_currentBatch);
	status = deserializer.GetStatus();
	if (status != Status.Ok) {
	  return status;
	}
	
	return fidl.Status.Ok;
}
/// <summary>
/// Plain-value variant: the reply is a single UInt32, so the buffer and decoder call differ from
/// the object-typed helpers.
/// </summary>
private static fidl.Status CallGetBatchCount(fidl.Middleware middleware,
              ulong objectId,
              MethodId methodId, 
            out UInt32 _fidl_batchCount) {
	Status status = Status.Ok;
	// default(UInt32) is 0, so a failed call reports a count of 0 together with the non-Ok status;
	// callers must check the status to tell this apart from a real empty model.
	_fidl_batchCount = default(UInt32);
	byte[] _sendBuff = null;
	// 4 bytes, the size of one UInt32, where the object-typed helpers allocate 8.
	byte[] _recvBuff = new byte[4];
	status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _sendBuff, ref _recvBuff);
	if (status != Status.Ok) {
		return status;
	}
	Deserializer deserializer = new Deserializer(_recvBuff);
	// The instance overload takes no middleware, since a plain number needs no object reference
	// resolved.
	deserializer.Deserialize<UInt32>(ref  _fidl_batchCount);
	status = deserializer.GetStatus();
	if (status != Status.Ok) {
	  return status;
	}
	
	return fidl.Status.Ok;
}
/// <summary>
/// Same sequence as CallGetSettings, with the decoded reply typed as IEnumBatches.
/// </summary>
private static fidl.Status CallEnumBatches(fidl.Middleware middleware,
              ulong objectId,
              MethodId methodId, 
            out IEnumBatches _fidl_enumBatches) {
	Status status = Status.Ok;
	_fidl_enumBatches = default(IEnumBatches);
	byte[] _sendBuff = null;
	byte[] _recvBuff = new byte[8];
	status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _sendBuff, ref _recvBuff);
	if (status != Status.Ok) {
		return status;
	}
	Deserializer deserializer = new Deserializer(_recvBuff);
	Deserializer.Deserialize<IEnumBatches>(deserializer, middleware, ref _fidl_enumBatches);
	status = deserializer.GetStatus();
	if (status != Status.Ok) {
	  return status;
	}
	
	return fidl.Status.Ok;
}
/// <summary>
/// Same shape as CallGetBatchCount: 4-byte buffer, instance Deserialize&lt;UInt32&gt;, and 0 left
/// in the out value on failure.
/// </summary>
private static fidl.Status CallGetPenCount(fidl.Middleware middleware,
              ulong objectId,
              MethodId methodId, 
            out UInt32 _fidl_penCount) {
	Status status = Status.Ok;
	_fidl_penCount = default(UInt32);
	byte[] _sendBuff = null;
	byte[] _recvBuff = new byte[4];
	status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _sendBuff, ref _recvBuff);
	if (status != Status.Ok) {
		return status;
	}
	Deserializer deserializer = new Deserializer(_recvBuff);
	// Decodes the whole 4-byte reply into the pen count.
	deserializer.Deserialize<UInt32>(ref  _fidl_penCount);
	status = deserializer.GetStatus();
	if (status != Status.Ok) {
	  return status;
	}
	
	return fidl.Status.Ok;
}
/// <summary>
/// Same sequence as CallGetSettings, with the decoded reply typed as IEnumPens.
/// </summary>
private static fidl.Status CallEnumPens(fidl.Middleware middleware,
              ulong objectId,
              MethodId methodId, 
            out IEnumPens _fidl_enumPens) {
	Status status = Status.Ok;
	_fidl_enumPens = default(IEnumPens);
	byte[] _sendBuff = null;
	byte[] _recvBuff = new byte[8];
	status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _sendBuff, ref _recvBuff);
	if (status != Status.Ok) {
		return status;
	}
	Deserializer deserializer = new Deserializer(_recvBuff);
	Deserializer.Deserialize<IEnumPens>(deserializer, middleware, ref _fidl_enumPens);
	status = deserializer.GetStatus();
	if (status != Status.Ok) {
	  return status;
	}
	
	return fidl.Status.Ok;
}
/// <summary>
/// Same sequence as CallGetSettings, with the decoded reply typed as IProcessStatistics.
/// </summary>
private static fidl.Status CallGetProcessStatistics(fidl.Middleware middleware,
              ulong objectId,
              MethodId methodId, 
            out IProcessStatistics _fidl_processStatistics) {
	Status status = Status.Ok;
	_fidl_processStatistics = default(IProcessStatistics);
	byte[] _sendBuff = null;
	byte[] _recvBuff = new byte[8];
	status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _sendBuff, ref _recvBuff);
	if (status != Status.Ok) {
		return status;
	}
	Deserializer deserializer = new Deserializer(_recvBuff);
	Deserializer.Deserialize<IProcessStatistics>(deserializer, middleware, ref _fidl_processStatistics);
	status = deserializer.GetStatus();
	if (status != Status.Ok) {
	  return status;
	}
	
	return fidl.Status.Ok;
}
/// <summary>
/// Same sequence as CallGetSettings, with the decoded reply typed as ILatestCalibration.
/// </summary>
private static fidl.Status CallGetLatestCalibration(fidl.Middleware middleware,
              ulong objectId,
              MethodId methodId, 
            out ILatestCalibration _fidl_latestCalibration) {
	Status status = Status.Ok;
	_fidl_latestCalibration = default(ILatestCalibration);
	byte[] _sendBuff = null;
	byte[] _recvBuff = new byte[8];
	status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _sendBuff, ref _recvBuff);
	if (status != Status.Ok) {
		return status;
	}
	Deserializer deserializer = new Deserializer(_recvBuff);
	// As in the other object-typed helpers, the middleware is passed along with the deserializer.
	Deserializer.Deserialize<ILatestCalibration>(deserializer, middleware, ref _fidl_latestCalibration);
	status = deserializer.GetStatus();
	// A non-Ok status here can still leave the out value holding whatever the deserializer wrote
	// before failing.
	if (status != Status.Ok) {
	  return status;
	}
	
	return fidl.Status.Ok;
}
}
}
#pragma warning restore 1591
#pragma warning restore 168
