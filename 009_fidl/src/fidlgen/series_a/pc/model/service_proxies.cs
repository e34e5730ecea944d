/*
 * Client-side proxies that turn interface calls into remote procedure calls through a
 * fidl.Middleware, one proxy class per interface. Each public getter passes the inherited
 * middleware and object id to a private static Call method. That method sends the getter's byte
 * method id with no request payload, receives into a response buffer sized to the result's encoded
 * width, and deserializes one value into the out parameter. It returns the first non-Ok status
 * from either the transport or the deserializer. Method ids are numbered from 1 within each class,
 * so the same number names different methods in different proxies, and three proxies expose no
 * methods.
 */
using fidl = fidlgen.fidl;

namespace fidlgen.series_a.pc.model
{
  /// <summary>
  /// Proxy for process statistics: five getters, each reading a single float from a 4-byte
  /// response.
  /// </summary>
  public class IProcessStatisticsProxy : fidl.Proxy, IProcessStatistics, fidl.IObject
  {
    /// <summary>
    /// The base fidl.Proxy stores the middleware and object id as m_middleware and m_objectId,
    /// which every getter below reads; the object id selects which remote instance answers the
    /// calls.
    /// </summary>
    public IProcessStatisticsProxy(fidl.Middleware middleware, ulong objectId)
        : base(middleware, objectId) { }

    public fidl.Status GetX(out float _fidl_x)
    {
      // The Call helpers are static and take middleware, id and method id as parameters, so the
      // instance state is read only here in the public wrapper.
      return CallGetX(m_middleware, m_objectId, MethodId.MethodIdGetX, out _fidl_x);
    }

    public fidl.Status GetV(out float _fidl_v)
    {
      return CallGetV(m_middleware, m_objectId, MethodId.MethodIdGetV, out _fidl_v);
    }

    public fidl.Status GetCp(out float _fidl_cp)
    {
      return CallGetCp(m_middleware, m_objectId, MethodId.MethodIdGetCp, out _fidl_cp);
    }

    public fidl.Status GetLsl(out float _fidl_lsl)
    {
      return CallGetLsl(m_middleware, m_objectId, MethodId.MethodIdGetLsl, out _fidl_lsl);
    }

    public fidl.Status GetUsl(out float _fidl_usl)
    {
      return CallGetUsl(m_middleware, m_objectId, MethodId.MethodIdGetUsl, out _fidl_usl);
    }

    /// <summary>
    /// Shared shape of every Call method in this file: set the out value to a default, run the
    /// call, stop at the first failing status, then decode the response and check the
    /// deserializer's status.
    /// </summary>
    private static fidl.Status CallGetX(fidl.Middleware middleware, ulong objectId, MethodId methodId, out float _fidl_x)
    {
      // C# requires an out parameter to be assigned before any return, including the early failure
      // returns below, so a caller that gets a non-Ok status sees 0 here.
      _fidl_x = default(float);
      // The getter takes no arguments, so nothing is serialized for the request.
      byte[] requestPayload = null;
      // Four bytes is the encoded size of one float. The buffer goes by ref, so the middleware may
      // hand back a different array than this one.
      byte[] responsePayload = new byte[4ul];
      // MethodId has byte as its underlying type, so the cast is lossless; for GetX the byte sent
      // is 1.
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      // A transport failure is returned unchanged, and the response bytes are never decoded.
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      // Deserialize returns nothing here, so a decoding problem shows up only through GetStatus on
      // the next line.
      responseDeserializer.Deserialize(ref _fidl_x);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      // Reached only when both the call and the decode reported Ok.
      return fidl.Status.Ok;
    }

    /// <summary>
    /// Same sequence as CallGetX with method id 2; the response is again a 4-byte float.
    /// </summary>
    private static fidl.Status CallGetV(fidl.Middleware middleware, ulong objectId, MethodId methodId, out float _fidl_v)
    {
      _fidl_v = default(float);
      byte[] requestPayload = null;
      byte[] responsePayload = new byte[4ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      responseDeserializer.Deserialize(ref _fidl_v);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    /// <summary>
    /// Same sequence with method id 3 and a 4-byte float result.
    /// </summary>
    private static fidl.Status CallGetCp(fidl.Middleware middleware, ulong objectId, MethodId methodId, out float _fidl_cp)
    {
      _fidl_cp = default(float);
      byte[] requestPayload = null;
      byte[] responsePayload = new byte[4ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      responseDeserializer.Deserialize(ref _fidl_cp);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    /// <summary>
    /// Same sequence with method id 4 and a 4-byte float result.
    /// </summary>
    private static fidl.Status CallGetLsl(fidl.Middleware middleware, ulong objectId, MethodId methodId, out float _fidl_lsl)
    {
      _fidl_lsl = default(float);
      byte[] requestPayload = null;
      byte[] responsePayload = new byte[4ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      responseDeserializer.Deserialize(ref _fidl_lsl);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    /// <summary>
    /// Same sequence with method id 5 and a 4-byte float result.
    /// </summary>
    private static fidl.Status CallGetUsl(fidl.Middleware middleware, ulong objectId, MethodId methodId, out float _fidl_usl)
    {
      _fidl_usl = default(float);
      byte[] requestPayload = null;
      byte[] responsePayload = new byte[4ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      responseDeserializer.Deserialize(ref _fidl_usl);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    /// <summary>
    /// Wire ids for this interface only; the values are the bytes sent by RemoteProcedureCall.
    /// </summary>
    enum MethodId : byte
    {
      MethodIdGetX = 1,
      MethodIdGetV = 2,
      MethodIdGetCp = 3,
      MethodIdGetLsl = 4,
      MethodIdGetUsl = 5,
      /// <summary>
      /// One past the last real id: numbering starts at 1, so 5 methods give 6.
      /// </summary>
      CountMethodId = 6,
    };
  }

  /// <summary>
  /// Proxy for the latest calibration record: an int channel, a uint array index and a nested
  /// ICalibration object.
  /// </summary>
  public class ILatestCalibrationProxy : fidl.Proxy, ILatestCalibration, fidl.IObject
  {
    public ILatestCalibrationProxy(fidl.Middleware middleware, ulong objectId)
        : base(middleware, objectId) { }

    public fidl.Status GetChannel(out int _fidl_channel)
    {
      // Forwards the inherited middleware and object id with method id 1.
      return CallGetChannel(m_middleware, m_objectId, MethodId.MethodIdGetChannel, out _fidl_channel);
    }

    public fidl.Status GetArrayIndex(out uint _fidl_arrayIndex)
    {
      return CallGetArrayIndex(m_middleware, m_objectId, MethodId.MethodIdGetArrayIndex, out _fidl_arrayIndex);
    }

    public fidl.Status GetCalibration(out ICalibration _fidl_calibration)
    {
      return CallGetCalibration(m_middleware, m_objectId, MethodId.MethodIdGetCalibration, out _fidl_calibration);
    }

    /// <summary>
    /// A signed int channel is read from a 4-byte response, the same width as the float getters.
    /// </summary>
    private static fidl.Status CallGetChannel(fidl.Middleware middleware, ulong objectId, MethodId methodId, out int _fidl_channel)
    {
      _fidl_channel = default(int);
      byte[] requestPayload = null;
      byte[] responsePayload = new byte[4ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      responseDeserializer.Deserialize(ref _fidl_channel);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    /// <summary>
    /// The array index is unsigned and also occupies 4 bytes in the response.
    /// </summary>
    private static fidl.Status CallGetArrayIndex(fidl.Middleware middleware, ulong objectId, MethodId methodId, out uint _fidl_arrayIndex)
    {
      _fidl_arrayIndex = default(uint);
      byte[] requestPayload = null;
      byte[] responsePayload = new byte[4ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      responseDeserializer.Deserialize(ref _fidl_arrayIndex);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    /// <summary>
    /// Unlike the value getters, this one yields an interface instance rather than plain data, so
    /// it decodes through a different Deserialize overload.
    /// </summary>
    private static fidl.Status CallGetCalibration(fidl.Middleware middleware, ulong objectId, MethodId methodId, out ICalibration _fidl_calibration)
    {
      // For an interface type the default is null, and that is what the caller receives on any
      // failing status.
      _fidl_calibration = default(ICalibration);
      byte[] requestPayload = null;
      // The response holds 8 bytes, the same width as the ulong object id that the proxy
      // constructors take.
      byte[] responsePayload = new byte[8ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      // This static overload receives the middleware as well as the deserializer, which the
      // instance overloads used for plain values do not.
      fidl.Deserializer.Deserialize(responseDeserializer, middleware, ref _fidl_calibration);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    enum MethodId : byte
    {
      MethodIdGetChannel = 1,
      MethodIdGetArrayIndex = 2,
      MethodIdGetCalibration = 3,
      /// <summary>
      /// Three real methods numbered from 1, so the count value is 4.
      /// </summary>
      CountMethodId = 4,
    };
  }

  /// <summary>
  /// Proxy with no remote methods: only the constructor and an identity remain, and its enum has no
  /// ids below the count.
  /// </summary>
  public class IHIDDataExportSettingsProxy : fidl.Proxy, IHIDDataExportSettings, fidl.IObject
  {
    public IHIDDataExportSettingsProxy(fidl.Middleware middleware, ulong objectId)
        : base(middleware, objectId) { }

    enum MethodId : byte
    {
      /// <summary>
      /// A count of 1 with numbering from 1 means no method ids exist for this interface.
      /// </summary>
      CountMethodId = 1,
    };
  }

  /// <summary>
  /// Another method-less proxy with the same layout as IHIDDataExportSettingsProxy.
  /// </summary>
  public class ICloudSettingsProxy : fidl.Proxy, ICloudSettings, fidl.IObject
  {
    public ICloudSettingsProxy(fidl.Middleware middleware, ulong objectId)
        : base(middleware, objectId) { }

    enum MethodId : byte
    {
      CountMethodId = 1,
    };
  }

  /// <summary>
  /// Another method-less proxy, again holding only the middleware and object id given to its
  /// constructor.
  /// </summary>
  public class IPrinterSettingsProxy : fidl.Proxy, IPrinterSettings, fidl.IObject
  {
    public IPrinterSettingsProxy(fidl.Middleware middleware, ulong objectId)
        : base(middleware, objectId) { }

    enum MethodId : byte
    {
      CountMethodId = 1,
    };
  }

  /// <summary>
  /// Proxy for a single calibration: eleven getters returning scalars, enum-like values, a raw name
  /// buffer and two fixed-length arrays.
  /// </summary>
  public class ICalibrationProxy : fidl.Proxy, ICalibration, fidl.IObject
  {
    public ICalibrationProxy(fidl.Middleware middleware, ulong objectId)
        : base(middleware, objectId) { }

    public fidl.Status GetId(out uint _fidl_id)
    {
      return CallGetId(m_middleware, m_objectId, MethodId.MethodIdGetId, out _fidl_id);
    }

    /// <summary>
    /// The name comes back as raw bytes, not a string; any text decoding is left to the caller.
    /// </summary>
    public fidl.Status GetName(out byte[] _fidl_name)
    {
      return CallGetName(m_middleware, m_objectId, MethodId.MethodIdGetName, out _fidl_name);
    }

    public fidl.Status GetMethod(out Method_t _fidl_method)
    {
      return CallGetMethod(m_middleware, m_objectId, MethodId.MethodIdGetMethod, out _fidl_method);
    }

    public fidl.Status GetTime(out ulong _fidl_time)
    {
      return CallGetTime(m_middleware, m_objectId, MethodId.MethodIdGetTime, out _fidl_time);
    }

    public fidl.Status GetQuickCalibrationOn(out bool _fidl_quickCalibrationOn)
    {
      return CallGetQuickCalibrationOn(m_middleware, m_objectId, MethodId.MethodIdGetQuickCalibrationOn, out _fidl_quickCalibrationOn);
    }

    public fidl.Status GetLock(out bool _fidl_lock)
    {
      return CallGetLock(m_middleware, m_objectId, MethodId.MethodIdGetLock, out _fidl_lock);
    }

    public fidl.Status GetCheckType(out CheckType_t _fidl_checkType)
    {
      return CallGetCheckType(m_middleware, m_objectId, MethodId.MethodIdGetCheckType, out _fidl_checkType);
    }

    public fidl.Status GetCheckValue(out float _fidl_checkValue)
    {
      return CallGetCheckValue(m_middleware, m_objectId, MethodId.MethodIdGetCheckValue, out _fidl_checkValue);
    }

    public fidl.Status GetCheckDeviation(out float _fidl_checkDeviation)
    {
      return CallGetCheckDeviation(m_middleware, m_objectId, MethodId.MethodIdGetCheckDeviation, out _fidl_checkDeviation);
    }

    public fidl.Status GetStandardsNumber(out uint[] _fidl_standardsNumber)
    {
      return CallGetStandardsNumber(m_middleware, m_objectId, MethodId.MethodIdGetStandardsNumber, out _fidl_standardsNumber);
    }

    public fidl.Status GetStandardValue(out float[] _fidl_standardValue)
    {
      return CallGetStandardValue(m_middleware, m_objectId, MethodId.MethodIdGetStandardValue, out _fidl_standardValue);
    }

    private static fidl.Status CallGetId(fidl.Middleware middleware, ulong objectId, MethodId methodId, out uint _fidl_id)
    {
      _fidl_id = default(uint);
      byte[] requestPayload = null;
      byte[] responsePayload = new byte[4ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      responseDeserializer.Deserialize(ref _fidl_id);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    /// <summary>
    /// Unlike the scalar getters, the out array is allocated with its expected length before the
    /// call, so a failing status still yields a 16-element zeroed array rather than null.
    /// </summary>
    private static fidl.Status CallGetName(fidl.Middleware middleware, ulong objectId, MethodId methodId, out byte[] _fidl_name)
    {
      _fidl_name = new byte[16];
      byte[] requestPayload = null;
      // Sixteen bytes, one byte per element of the 16-element name array allocated above.
      byte[] responsePayload = new byte[16ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      // The pre-sized array is passed by ref, so the deserializer may fill it in place or replace
      // it.
      responseDeserializer.Deserialize(ref _fidl_name);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    /// <summary>
    /// Method_t is read from a 4-byte response.
    /// </summary>
    private static fidl.Status CallGetMethod(fidl.Middleware middleware, ulong objectId, MethodId methodId, out Method_t _fidl_method)
    {
      _fidl_method = default(Method_t);
      byte[] requestPayload = null;
      byte[] responsePayload = new byte[4ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      responseDeserializer.Deserialize(ref _fidl_method);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    /// <summary>
    /// The time is a ulong, so the response buffer is 8 bytes, twice the width of the float and
    /// uint getters.
    /// </summary>
    private static fidl.Status CallGetTime(fidl.Middleware middleware, ulong objectId, MethodId methodId, out ulong _fidl_time)
    {
      _fidl_time = default(ulong);
      byte[] requestPayload = null;
      byte[] responsePayload = new byte[8ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      responseDeserializer.Deserialize(ref _fidl_time);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    /// <summary>
    /// A bool is encoded in a single byte, so the response buffer has length 1.
    /// </summary>
    private static fidl.Status CallGetQuickCalibrationOn(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_quickCalibrationOn)
    {
      _fidl_quickCalibrationOn = default(bool);
      byte[] requestPayload = null;
      byte[] responsePayload = new byte[1ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      responseDeserializer.Deserialize(ref _fidl_quickCalibrationOn);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    /// <summary>
    /// Same 1-byte bool layout as CallGetQuickCalibrationOn, with method id 6.
    /// </summary>
    private static fidl.Status CallGetLock(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_lock)
    {
      _fidl_lock = default(bool);
      byte[] requestPayload = null;
      byte[] responsePayload = new byte[1ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      responseDeserializer.Deserialize(ref _fidl_lock);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    /// <summary>
    /// CheckType_t is read from a 4-byte response, like Method_t.
    /// </summary>
    private static fidl.Status CallGetCheckType(fidl.Middleware middleware, ulong objectId, MethodId methodId, out CheckType_t _fidl_checkType)
    {
      _fidl_checkType = default(CheckType_t);
      byte[] requestPayload = null;
      byte[] responsePayload = new byte[4ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      responseDeserializer.Deserialize(ref _fidl_checkType);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    /// <summary>
    /// Same 4-byte float pattern as the statistics getters, with method id 8.
    /// </summary>
    private static fidl.Status CallGetCheckValue(fidl.Middleware middleware, ulong objectId, MethodId methodId, out float _fidl_checkValue)
    {
      _fidl_checkValue = default(float);
      byte[] requestPayload = null;
      byte[] responsePayload = new byte[4ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      responseDeserializer.Deserialize(ref _fidl_checkValue);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    /// <summary>
    /// Same 4-byte float pattern, with method id 9.
    /// </summary>
    private static fidl.Status CallGetCheckDeviation(fidl.Middleware middleware, ulong objectId, MethodId methodId, out float _fidl_checkDeviation)
    {
      _fidl_checkDeviation = default(float);
      byte[] requestPayload = null;
      byte[] responsePayload = new byte[4ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      responseDeserializer.Deserialize(ref _fidl_checkDeviation);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    /// <summary>
    /// Fixed-length array result: two uint elements of 4 bytes each give the 8-byte buffer below.
    /// </summary>
    private static fidl.Status CallGetStandardsNumber(fidl.Middleware middleware, ulong objectId, MethodId methodId, out uint[] _fidl_standardsNumber)
    {
      // Allocated with 2 elements so a failed call still returns an array of that length.
      _fidl_standardsNumber = new uint[2];
      byte[] requestPayload = null;
      byte[] responsePayload = new byte[8ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      responseDeserializer.Deserialize(ref _fidl_standardsNumber);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    /// <summary>
    /// Four float elements of 4 bytes each, so 4 × 4 = 16 bytes of response.
    /// </summary>
    private static fidl.Status CallGetStandardValue(fidl.Middleware middleware, ulong objectId, MethodId methodId, out float[] _fidl_standardValue)
    {
      // Allocated with 4 elements up front, matching the 16-byte response buffer.
      _fidl_standardValue = new float[4];
      byte[] requestPayload = null;
      byte[] responsePayload = new byte[16ul];
      var _status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestPayload, ref responsePayload);
      if (_status != fidl.Status.Ok)
        return _status;
      var responseDeserializer = new fidl.Deserializer(responsePayload);
      responseDeserializer.Deserialize(ref _fidl_standardValue);
      _status = responseDeserializer.GetStatus();
      if (_status != fidl.Status.Ok)
        return _status;
      return fidl.Status.Ok;
    }

    /// <summary>
    /// Ids 1 to 11 match the order of the public getters above; renumbering them changes the byte
    /// each getter sends.
    /// </summary>
    enum MethodId : byte
    {
      MethodIdGetId = 1,
      MethodIdGetName = 2,
      MethodIdGetMethod = 3,
      MethodIdGetTime = 4,
      MethodIdGetQuickCalibrationOn = 5,
      MethodIdGetLock = 6,
      MethodIdGetCheckType = 7,
      MethodIdGetCheckValue = 8,
      MethodIdGetCheckDeviation = 9,
      MethodIdGetStandardsNumber = 10,
      MethodIdGetStandardValue = 11,
      /// <summary>
      /// Eleven real methods numbered from 1, so the count value is 12.
      /// </summary>
      CountMethodId = 12,
    };
  }
}
