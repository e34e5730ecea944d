/*
 * Receives calibration queries for an ICalibration object by method number and answers each one
 * with a response sent through the middleware. The constructor fills m_method so that each
 * MethodId value indexes its handler, and Deserialize looks up the incoming number and calls that
 * entry. Each instance handler passes m_middleware and the object from CallInterface to a public
 * static Call method. That method reads one value from the interface, writes it into a fixed-size
 * buffer and sends it back with RemoteProcedureCallResponse. A failure from the interface or from
 * the serializer ends the call early and becomes the returned status.
 */
using System;

namespace fidlgen.series_a.pc.model
{
  public class ICalibrationStub : fidl.Stub
  {
    /// <summary>
    /// An entry's position in this enum is its wire method number: CallRelease is 0, GetId 1 and so
    /// on up to GetStandardValue 11, and CountMethodId (12) sizes m_method. Inserting or moving an
    /// entry shifts every later number, so a caller still sending the old numbers would reach a
    /// different handler.
    /// </summary>
    private enum MethodId : byte
    {
      MethodIdCallRelease,
      MethodIdGetId,
      MethodIdGetName,
      MethodIdGetMethod,
      MethodIdGetTime,
      MethodIdGetQuickCalibrationOn,
      MethodIdGetLock,
      MethodIdGetCheckType,
      MethodIdGetCheckValue,
      MethodIdGetCheckDeviation,
      MethodIdGetStandardsNumber,
      MethodIdGetStandardValue,
      CountMethodId
    };

    public ICalibrationStub(fidl.Middleware middleware, ICalibration _interface):
      base(_interface,middleware)
    {
      // Slot 0 goes to CallStubRelease from fidl.Stub and slots 1 to 11 go to this class's
      // handlers. Every slot below CountMethodId is filled, so Deserialize never indexes a null
      // entry.
      m_method[(byte)MethodId.MethodIdCallRelease] = CallStubRelease;
      m_method[(byte)MethodId.MethodIdGetId] = GetId;
      m_method[(byte)MethodId.MethodIdGetName] = GetName;
      m_method[(byte)MethodId.MethodIdGetMethod] = GetMethod;
      m_method[(byte)MethodId.MethodIdGetTime] = GetTime;
      m_method[(byte)MethodId.MethodIdGetQuickCalibrationOn] = GetQuickCalibrationOn;
      m_method[(byte)MethodId.MethodIdGetLock] = GetLock;
      m_method[(byte)MethodId.MethodIdGetCheckType] = GetCheckType;
      m_method[(byte)MethodId.MethodIdGetCheckValue] = GetCheckValue;
      m_method[(byte)MethodId.MethodIdGetCheckDeviation] = GetCheckDeviation;
      m_method[(byte)MethodId.MethodIdGetStandardsNumber] = GetStandardsNumber;
      m_method[(byte)MethodId.MethodIdGetStandardValue] = GetStandardValue;
    }

    public override fidl.Status Deserialize(
        UInt64 context, Byte methodId, Byte[] data)
    {
      // methodId is a byte, so only the upper bound needs a check. For example, 11 runs
      // GetStandardValue, while any value from 12 to 255 returns InvalidMethod without touching
      // the interface.
      if (methodId < m_method.Length )
        return m_method[methodId](context, data);
      return fidl.Status.InvalidMethod;
    }

    /// <summary>
    /// Every entry in the table has this shape: it takes the request context and the request bytes
    /// and returns the status to report.
    /// </summary>
    public delegate fidl.Status delegateICalibrationStub(UInt64 context, Byte[] data);

    /// <summary>
    /// The length comes from CountMethodId, which ties the bound checked in Deserialize to the
    /// enum.
    /// </summary>
    readonly delegateICalibrationStub[] m_method =
        new delegateICalibrationStub[(byte)MethodId.CountMethodId];

    /// <summary>
    /// Being public and static, this method can run the same marshalling with any middleware and
    /// interface object, not only through a stub instance.
    /// </summary>
    public static fidl.Status CallGetId(
      fidl.Middleware middleware,
      ICalibration _interface,
      UInt64 context,
      Byte[] data
    )
    {
      UInt32 id = 0;
      Byte[] data_out;

      var status = _interface.GetId(
        out id
      );
      // A failing status from the interface is returned as-is, so this method sends no response
      // and the caller of Deserialize receives the error.
      if (status != fidl.Status.Ok)
        return status;

      // Four bytes hold exactly one UInt32.
      data_out = new byte[4];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      serializer.Serialize(id);
      // The serializer status is read after writing, so a failed write stops the method before any
      // Ok response goes out.
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      // The request's context goes back unchanged, together with Ok and the filled buffer.
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    public static fidl.Status CallGetName(
      fidl.Middleware middleware,
      ICalibration _interface,
      UInt64 context,
      Byte[] data
    )
    {
      // The out call replaces this array with the one the interface supplies. The reply buffer
      // below is a fixed 16 bytes, the same size as this initial array.
      Byte[] name = new Byte[16];
      Byte[] data_out;

      var status = _interface.GetName(
        out name
      );
      if (status != fidl.Status.Ok)
        return status;

      data_out = new byte[16];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      serializer.Serialize(name);
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    public static fidl.Status CallGetMethod(
      fidl.Middleware middleware,
      ICalibration _interface,
      UInt64 context,
      Byte[] data
    )
    {
      Method_t method = Method_t.None;
      Byte[] data_out;

      var status = _interface.GetMethod(
        out method
      );
      if (status != fidl.Status.Ok)
        return status;

      // The Method_t enum value is given a 4-byte slot in the reply.
      data_out = new byte[4];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      serializer.Serialize(method);
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    public static fidl.Status CallGetTime(
      fidl.Middleware middleware,
      ICalibration _interface,
      UInt64 context,
      Byte[] data
    )
    {
      UInt64 time = 0;
      Byte[] data_out;

      var status = _interface.GetTime(
        out time
      );
      if (status != fidl.Status.Ok)
        return status;

      // A UInt64 needs 8 bytes.
      data_out = new byte[8];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      serializer.Serialize(time);
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    public static fidl.Status CallGetQuickCalibrationOn(
      fidl.Middleware middleware,
      ICalibration _interface,
      UInt64 context,
      Byte[] data
    )
    {
      bool on = false;
      Byte[] data_out;

      var status = _interface.GetQuickCalibrationOn(
        out on
      );
      if (status != fidl.Status.Ok)
        return status;

      // A bool is written into a single byte.
      data_out = new byte[1];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      serializer.Serialize(on);
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    public static fidl.Status CallGetLock(
      fidl.Middleware middleware,
      ICalibration _interface,
      UInt64 context,
      Byte[] data
    )
    {
      bool locked = false;
      Byte[] data_out;

      var status = _interface.GetLock(
        out locked
      );
      if (status != fidl.Status.Ok)
        return status;

      data_out = new byte[1];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      serializer.Serialize(locked);
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    public static fidl.Status CallGetCheckType(
      fidl.Middleware middleware,
      ICalibration _interface,
      UInt64 context,
      Byte[] data
    )
    {
      CheckType_t _type = CheckType_t.None;
      Byte[] data_out;

      var status = _interface.GetCheckType(
        out _type
      );
      if (status != fidl.Status.Ok)
        return status;

      // The CheckType_t enum takes a 4-byte slot, like Method_t.
      data_out = new byte[4];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      serializer.Serialize(_type);
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    public static fidl.Status CallGetCheckValue(
      fidl.Middleware middleware,
      ICalibration _interface,
      UInt64 context,
      Byte[] data
    )
    {
      float value = 0;
      Byte[] data_out;

      var status = _interface.GetCheckValue(
        out value
      );
      if (status != fidl.Status.Ok)
        return status;

      // A float is 4 bytes.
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

    public static fidl.Status CallGetCheckDeviation(
      fidl.Middleware middleware,
      ICalibration _interface,
      UInt64 context,
      Byte[] data
    )
    {
      float value = 0;
      Byte[] data_out;

      var status = _interface.GetCheckDeviation(
        out value
      );
      if (status != fidl.Status.Ok)
        return status;

      // The deviation is a float and uses the same 4-byte reply as the check value.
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

    public static fidl.Status CallGetStandardsNumber(
      fidl.Middleware middleware,
      ICalibration _interface,
      UInt64 context,
      Byte[] data
    )
    {
      UInt32[] _out = new UInt32[2];
      Byte[] data_out;

      var status = _interface.GetStandardsNumber(
        out _out
      );
      if (status != fidl.Status.Ok)
        return status;

      // Two UInt32 entries take 2 × 4 = 8 bytes.
      data_out = new byte[8];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      serializer.Serialize(_out);
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    public static fidl.Status CallGetStandardValue(
      fidl.Middleware middleware,
      ICalibration _interface,
      UInt64 context,
      Byte[] data
    )
    {
      float[] _out = new float[4];
      Byte[] data_out;

      var status = _interface.GetStandardValue(
        out _out
      );
      if (status != fidl.Status.Ok)
        return status;

      // Four floats at 4 bytes each give 4 × 4 = 16 bytes.
      data_out = new byte[16];
      var serializer = new fidl.Serializer(
          ref data_out
      );
      serializer.Serialize(_out);
      status = serializer.GetStatus();
      if (status != fidl.Status.Ok)
        return status;
      return middleware.RemoteProcedureCallResponse(
        context, fidl.Status.Ok, data_out
      );
    }

    /// <summary>
    /// These instance handlers are the delegates stored in m_method. Each one supplies the stub's
    /// own middleware and interface and forwards to its static counterpart.
    /// </summary>
    fidl.Status GetId(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetId(m_middleware, CallInterface(), context, data);
    }

    fidl.Status GetName(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetName(m_middleware, CallInterface(), context, data);
    }

    fidl.Status GetMethod(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetMethod(m_middleware, CallInterface(), context, data);
    }

    fidl.Status GetTime(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetTime(m_middleware, CallInterface(), context, data);
    }

    fidl.Status GetQuickCalibrationOn(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetQuickCalibrationOn(m_middleware, CallInterface(), context, data);
    }

    fidl.Status GetLock(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetLock(m_middleware, CallInterface(), context, data);
    }

    fidl.Status GetCheckType(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetCheckType(m_middleware, CallInterface(), context, data);
    }

    fidl.Status GetCheckValue(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetCheckValue(m_middleware, CallInterface(), context, data);
    }

    fidl.Status GetCheckDeviation(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetCheckDeviation(m_middleware, CallInterface(), context, data);
    }

    fidl.Status GetStandardsNumber(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetStandardsNumber(m_middleware, CallInterface(), context, data);
    }

    fidl.Status GetStandardValue(
      UInt64 context,
      Byte[] data
    )
    {
      return CallGetStandardValue(m_middleware, CallInterface(), context, data);
    }

    /// <summary>
    /// Casts the base class's m_object to ICalibration. If m_object held another type, this cast
    /// would throw InvalidCastException.
    /// </summary>
    ICalibration CallInterface()
    {
      return (ICalibration)m_object;
    }
  };
}
