/*
 * Answers three queries on an ILatestCalibration object: its channel, its array index and its
 * calibration. Deserialize maps method numbers 0 to 3 onto the base release handler and the three
 * getters, and rejects 4 and above with InvalidMethod. The channel and the index are 4-byte values
 * written directly. The calibration comes back as an ICalibration reference, written into 8 bytes
 * by the generic interface serializer together with the middleware. Every getter returns the
 * interface's failure status without sending a response.
 */
using System;

namespace fidlgen.series_a.pc.model
{
  public class ILatestCalibrationStub : fidl.Stub
  {
    /// <summary>
    /// Entry positions are the wire numbers: CallRelease 0, GetChannel 1, GetArrayIndex 2,
    /// GetCalibration 3. CountMethodId (4) sizes m_method, so reordering changes which handler each
    /// number reaches.
    /// </summary>
    private enum MethodId : byte
    {
      MethodIdCallRelease,
      MethodIdGetChannel,
      MethodIdGetArrayIndex,
      MethodIdGetCalibration,
      CountMethodId
    };

    public ILatestCalibrationStub(fidl.Middleware middleware, ILatestCalibration _interface):
      base(_interface,middleware)
    {
      m_method[(byte)MethodId.MethodIdCallRelease] = CallStubRelease;
      m_method[(byte)MethodId.MethodIdGetChannel] = GetChannel;
      m_method[(byte)MethodId.MethodIdGetArrayIndex] = GetArrayIndex;
      m_method[(byte)MethodId.MethodIdGetCalibration] = GetCalibration;
    }

    public override fidl.Status Deserialize(
        UInt64 context, Byte methodId, Byte[] data)
    {
      // For example, method number 3 runs GetCalibration, while 4 to 255 fall through to
      // InvalidMethod.
      if (methodId < m_method.Length )
        return m_method[methodId](context, data);
      return fidl.Status.InvalidMethod;
    }

    public delegate fidl.Status delegateILatestCalibrationStub(UInt64 context, Byte[] data);

    readonly delegateILatestCalibrationStub[] m_method =
        new delegateILatestCalibrationStub[(byte)MethodId.CountMethodId];

    public static fidl.Status CallGetChannel(
      fidl.Middleware middleware,
      ILatestCalibration _interface,
      UInt64 context,
      Byte[] data
    )
    {
      // The channel is a signed Int32 while the array index is a UInt32, but both take 4 bytes in
      // the reply.
      Int32 chan = 0;
      Byte[] data_out;

      var status = _interface.GetChannel(
        out chan
      );
      // On a non-Ok status no response is sent, and the status goes back to the caller of
      // Deserialize.
      if (status != fidl.Status.Ok)
        return status;

      data_out = new byte[4];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      serializer.Serialize(chan);
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    public static fidl.Status CallGetArrayIndex(
      fidl.Middleware middleware,
      ILatestCalibration _interface,
      UInt64 context,
      Byte[] data
    )
    {
      UInt32 arrayIndex = 0;
      Byte[] data_out;

      var status = _interface.GetArrayIndex(
        out arrayIndex
      );
      if (status != fidl.Status.Ok)
        return status;

      data_out = new byte[4];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      serializer.Serialize(arrayIndex);
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    public static fidl.Status CallGetCalibration(
      fidl.Middleware middleware,
      ILatestCalibration _interface,
      UInt64 context,
      Byte[] data
    )
    {
      ICalibration cal;
      Byte[] data_out;

      var status = _interface.GetCalibration(
        out cal
      );
      if (status != fidl.Status.Ok)
        return status;

      data_out = new byte[8];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      // The ICalibration reference is serialized with the middleware, as IEnumBatchesStub does for
      // IBatch, into an 8-byte buffer. The status is checked afterwards so a failed write is never
      // reported as Ok.
      fidl.Serializer.Serialize<ICalibration>(serializer,middleware, cal);
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    fidl.Status GetChannel(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetChannel(m_middleware, CallInterface(), context, data);
    }

    fidl.Status GetArrayIndex(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetArrayIndex(m_middleware, CallInterface(), context, data);
    }

    fidl.Status GetCalibration(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetCalibration(m_middleware, CallInterface(), context, data);
    }

    /// <summary>
    /// Casts the base class's m_object to ILatestCalibration, which throws InvalidCastException if
    /// m_object holds another type.
    /// </summary>
    ILatestCalibration CallInterface()
    {
      return (ILatestCalibration)m_object;
    }
  };
}
