/*
 * Server-side dispatch for three remote interfaces: IReadingStub, IEnumReadingsStub and
 * IApplicationDataStub each map a byte method id to a handler, and Deserialize(context, methodId,
 * data) picks the handler by index. Every handler except id 0 calls the matching method on the
 * wrapped interface. It then serializes any out value into a fixed-size byte array and passes it
 * with the context to middleware.RemoteProcedureCallResponse. Id 0 in each table goes to the base
 * class's CallStubRelease. A non-Ok status from the interface or the serializer is returned to the
 * caller at once, and that handler sends no response.
 */
using System;

using fidlgen.fidl;

namespace fidlgen.series_a.pc.model {
/// <summary>
/// Exposes an IReading object to remote callers through three ids: release, GetValue with a float
/// reply, and GetStatus with a ReadingStatus reply.
/// </summary>
public class IReadingStub : fidlgen.fidl.Stub {
/// <summary>
/// Fills m_method slot by slot so each MethodId value indexes its handler. m_method already exists
/// here because C# runs field initializers before the base constructor and before this body.
/// </summary>
public IReadingStub(fidlgen.fidl.Middleware middleware, IReading _interface) : base (_interface, middleware) {
m_method[((byte)MethodId.MethodIdCallRelease)] =  new IReadingStub. delegateIReadingStub(CallStubRelease);
m_method[((byte)MethodId.MethodIdGetValue)] =  new IReadingStub. delegateIReadingStub(GetValue);
m_method[((byte)MethodId.MethodIdGetStatus)] =  new IReadingStub. delegateIReadingStub(GetStatus);
}

/// <summary>
/// methodId is a byte, so it can never be negative and only the upper bound needs checking. With 3
/// entries, id 1 runs GetValue, while id 3 or 255 returns InvalidMethod without touching the array.
/// </summary>
public override fidlgen.fidl.Status Deserialize(UInt64 context, byte methodId, byte[] data)
{
    if (methodId < m_method.Length)
        return m_method[methodId](context, data);
    else
        return fidlgen.fidl.Status.InvalidMethod;
}

/// <summary>
/// Public and static, so it can run against any middleware and IReading without a stub instance.
/// The private GetValue wrapper supplies this stub's own middleware and object.
/// </summary>
public static fidlgen.fidl.Status CallGetValue(fidlgen.fidl.Middleware middleware, fidlgen.series_a.pc.model.IReading _interface, UInt64 context, byte[] data)
{

    float out_value = 0.0f;
    fidlgen.fidl.Status status = _interface.GetValue(
        out out_value);  // Server -> Client

    // An interface error ends the call here: the status goes back to Deserialize's caller and no
    // response is sent.
    if (status != fidlgen.fidl.Status.Ok)
        return status;

    // Four bytes hold the one float. The serializer is given this array by ref, and the same array
    // becomes the response payload.
    byte[] bytesResponse = new byte[4];
    fidlgen.fidl.Serializer serResult = new fidlgen.fidl.Serializer(ref bytesResponse);

    serResult.Serialize(out_value);  // Server -> Client

    // The serializer's status is read after writing, so a failed write stops the reply instead of
    // sending the buffer.
    status = serResult.GetStatus();

    if(status != Status.Ok)
         return status;

    // Ok is passed as a constant because every earlier failure has already returned.
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, bytesResponse);
}

public static fidlgen.fidl.Status CallGetStatus(fidlgen.fidl.Middleware middleware, fidlgen.series_a.pc.model.IReading _interface, UInt64 context, byte[] data)
{

    // The ReadingStatus reply also gets four bytes, the same size as the float reply in
    // CallGetValue.
    ReadingStatus out_status = ReadingStatus.OK;
    fidlgen.fidl.Status status = _interface.GetStatus(
        out out_status);  // Server -> Client

    if (status != fidlgen.fidl.Status.Ok)
        return status;

    byte[] bytesResponse = new byte[4];
    fidlgen.fidl.Serializer serResult = new fidlgen.fidl.Serializer(ref bytesResponse);

    serResult.Serialize(out_status);  // Server -> Client

    status = serResult.GetStatus();

    if(status != Status.Ok)
         return status;

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, bytesResponse);
}

/// <summary>
/// These values are both method ids on the wire and indices into m_method. CountMethodId must stay
/// one past the last id because it sizes the array. Each id below it needs a registration in the
/// constructor, since invoking an unfilled slot throws NullReferenceException.
/// </summary>
private enum MethodId : byte {
    MethodIdCallRelease = 0,
    MethodIdGetValue = 1,
    MethodIdGetStatus = 2,
    CountMethodId = 3,
}

/// <summary>
/// Adapts the static handler to the delegate signature by binding m_middleware and the cast
/// interface object at call time.
/// </summary>
private Status GetValue(UInt64 context, byte[] data)
{
    return CallGetValue(m_middleware, CallInterface(), context, data);
}

private Status GetStatus(UInt64 context, byte[] data)
{
    return CallGetStatus(m_middleware, CallInterface(), context, data);
}

/// <summary>
/// Every handler in m_method shares this shape: the call's context plus the raw request bytes.
/// </summary>
public delegate fidlgen.fidl.Status delegateIReadingStub(UInt64 context, byte[] data);
/// <summary>
/// readonly fixes only the array reference; the constructor still fills its slots after the
/// initializer creates them.
/// </summary>
readonly delegateIReadingStub[] m_method = new delegateIReadingStub[((byte)MethodId.CountMethodId)];
/// <summary>
/// Casts m_object to IReading on each call; any other type there would raise InvalidCastException
/// when a handler runs.
/// </summary>
IReading CallInterface(){
    return (IReading)m_object;
}
}

/// <summary>
/// Same dispatch scheme for IEnumReadings: id 1 returns the next element as an IReading reference,
/// and id 2 resets.
/// </summary>
public class IEnumReadingsStub : fidlgen.fidl.Stub {
public IEnumReadingsStub(fidlgen.fidl.Middleware middleware, IEnumReadings _interface) : base (_interface, middleware) {
m_method[((byte)MethodId.MethodIdCallRelease)] =  new IEnumReadingsStub. delegateIEnumReadingsStub(CallStubRelease);
m_method[((byte)MethodId.MethodIdNext)] =  new IEnumReadingsStub. delegateIEnumReadingsStub(Next);
m_method[((byte)MethodId.MethodIdReset)] =  new IEnumReadingsStub. delegateIEnumReadingsStub(Reset);
}

/// <summary>
/// Three slots here, so ids 0 to 2 dispatch and 3 and up give InvalidMethod.
/// </summary>
public override fidlgen.fidl.Status Deserialize(UInt64 context, byte methodId, byte[] data)
{
    if (methodId < m_method.Length)
        return m_method[methodId](context, data);
    else
        return fidlgen.fidl.Status.InvalidMethod;
}

/// <summary>
/// The result is an IReading object rather than a plain value. It is therefore written with the
/// static Serializer.Serialize overload, which also receives the middleware.
/// </summary>
public static fidlgen.fidl.Status CallNext(fidlgen.fidl.Middleware middleware, fidlgen.series_a.pc.model.IEnumReadings _interface, UInt64 context, byte[] data)
{
    // Left unassigned because C# requires Next to assign an out parameter before returning,
    // whatever status it gives.
    IReading out_element;
    fidlgen.fidl.Status status = _interface.Next(
        out out_element);  // Server -> Client

    if (status != fidlgen.fidl.Status.Ok)
        return status;

    // Eight bytes are reserved for the serialized interface reference, twice the size of the value
    // replies.
    byte[] bytesResponse = new byte[8];
    fidlgen.fidl.Serializer serResult = new fidlgen.fidl.Serializer(ref bytesResponse);

    fidlgen.fidl.Serializer.Serialize(serResult, middleware, out_element);  // Server -> Client

    status = serResult.GetStatus();

    if(status != Status.Ok)
         return status;

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, bytesResponse);
}

/// <summary>
/// Reset has no out values, so no serializer is built and the response carries a null payload after
/// an Ok status.
/// </summary>
public static fidlgen.fidl.Status CallReset(fidlgen.fidl.Middleware middleware, fidlgen.series_a.pc.model.IEnumReadings _interface, UInt64 context, byte[] data)
{

    fidlgen.fidl.Status status = _interface.Reset(
        );  // Server -> Client

    if (status != fidlgen.fidl.Status.Ok)
        return status;


    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, null);
}

/// <summary>
/// Same layout as the other MethodId enums: 0 is release, and CountMethodId (3) sizes m_method.
/// </summary>
private enum MethodId : byte {
    MethodIdCallRelease = 0,
    MethodIdNext = 1,
    MethodIdReset = 2,
    CountMethodId = 3,
}

private Status Next(UInt64 context, byte[] data)
{
    return CallNext(m_middleware, CallInterface(), context, data);
}

private Status Reset(UInt64 context, byte[] data)
{
    return CallReset(m_middleware, CallInterface(), context, data);
}

public delegate fidlgen.fidl.Status delegateIEnumReadingsStub(UInt64 context, byte[] data);
/// <summary>
/// Sized from CountMethodId, which is why Deserialize compares against Length and not a literal.
/// </summary>
readonly delegateIEnumReadingsStub[] m_method = new delegateIEnumReadingsStub[((byte)MethodId.CountMethodId)];
/// <summary>
/// Casts m_object to IEnumReadings for the Next and Reset wrappers.
/// </summary>
IEnumReadings CallInterface(){
    return (IEnumReadings)m_object;
}
}

/// <summary>
/// Exposes thirteen getters of IApplicationData at ids 1 to 13, each with its own handler; id 0 is
/// release.
/// </summary>
public class IApplicationDataStub : fidlgen.fidl.Stub {
/// <summary>
/// Each line pairs one MethodId with its wrapper. The enum and this list must change together,
/// because Deserialize indexes the array directly.
/// </summary>
public IApplicationDataStub(fidlgen.fidl.Middleware middleware, IApplicationData _interface) : base (_interface, middleware) {
m_method[((byte)MethodId.MethodIdCallRelease)] =  new IApplicationDataStub. delegateIApplicationDataStub(CallStubRelease);
m_method[((byte)MethodId.MethodIdGetRuleSet)] =  new IApplicationDataStub. delegateIApplicationDataStub(GetRuleSet);
m_method[((byte)MethodId.MethodIdGetOffset)] =  new IApplicationDataStub. delegateIApplicationDataStub(GetOffset);
m_method[((byte)MethodId.MethodIdGetPcbThickness)] =  new IApplicationDataStub. delegateIApplicationDataStub(GetPcbThickness);
m_method[((byte)MethodId.MethodIdGetInsideHoleFactor)] =  new IApplicationDataStub. delegateIApplicationDataStub(GetInsideHoleFactor);
m_method[((byte)MethodId.MethodIdGetCurvatureDiameter)] =  new IApplicationDataStub. delegateIApplicationDataStub(GetCurvatureDiameter);
m_method[((byte)MethodId.MethodIdGetBetaConcentrationFactor)] =  new IApplicationDataStub. delegateIApplicationDataStub(GetBetaConcentrationFactor);
m_method[((byte)MethodId.MethodIdGetMatIndex)] =  new IApplicationDataStub. delegateIApplicationDataStub(GetMatIndex);
m_method[((byte)MethodId.MethodIdGetTemperatureCompensation)] =  new IApplicationDataStub. delegateIApplicationDataStub(GetTemperatureCompensation);
m_method[((byte)MethodId.MethodIdGetCurvatureCompensation)] =  new IApplicationDataStub. delegateIApplicationDataStub(GetCurvatureCompensation);
m_method[((byte)MethodId.MethodIdGetRestrictGroup)] =  new IApplicationDataStub. delegateIApplicationDataStub(GetRestrictGroup);
m_method[((byte)MethodId.MethodIdGetAirMode)] =  new IApplicationDataStub. delegateIApplicationDataStub(GetAirMode);
m_method[((byte)MethodId.MethodIdGetThicknessCorrection)] =  new IApplicationDataStub. delegateIApplicationDataStub(GetThicknessCorrection);
m_method[((byte)MethodId.MethodIdGetThicknessCorrectionValue)] =  new IApplicationDataStub. delegateIApplicationDataStub(GetThicknessCorrectionValue);
}

/// <summary>
/// Fourteen slots: ids 0 to 13 dispatch, and 14 to 255 return InvalidMethod.
/// </summary>
public override fidlgen.fidl.Status Deserialize(UInt64 context, byte methodId, byte[] data)
{
    if (methodId < m_method.Length)
        return m_method[methodId](context, data);
    else
        return fidlgen.fidl.Status.InvalidMethod;
}

/// <summary>
/// A uint reply in four bytes. The Serialize overload is chosen by out_value's static type, so
/// changing the variable's type changes what is written.
/// </summary>
public static fidlgen.fidl.Status CallGetRuleSet(fidlgen.fidl.Middleware middleware, fidlgen.series_a.pc.model.IApplicationData _interface, UInt64 context, byte[] data)
{

    uint out_value = 0;
    fidlgen.fidl.Status status = _interface.GetRuleSet(
        out out_value);  // Server -> Client

    if (status != fidlgen.fidl.Status.Ok)
        return status;

    byte[] bytesResponse = new byte[4];
    fidlgen.fidl.Serializer serResult = new fidlgen.fidl.Serializer(ref bytesResponse);

    serResult.Serialize(out_value);  // Server -> Client

    status = serResult.GetStatus();

    if(status != Status.Ok)
         return status;

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, bytesResponse);
}

/// <summary>
/// Float replies from here through CallGetBetaConcentrationFactor share one pattern. Each calls the
/// getter, stops on a non-Ok status, writes four bytes, checks the serializer and sends.
/// </summary>
public static fidlgen.fidl.Status CallGetOffset(fidlgen.fidl.Middleware middleware, fidlgen.series_a.pc.model.IApplicationData _interface, UInt64 context, byte[] data)
{

    float out_value = 0.0f;
    fidlgen.fidl.Status status = _interface.GetOffset(
        out out_value);  // Server -> Client

    if (status != fidlgen.fidl.Status.Ok)
        return status;

    byte[] bytesResponse = new byte[4];
    fidlgen.fidl.Serializer serResult = new fidlgen.fidl.Serializer(ref bytesResponse);

    serResult.Serialize(out_value);  // Server -> Client

    status = serResult.GetStatus();

    if(status != Status.Ok)
         return status;

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, bytesResponse);
}

/// <summary>
/// Reads GetPcbThickness and replies with its float in four bytes.
/// </summary>
public static fidlgen.fidl.Status CallGetPcbThickness(fidlgen.fidl.Middleware middleware, fidlgen.series_a.pc.model.IApplicationData _interface, UInt64 context, byte[] data)
{

    float out_value = 0.0f;
    fidlgen.fidl.Status status = _interface.GetPcbThickness(
        out out_value);  // Server -> Client

    if (status != fidlgen.fidl.Status.Ok)
        return status;

    byte[] bytesResponse = new byte[4];
    fidlgen.fidl.Serializer serResult = new fidlgen.fidl.Serializer(ref bytesResponse);

    serResult.Serialize(out_value);  // Server -> Client

    status = serResult.GetStatus();

    if(status != Status.Ok)
         return status;

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, bytesResponse);
}

/// <summary>
/// Reads GetInsideHoleFactor and replies with its float in four bytes.
/// </summary>
public static fidlgen.fidl.Status CallGetInsideHoleFactor(fidlgen.fidl.Middleware middleware, fidlgen.series_a.pc.model.IApplicationData _interface, UInt64 context, byte[] data)
{

    float out_value = 0.0f;
    fidlgen.fidl.Status status = _interface.GetInsideHoleFactor(
        out out_value);  // Server -> Client

    if (status != fidlgen.fidl.Status.Ok)
        return status;

    byte[] bytesResponse = new byte[4];
    fidlgen.fidl.Serializer serResult = new fidlgen.fidl.Serializer(ref bytesResponse);

    serResult.Serialize(out_value);  // Server -> Client

    status = serResult.GetStatus();

    if(status != Status.Ok)
         return status;

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, bytesResponse);
}

/// <summary>
/// Reads GetCurvatureDiameter and replies with its float in four bytes.
/// </summary>
public static fidlgen.fidl.Status CallGetCurvatureDiameter(fidlgen.fidl.Middleware middleware, fidlgen.series_a.pc.model.IApplicationData _interface, UInt64 context, byte[] data)
{

    float out_value = 0.0f;
    fidlgen.fidl.Status status = _interface.GetCurvatureDiameter(
        out out_value);  // Server -> Client

    if (status != fidlgen.fidl.Status.Ok)
        return status;

    byte[] bytesResponse = new byte[4];
    fidlgen.fidl.Serializer serResult = new fidlgen.fidl.Serializer(ref bytesResponse);

    serResult.Serialize(out_value);  // Server -> Client

    status = serResult.GetStatus();

    if(status != Status.Ok)
         return status;

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, bytesResponse);
}

/// <summary>
/// Reads GetBetaConcentrationFactor and replies with its float in four bytes.
/// </summary>
public static fidlgen.fidl.Status CallGetBetaConcentrationFactor(fidlgen.fidl.Middleware middleware, fidlgen.series_a.pc.model.IApplicationData _interface, UInt64 context, byte[] data)
{

    float out_value = 0.0f;
    fidlgen.fidl.Status status = _interface.GetBetaConcentrationFactor(
        out out_value);  // Server -> Client

    if (status != fidlgen.fidl.Status.Ok)
        return status;

    byte[] bytesResponse = new byte[4];
    fidlgen.fidl.Serializer serResult = new fidlgen.fidl.Serializer(ref bytesResponse);

    serResult.Serialize(out_value);  // Server -> Client

    status = serResult.GetStatus();

    if(status != Status.Ok)
         return status;

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, bytesResponse);
}

/// <summary>
/// An int reply in four bytes; CallGetRestrictGroup uses the same shape.
/// </summary>
public static fidlgen.fidl.Status CallGetMatIndex(fidlgen.fidl.Middleware middleware, fidlgen.series_a.pc.model.IApplicationData _interface, UInt64 context, byte[] data)
{

    int out_value = 0;
    fidlgen.fidl.Status status = _interface.GetMatIndex(
        out out_value);  // Server -> Client

    if (status != fidlgen.fidl.Status.Ok)
        return status;

    byte[] bytesResponse = new byte[4];
    fidlgen.fidl.Serializer serResult = new fidlgen.fidl.Serializer(ref bytesResponse);

    serResult.Serialize(out_value);  // Server -> Client

    status = serResult.GetStatus();

    if(status != Status.Ok)
         return status;

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, bytesResponse);
}

/// <summary>
/// Bool replies use a one-byte buffer, the only buffers in the file smaller than four bytes.
/// CallGetCurvatureCompensation and CallGetThicknessCorrection match this handler.
/// </summary>
public static fidlgen.fidl.Status CallGetTemperatureCompensation(fidlgen.fidl.Middleware middleware, fidlgen.series_a.pc.model.IApplicationData _interface, UInt64 context, byte[] data)
{

    bool out_value = false;
    fidlgen.fidl.Status status = _interface.GetTemperatureCompensation(
        out out_value);  // Server -> Client

    if (status != fidlgen.fidl.Status.Ok)
        return status;

    byte[] bytesResponse = new byte[1];
    fidlgen.fidl.Serializer serResult = new fidlgen.fidl.Serializer(ref bytesResponse);

    serResult.Serialize(out_value);  // Server -> Client

    status = serResult.GetStatus();

    if(status != Status.Ok)
         return status;

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, bytesResponse);
}

/// <summary>
/// Reads GetCurvatureCompensation into a bool and replies with one byte.
/// </summary>
public static fidlgen.fidl.Status CallGetCurvatureCompensation(fidlgen.fidl.Middleware middleware, fidlgen.series_a.pc.model.IApplicationData _interface, UInt64 context, byte[] data)
{

    bool out_value = false;
    fidlgen.fidl.Status status = _interface.GetCurvatureCompensation(
        out out_value);  // Server -> Client

    if (status != fidlgen.fidl.Status.Ok)
        return status;

    byte[] bytesResponse = new byte[1];
    fidlgen.fidl.Serializer serResult = new fidlgen.fidl.Serializer(ref bytesResponse);

    serResult.Serialize(out_value);  // Server -> Client

    status = serResult.GetStatus();

    if(status != Status.Ok)
         return status;

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, bytesResponse);
}

/// <summary>
/// Reads GetRestrictGroup into an int and replies with four bytes.
/// </summary>
public static fidlgen.fidl.Status CallGetRestrictGroup(fidlgen.fidl.Middleware middleware, fidlgen.series_a.pc.model.IApplicationData _interface, UInt64 context, byte[] data)
{

    int out_value = 0;
    fidlgen.fidl.Status status = _interface.GetRestrictGroup(
        out out_value);  // Server -> Client

    if (status != fidlgen.fidl.Status.Ok)
        return status;

    byte[] bytesResponse = new byte[4];
    fidlgen.fidl.Serializer serResult = new fidlgen.fidl.Serializer(ref bytesResponse);

    serResult.Serialize(out_value);  // Server -> Client

    status = serResult.GetStatus();

    if(status != Status.Ok)
         return status;

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, bytesResponse);
}

/// <summary>
/// AirMode_t starts at Invalid, but the value sent is whatever GetAirMode assigns; the enum travels
/// in four bytes.
/// </summary>
public static fidlgen.fidl.Status CallGetAirMode(fidlgen.fidl.Middleware middleware, fidlgen.series_a.pc.model.IApplicationData _interface, UInt64 context, byte[] data)
{

    AirMode_t out_value = AirMode_t.Invalid;
    fidlgen.fidl.Status status = _interface.GetAirMode(
        out out_value);  // Server -> Client

    if (status != fidlgen.fidl.Status.Ok)
        return status;

    byte[] bytesResponse = new byte[4];
    fidlgen.fidl.Serializer serResult = new fidlgen.fidl.Serializer(ref bytesResponse);

    serResult.Serialize(out_value);  // Server -> Client

    status = serResult.GetStatus();

    if(status != Status.Ok)
         return status;

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, bytesResponse);
}

/// <summary>
/// Reads GetThicknessCorrection into a bool and replies with one byte.
/// </summary>
public static fidlgen.fidl.Status CallGetThicknessCorrection(fidlgen.fidl.Middleware middleware, fidlgen.series_a.pc.model.IApplicationData _interface, UInt64 context, byte[] data)
{

    bool out_value = false;
    fidlgen.fidl.Status status = _interface.GetThicknessCorrection(
        out out_value);  // Server -> Client

    if (status != fidlgen.fidl.Status.Ok)
        return status;

    byte[] bytesResponse = new byte[1];
    fidlgen.fidl.Serializer serResult = new fidlgen.fidl.Serializer(ref bytesResponse);

    serResult.Serialize(out_value);  // Server -> Client

    status = serResult.GetStatus();

    if(status != Status.Ok)
         return status;

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, bytesResponse);
}

/// <summary>
/// Pairs with CallGetThicknessCorrection: the bool and this float come from separate method ids, so
/// reading both takes two calls.
/// </summary>
public static fidlgen.fidl.Status CallGetThicknessCorrectionValue(fidlgen.fidl.Middleware middleware, fidlgen.series_a.pc.model.IApplicationData _interface, UInt64 context, byte[] data)
{

    float out_correctionValue = 0.0f;
    fidlgen.fidl.Status status = _interface.GetThicknessCorrectionValue(
        out out_correctionValue);  // Server -> Client

    if (status != fidlgen.fidl.Status.Ok)
        return status;

    byte[] bytesResponse = new byte[4];
    fidlgen.fidl.Serializer serResult = new fidlgen.fidl.Serializer(ref bytesResponse);

    serResult.Serialize(out_correctionValue);  // Server -> Client

    status = serResult.GetStatus();

    if(status != Status.Ok)
         return status;

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, bytesResponse);
}

/// <summary>
/// Ids 1 to 13 follow the order of the constructor registrations, and CountMethodId (14) sizes
/// m_method.
/// </summary>
private enum MethodId : byte {
    MethodIdCallRelease = 0,
    MethodIdGetRuleSet = 1,
    MethodIdGetOffset = 2,
    MethodIdGetPcbThickness = 3,
    MethodIdGetInsideHoleFactor = 4,
    MethodIdGetCurvatureDiameter = 5,
    MethodIdGetBetaConcentrationFactor = 6,
    MethodIdGetMatIndex = 7,
    MethodIdGetTemperatureCompensation = 8,
    MethodIdGetCurvatureCompensation = 9,
    MethodIdGetRestrictGroup = 10,
    MethodIdGetAirMode = 11,
    MethodIdGetThicknessCorrection = 12,
    MethodIdGetThicknessCorrectionValue = 13,
    CountMethodId = 14,
}

/// <summary>
/// The thirteen wrappers below differ only in which static handler they forward to. Adding a method
/// needs a wrapper, a static handler, an enum id and a constructor registration.
/// </summary>
private Status GetRuleSet(UInt64 context, byte[] data)
{
    return CallGetRuleSet(m_middleware, CallInterface(), context, data);
}

private Status GetOffset(UInt64 context, byte[] data)
{
    return CallGetOffset(m_middleware, CallInterface(), context, data);
}

private Status GetPcbThickness(UInt64 context, byte[] data)
{
    return CallGetPcbThickness(m_middleware, CallInterface(), context, data);
}

private Status GetInsideHoleFactor(UInt64 context, byte[] data)
{
    return CallGetInsideHoleFactor(m_middleware, CallInterface(), context, data);
}

private Status GetCurvatureDiameter(UInt64 context, byte[] data)
{
    return CallGetCurvatureDiameter(m_middleware, CallInterface(), context, data);
}

private Status GetBetaConcentrationFactor(UInt64 context, byte[] data)
{
    return CallGetBetaConcentrationFactor(m_middleware, CallInterface(), context, data);
}

private Status GetMatIndex(UInt64 context, byte[] data)
{
    return CallGetMatIndex(m_middleware, CallInterface(), context, data);
}

private Status GetTemperatureCompensation(UInt64 context, byte[] data)
{
    return CallGetTemperatureCompensation(m_middleware, CallInterface(), context, data);
}

private Status GetCurvatureCompensation(UInt64 context, byte[] data)
{
    return CallGetCurvatureCompensation(m_middleware, CallInterface(), context, data);
}

private Status GetRestrictGroup(UInt64 context, byte[] data)
{
    return CallGetRestrictGroup(m_middleware, CallInterface(), context, data);
}

private Status GetAirMode(UInt64 context, byte[] data)
{
    return CallGetAirMode(m_middleware, CallInterface(), context, data);
}

private Status GetThicknessCorrection(UInt64 context, byte[] data)
{
    return CallGetThicknessCorrection(m_middleware, CallInterface(), context, data);
}

private Status GetThicknessCorrectionValue(UInt64 context, byte[] data)
{
    return CallGetThicknessCorrectionValue(m_middleware, CallInterface(), context, data);
}

/// <summary>
/// A delegate type local to this stub; each of the three stubs declares its own, though the
/// signatures match.
/// </summary>
public delegate fidlgen.fidl.Status delegateIApplicationDataStub(UInt64 context, byte[] data);
readonly delegateIApplicationDataStub[] m_method = new delegateIApplicationDataStub[((byte)MethodId.CountMethodId)];
/// <summary>
/// Casts m_object to IApplicationData for every getter wrapper above.
/// </summary>
IApplicationData CallInterface(){
    return (IApplicationData)m_object;
}
}
}
