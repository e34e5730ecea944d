/*
 * Serves five float statistics of an IProcessStatistics object, named X, V, Cp, Lsl and Usl, by
 * method number. Deserialize checks the number against the table built in the constructor and
 * calls the matching handler. That handler forwards the stub's middleware and interface to a
 * static Call method. Each Call method reads one float and stops with the interface's status if it
 * is not Ok. Otherwise it writes the float into a 4-byte buffer, checks the serializer status and
 * sends the buffer back with RemoteProcedureCallResponse and the request's context.
 */
using System;

namespace fidlgen.series_a.pc.model
{
  public class IProcessStatisticsStub : fidl.Stub
  {
    /// <summary>
    /// Entry positions are the wire numbers: CallRelease 0, GetX 1, GetV 2, GetCp 3, GetLsl 4,
    /// GetUsl 5. CountMethodId (6) sizes m_method, so inserting an entry renumbers everything after
    /// it.
    /// </summary>
    private enum MethodId : byte
    {
      MethodIdCallRelease,
      MethodIdGetX,
      MethodIdGetV,
      MethodIdGetCp,
      MethodIdGetLsl,
      MethodIdGetUsl,
      CountMethodId
    };

    public IProcessStatisticsStub(fidl.Middleware middleware, IProcessStatistics _interface):
      base(_interface,middleware)
    {
      m_method[(byte)MethodId.MethodIdCallRelease] = CallStubRelease;
      m_method[(byte)MethodId.MethodIdGetX] = GetX;
      m_method[(byte)MethodId.MethodIdGetV] = GetV;
      m_method[(byte)MethodId.MethodIdGetCp] = GetCp;
      m_method[(byte)MethodId.MethodIdGetLsl] = GetLsl;
      m_method[(byte)MethodId.MethodIdGetUsl] = GetUsl;
    }

    public override fidl.Status Deserialize(
        UInt64 context, Byte methodId, Byte[] data)
    {
      // methodId is a byte, so only the upper bound needs a check. For example, 5 reaches GetUsl
      // and 6 to 255 return InvalidMethod.
      if (methodId < m_method.Length )
        return m_method[methodId](context, data);
      return fidl.Status.InvalidMethod;
    }

    /// <summary>
    /// Every table entry must take the request context and the request bytes and return the status
    /// to report.
    /// </summary>
    public delegate fidl.Status delegateIProcessStatisticsStub(UInt64 context, Byte[] data);

    readonly delegateIProcessStatisticsStub[] m_method =
        new delegateIProcessStatisticsStub[(byte)MethodId.CountMethodId];

    /// <summary>
    /// The five static methods share one body apart from the interface getter they call, so a
    /// change to the reply format must be repeated in each. Being public and static, they can be
    /// used with any middleware and interface object.
    /// </summary>
    public static fidl.Status CallGetX(
      fidl.Middleware middleware,
      IProcessStatistics _interface,
      UInt64 context,
      Byte[] data
    )
    {
      float value = 0;
      Byte[] data_out;

      var status = _interface.GetX(
        out value
      );
      // A non-Ok status from the interface is returned without sending any response.
      if (status != fidl.Status.Ok)
        return status;

      // One float fits exactly in 4 bytes.
      data_out = new byte[4];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      serializer.Serialize(value);
      // The serializer status is checked so a failed write never produces an Ok response.
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      // The request's context is passed back unchanged, with Ok and the 4-byte buffer.
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    public static fidl.Status CallGetV(
      fidl.Middleware middleware,
      IProcessStatistics _interface,
      UInt64 context,
      Byte[] data
    )
    {
      float value = 0;
      Byte[] data_out;

      var status = _interface.GetV(
        out value
      );
      if (status != fidl.Status.Ok)
        return status;

      data_out = new byte[4];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      serializer.Serialize(value);
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    public static fidl.Status CallGetCp(
      fidl.Middleware middleware,
      IProcessStatistics _interface,
      UInt64 context,
      Byte[] data
    )
    {
      float value = 0;
      Byte[] data_out;

      var status = _interface.GetCp(
        out value
      );
      if (status != fidl.Status.Ok)
        return status;

      data_out = new byte[4];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      serializer.Serialize(value);
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    public static fidl.Status CallGetLsl(
      fidl.Middleware middleware,
      IProcessStatistics _interface,
      UInt64 context,
      Byte[] data
    )
    {
      float value = 0;
      Byte[] data_out;

      var status = _interface.GetLsl(
        out value
      );
      if (status != fidl.Status.Ok)
        return status;

      data_out = new byte[4];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      serializer.Serialize(value);
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    public static fidl.Status CallGetUsl(
      fidl.Middleware middleware,
      IProcessStatistics _interface,
      UInt64 context,
      Byte[] data
    )
    {
      float value = 0;
      Byte[] data_out;

      var status = _interface.GetUsl(
        out value
      );
      if (status != fidl.Status.Ok)
        return status;

      data_out = new byte[4];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      serializer.Serialize(value);
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    /// <summary>
    /// These instance handlers are the delegates stored in m_method. Each one supplies m_middleware
    /// and the cast interface and forwards to its static counterpart.
    /// </summary>
    fidl.Status GetX(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetX(m_middleware, CallInterface(), context, data);
    }

    fidl.Status GetV(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetV(m_middleware, CallInterface(), context, data);
    }

    fidl.Status GetCp(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetCp(m_middleware, CallInterface(), context, data);
    }

    fidl.Status GetLsl(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetLsl(m_middleware, CallInterface(), context, data);
    }

    fidl.Status GetUsl(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetUsl(m_middleware, CallInterface(), context, data);
    }

    /// <summary>
    /// Casts the base class's m_object to IProcessStatistics, which throws InvalidCastException if
    /// m_object holds another type.
    /// </summary>
    IProcessStatistics CallInterface()
    {
      return (IProcessStatistics)m_object;
    }
  };
}
