/*
 * Dispatches requests for an IEnumBatches object by method number: 0 goes to the base release
 * handler, 1 to Next, 2 to Reset, and any higher number returns InvalidMethod. Next asks the
 * enumerator for an IBatch and sends it back in an 8-byte reply through the middleware-aware
 * interface serializer. Reset sends an Ok reply with no payload. Both return the interface's
 * status directly, without responding, when it is not Ok.
 */
using System;

namespace fidlgen.series_a.pc.model
{
  public class IEnumBatchesStub : fidl.Stub
  {
    private enum MethodId : byte
    {
      MethodIdCallRelease,
      MethodIdNext,
      MethodIdReset,
      CountMethodId
    };

    public IEnumBatchesStub(fidl.Middleware middleware, IEnumBatches _interface):
      base(_interface,middleware)
    {
      m_method[(byte)MethodId.MethodIdCallRelease] = CallStubRelease;
      m_method[(byte)MethodId.MethodIdNext] = Next;
      m_method[(byte)MethodId.MethodIdReset] = Reset;
    }

    public override fidl.Status Deserialize(
        UInt64 context, Byte methodId, Byte[] data)
    {
      if (methodId < m_method.Length )
        return m_method[methodId](context, data);
      return fidl.Status.InvalidMethod;
    }

    public delegate fidl.Status delegateIEnumBatchesStub(UInt64 context, Byte[] data);

    readonly delegateIEnumBatchesStub[] m_method =
        new delegateIEnumBatchesStub[(byte)MethodId.CountMethodId];

    public static fidl.Status CallNext(
      fidl.Middleware middleware,
      IEnumBatches _interface,
      UInt64 context,
      Byte[] data
    )
    {
      IBatch batch;
      Byte[] data_out;

      var status = _interface.Next(
        out batch
      );
      if (status != fidl.Status.Ok)
        return status;

      data_out = new byte[8];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      // Interface references go through the static generic Serialize, which also receives the
      // middleware, rather than the value overloads. Its output fills the 8-byte buffer, and its
      // status is checked before replying.
      fidl.Serializer.Serialize<IBatch>(serializer,middleware, batch);
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    public static fidl.Status CallReset(
      fidl.Middleware middleware,
      IEnumBatches _interface,
      UInt64 context,
      Byte[] data
    )
    {

      var status = _interface.Reset(
      );
      if (status != fidl.Status.Ok)
        return status;

      // Reset produces no output, so the response carries null instead of a buffer.
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, null
      );
    }

    fidl.Status Next(
      UInt64 context,
      Byte[] data
    )
    {
      return CallNext(m_middleware, CallInterface(), context, data);
    }

    fidl.Status Reset(
      UInt64 context,
      Byte[] data
    )
    {
      return CallReset(m_middleware, CallInterface(), context, data);
    }

    IEnumBatches CallInterface()
    {
      return (IEnumBatches)m_object;
    }
  };
}
