/*
 * Serves remote calls to a settings object by turning a one-byte method id into a call on an
 * ISettings implementation and sending back the single value it returns. The constructor fills a
 * table of handlers indexed by MethodId, and Deserialize uses the incoming id to pick one. Each
 * private handler forwards to a public static Call* method together with the stub's middleware and
 * implementation. The static method reads the value through an out parameter, writes it into a
 * buffer sized for that one value, and hands the bytes to the middleware as the reply for the
 * call's context. A failure status from the implementation or the serializer is returned at once,
 * and no reply is sent for that call.
 */
namespace fidlgen.series_a.pc.model {
public class ISettingsStub : fidlgen.fidl.Stub {

  /// <summary>
  /// Registers one handler per MethodId member before any call can arrive. The implementation and
  /// middleware are handed to the base class; m_middleware and m_object, used below, are not
  /// declared in this class, so they come from fidlgen.fidl.Stub. All 41 slots, ordinals 0 through
  /// 40, are assigned, so Deserialize never meets an empty entry for an id it accepts.
  /// </summary>
  public ISettingsStub(fidlgen.fidl.Middleware middleware, ISettings _interface) : base(_interface, middleware) {
    // Different Method Handling for each ordinal
    m_method[(byte)MethodId.MethodIdCallRelease] = new delegateISettingsStub(CallStubRelease);
    m_method[(byte)MethodId.MethodIdGetDeviceSerialNumber] = new delegateISettingsStub(GetDeviceSerialNumber);
    m_method[(byte)MethodId.MethodIdGetAcousticIndicationOn] = new delegateISettingsStub(GetAcousticIndicationOn);
    m_method[(byte)MethodId.MethodIdGetKeyPressIndicationOn] = new delegateISettingsStub(GetKeyPressIndicationOn);
    m_method[(byte)MethodId.MethodIdGetOpticalIndicationOn] = new delegateISettingsStub(GetOpticalIndicationOn);
    m_method[(byte)MethodId.MethodIdGetOpticalIndicationBrightness] = new delegateISettingsStub(GetOpticalIndicationBrightness);
    m_method[(byte)MethodId.MethodIdGetVibrationsOn] = new delegateISettingsStub(GetVibrationsOn);
    m_method[(byte)MethodId.MethodIdGetAutoDisplayRotationOn] = new delegateISettingsStub(GetAutoDisplayRotationOn);
    m_method[(byte)MethodId.MethodIdGetUSBConnectionMode] = new delegateISettingsStub(GetUSBConnectionMode);
    m_method[(byte)MethodId.MethodIdGetTimeFormat] = new delegateISettingsStub(GetTimeFormat);
    m_method[(byte)MethodId.MethodIdGetDateFormat] = new delegateISettingsStub(GetDateFormat);
    m_method[(byte)MethodId.MethodIdGetSwitchOffTimePen] = new delegateISettingsStub(GetSwitchOffTimePen);
    m_method[(byte)MethodId.MethodIdGetSwitchOffTimeUSBConnected] = new delegateISettingsStub(GetSwitchOffTimeUSBConnected);
    m_method[(byte)MethodId.MethodIdGetSwitchOffTimeDU] = new delegateISettingsStub(GetSwitchOffTimeDU);
    m_method[(byte)MethodId.MethodIdGetSwitchDimTimeDU] = new delegateISettingsStub(GetSwitchDimTimeDU);
    m_method[(byte)MethodId.MethodIdGetTerminologyType] = new delegateISettingsStub(GetTerminologyType);
    m_method[(byte)MethodId.MethodIdGetLanguage] = new delegateISettingsStub(GetLanguage);
    m_method[(byte)MethodId.MethodIdGetJobModeOn] = new delegateISettingsStub(GetJobModeOn);
    m_method[(byte)MethodId.MethodIdGetMasterKey] = new delegateISettingsStub(GetMasterKey);
    m_method[(byte)MethodId.MethodIdGetDisplayResolution] = new delegateISettingsStub(GetDisplayResolution);
    m_method[(byte)MethodId.MethodIdGetUnitTypeThickness] = new delegateISettingsStub(GetUnitTypeThickness);
    m_method[(byte)MethodId.MethodIdGetUnitTypeProfile] = new delegateISettingsStub(GetUnitTypeProfile);
    m_method[(byte)MethodId.MethodIdGetUnitTypeTemperature] = new delegateISettingsStub(GetUnitTypeTemperature);
    m_method[(byte)MethodId.MethodIdGetUnitTypeConductivity] = new delegateISettingsStub(GetUnitTypeConductivity);
    m_method[(byte)MethodId.MethodIdGetBrightnessType] = new delegateISettingsStub(GetBrightnessType);
    m_method[(byte)MethodId.MethodIdGetBrightnessOffice] = new delegateISettingsStub(GetBrightnessOffice);
    m_method[(byte)MethodId.MethodIdGetBrightnessSunlight] = new delegateISettingsStub(GetBrightnessSunlight);
    m_method[(byte)MethodId.MethodIdGetBrightnessNight] = new delegateISettingsStub(GetBrightnessNight);
    m_method[(byte)MethodId.MethodIdGetBrightnessDimmed] = new delegateISettingsStub(GetBrightnessDimmed);
    m_method[(byte)MethodId.MethodIdGetBatteryType] = new delegateISettingsStub(GetBatteryType);
    m_method[(byte)MethodId.MethodIdGetHidDataExport] = new delegateISettingsStub(GetHidDataExport);
    m_method[(byte)MethodId.MethodIdGetCloud] = new delegateISettingsStub(GetCloud);
    m_method[(byte)MethodId.MethodIdGetPrinter] = new delegateISettingsStub(GetPrinter);
    m_method[(byte)MethodId.MethodIdGetBluetoothKeyboard] = new delegateISettingsStub(GetBluetoothKeyboard);
    m_method[(byte)MethodId.MethodIdGetMasterKeyTemp] = new delegateISettingsStub(GetMasterKeyTemp);
    m_method[(byte)MethodId.MethodIdGetNumbersOfMeasurements] = new delegateISettingsStub(GetNumbersOfMeasurements);
    m_method[(byte)MethodId.MethodIdGetNumbersOfPeriods] = new delegateISettingsStub(GetNumbersOfPeriods);
    m_method[(byte)MethodId.MethodIdGetNetFrequency50Or60Hz] = new delegateISettingsStub(GetNetFrequency50Or60Hz);
    m_method[(byte)MethodId.MethodIdGetMagnaMeasurementFrequency] = new delegateISettingsStub(GetMagnaMeasurementFrequency);
    m_method[(byte)MethodId.MethodIdGetMagnaFineTune] = new delegateISettingsStub(GetMagnaFineTune);
    // This is the last real ordinal, 40. CountMethodId follows it, so adding a method needs both a
    // new enum member and a new line here, or its slot stays null.
    m_method[(byte)MethodId.MethodIdGetAccelerometerState] = new delegateISettingsStub(GetAccelerometerState);
  }

  /// <summary>
  /// Shape shared by every entry in m_method. It takes the call context, which addresses the reply,
  /// and the request bytes, and it returns the status that Deserialize passes back to its caller.
  /// </summary>
  public delegate fidlgen.fidl.Status delegateISettingsStub(ulong context, byte[] data);

  /// <summary>
  /// Equals 41, the number of real methods, because CountMethodId is the last member and numbering
  /// starts at 0. The same value sizes m_method and bounds the id check in Deserialize.
  /// </summary>
  const byte CountMethodId = (byte)MethodId.CountMethodId;
  /// <summary>
  /// Dispatch table indexed by method id. readonly fixes only the array reference; the constructor
  /// still writes each element after the array is created.
  /// </summary>
  readonly delegateISettingsStub[] m_method = new delegateISettingsStub[CountMethodId];
  /// <summary>
  /// Members take the values 0, 1, 2 and so on in declaration order, and each value is the id a
  /// caller must send. Inserting or reordering a member above CountMethodId shifts every later id,
  /// so callers would reach different handlers.
  /// </summary>
  private enum MethodId : byte {
    MethodIdCallRelease,
    MethodIdGetDeviceSerialNumber,
    MethodIdGetAcousticIndicationOn,
    MethodIdGetKeyPressIndicationOn,
    MethodIdGetOpticalIndicationOn,
    MethodIdGetOpticalIndicationBrightness,
    MethodIdGetVibrationsOn,
    MethodIdGetAutoDisplayRotationOn,
    MethodIdGetUSBConnectionMode,
    MethodIdGetTimeFormat,
    MethodIdGetDateFormat,
    MethodIdGetSwitchOffTimePen,
    MethodIdGetSwitchOffTimeUSBConnected,
    MethodIdGetSwitchOffTimeDU,
    MethodIdGetSwitchDimTimeDU,
    MethodIdGetTerminologyType,
    MethodIdGetLanguage,
    MethodIdGetJobModeOn,
    MethodIdGetMasterKey,
    MethodIdGetDisplayResolution,
    MethodIdGetUnitTypeThickness,
    MethodIdGetUnitTypeProfile,
    MethodIdGetUnitTypeTemperature,
    MethodIdGetUnitTypeConductivity,
    MethodIdGetBrightnessType,
    MethodIdGetBrightnessOffice,
    MethodIdGetBrightnessSunlight,
    MethodIdGetBrightnessNight,
    MethodIdGetBrightnessDimmed,
    MethodIdGetBatteryType,
    MethodIdGetHidDataExport,
    MethodIdGetCloud,
    MethodIdGetPrinter,
    MethodIdGetBluetoothKeyboard,
    MethodIdGetMasterKeyTemp,
    MethodIdGetNumbersOfMeasurements,
    MethodIdGetNumbersOfPeriods,
    MethodIdGetNetFrequency50Or60Hz,
    MethodIdGetMagnaMeasurementFrequency,
    MethodIdGetMagnaFineTune,
    MethodIdGetAccelerometerState,
    /// <summary>
    /// Sentinel, not a method: its value is the count of the members above it, and it has no
    /// handler in the table.
    /// </summary>
    CountMethodId,
  }

  /// <summary>
  /// Entry point for an incoming call. It returns the chosen handler's status: either the status of
  /// the middleware's reply call, or the first failure met before a reply was built.
  /// </summary>
  override public fidlgen.fidl.Status Deserialize(ulong context, byte methodId, byte[] data) {
    // methodId is a byte and so can never be negative, which makes this one comparison the whole
    // range check. For example, id 1 reaches GetDeviceSerialNumber, while 41 (equal to
    // CountMethodId) and every id up to 255 fall through to the rejection below.
    if (methodId < CountMethodId) {
      // Every index below CountMethodId was set by the constructor, so the delegate here is never
      // null for an id that passed the check.
      return m_method[methodId].Invoke(context, data);
    }
    // Out-of-range ids get this status and no handler runs, so nothing is sent through the
    // middleware for such a call.
    return fidlgen.fidl.Status.InvalidMethod;
  }

  /// <summary>
  /// Instance wrapper that supplies the stub's own middleware and implementation to the static
  /// call. Every private handler below repeats this pattern.
  /// </summary>
  private fidlgen.fidl.Status GetDeviceSerialNumber(ulong context, byte[] data) {
    return CallGetDeviceSerialNumber(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// Public and static, so the same serialize-and-reply step can run for any middleware and
  /// ISettings pair without a stub instance. The request bytes are passed through, but the getter
  /// takes no input.
  /// </summary>
  public static fidlgen.fidl.Status CallGetDeviceSerialNumber(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    uint out_id;
    // The implementation is asked first, and the out value is only read after an Ok status.
    fidlgen.fidl.Status retVal = _interface.GetDeviceSerialNumber(out out_id);
    // A failing getter's status goes straight back through Deserialize, and no response is sent
    // for this context.
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    // Four bytes hold one uint, the only value in this reply.
    byte[] _data = new byte[4];
    // The buffer is passed by ref, so the serializer works on this array, and _data is what goes
    // to the middleware afterwards.
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_id);
    // The serializer's result is checked separately from the getter's, so a failed write stops the
    // reply before the middleware sees the buffer.
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    // Reached only when both the getter and the write succeeded. The reply carries Ok and the
    // filled buffer, matched to the request by context, and the middleware's status becomes this
    // method's result.
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 2 to the static acoustic-indication call.
  /// </summary>
  private fidlgen.fidl.Status GetAcousticIndicationOn(ulong context, byte[] data) {
    return CallGetAcousticIndicationOn(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// Same steps as the serial number call but for a bool, so the reply buffer shrinks to one byte.
  /// </summary>
  public static fidlgen.fidl.Status CallGetAcousticIndicationOn(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    bool out_is_on;
    fidlgen.fidl.Status retVal = _interface.GetAcousticIndicationOn(out out_is_on);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    // A bool is written into a single byte here; all five on/off getters in this class use this
    // size.
    byte[] _data = new byte[1];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_is_on);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 3 to the key-press-indication call.
  /// </summary>
  private fidlgen.fidl.Status GetKeyPressIndicationOn(ulong context, byte[] data) {
    return CallGetKeyPressIndicationOn(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// Differs from the acoustic handler only in the ISettings method it calls. The error order is
  /// the same: getter status first, then serializer status.
  /// </summary>
  public static fidlgen.fidl.Status CallGetKeyPressIndicationOn(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    bool out_is_on;
    fidlgen.fidl.Status retVal = _interface.GetKeyPressIndicationOn(out out_is_on);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[1];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_is_on);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 4 to the optical-indication call.
  /// </summary>
  private fidlgen.fidl.Status GetOpticalIndicationOn(ulong context, byte[] data) {
    return CallGetOpticalIndicationOn(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is another one-byte bool reply. A false value is sent as a normal Ok reply, so only a
  /// non-Ok status signals failure.
  /// </summary>
  public static fidlgen.fidl.Status CallGetOpticalIndicationOn(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    bool out_is_on;
    fidlgen.fidl.Status retVal = _interface.GetOpticalIndicationOn(out out_is_on);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[1];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_is_on);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 5 to the brightness call.
  /// </summary>
  private fidlgen.fidl.Status GetOpticalIndicationBrightness(ulong context, byte[] data) {
    return CallGetOpticalIndicationBrightness(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// Brightness comes back as a signed int and goes out in a 4-byte buffer. This method does not
  /// check its range, so any int the implementation gives is serialized as is.
  /// </summary>
  public static fidlgen.fidl.Status CallGetOpticalIndicationBrightness(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    int out_optical_indication_brightness;
    fidlgen.fidl.Status retVal = _interface.GetOpticalIndicationBrightness(out out_optical_indication_brightness);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_optical_indication_brightness);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 6 to the vibrations call.
  /// </summary>
  private fidlgen.fidl.Status GetVibrationsOn(ulong context, byte[] data) {
    return CallGetVibrationsOn(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is a one-byte bool reply like the other on/off getters.
  /// </summary>
  public static fidlgen.fidl.Status CallGetVibrationsOn(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    bool out_is_on;
    fidlgen.fidl.Status retVal = _interface.GetVibrationsOn(out out_is_on);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[1];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_is_on);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 7 to the auto-rotation call.
  /// </summary>
  private fidlgen.fidl.Status GetAutoDisplayRotationOn(ulong context, byte[] data) {
    return CallGetAutoDisplayRotationOn(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is a bool reply. A getter failure returns before the one-byte buffer is allocated.
  /// </summary>
  public static fidlgen.fidl.Status CallGetAutoDisplayRotationOn(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    bool out_is_on;
    fidlgen.fidl.Status retVal = _interface.GetAutoDisplayRotationOn(out out_is_on);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[1];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_is_on);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 8 to the USB connection mode call.
  /// </summary>
  private fidlgen.fidl.Status GetUSBConnectionMode(ulong context, byte[] data) {
    return CallGetUSBConnectionMode(m_middleware, CallInterface(), context, data);
  }
  public static fidlgen.fidl.Status CallGetUSBConnectionMode(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    // C# requires the implementation to assign an out parameter, so the value serialized is
    // whatever it chose, not this initializer.
    USBConnectionMode_t out_usb_mode = USBConnectionMode_t.NoModeSet;
    fidlgen.fidl.Status retVal = _interface.GetUSBConnectionMode(out out_usb_mode);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    // The enum is written into the same 4-byte space used by the int replies.
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_usb_mode);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 9 to the time format call.
  /// </summary>
  private fidlgen.fidl.Status GetTimeFormat(ulong context, byte[] data) {
    return CallGetTimeFormat(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This follows the same enum path as the USB mode call: the initialized local is filled by the
  /// getter, then written into 4 bytes.
  /// </summary>
  public static fidlgen.fidl.Status CallGetTimeFormat(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    TimeFormat_t out_format = TimeFormat_t.TimeFormat24;
    fidlgen.fidl.Status retVal = _interface.GetTimeFormat(out out_format);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_format);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 10 to the date format call.
  /// </summary>
  private fidlgen.fidl.Status GetDateFormat(ulong context, byte[] data) {
    return CallGetDateFormat(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an enum reply. The DateFormatDDMMYY initializer is replaced by the implementation's
  /// out value before serialization.
  /// </summary>
  public static fidlgen.fidl.Status CallGetDateFormat(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    DateFormat_t out_format = DateFormat_t.DateFormatDDMMYY;
    fidlgen.fidl.Status retVal = _interface.GetDateFormat(out out_format);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_format);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 11 to the pen switch-off time call.
  /// </summary>
  private fidlgen.fidl.Status GetSwitchOffTimePen(ulong context, byte[] data) {
    return CallGetSwitchOffTimePen(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// The time is passed along as a plain int with no unit conversion or range check in this method.
  /// </summary>
  public static fidlgen.fidl.Status CallGetSwitchOffTimePen(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    int out_switch_off_time_pen;
    fidlgen.fidl.Status retVal = _interface.GetSwitchOffTimePen(out out_switch_off_time_pen);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_switch_off_time_pen);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 12 to the USB-connected switch-off time call.
  /// </summary>
  private fidlgen.fidl.Status GetSwitchOffTimeUSBConnected(ulong context, byte[] data) {
    return CallGetSwitchOffTimeUSBConnected(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an int reply built the same way as the pen switch-off time.
  /// </summary>
  public static fidlgen.fidl.Status CallGetSwitchOffTimeUSBConnected(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    int out_switch_off_time_usb;
    fidlgen.fidl.Status retVal = _interface.GetSwitchOffTimeUSBConnected(out out_switch_off_time_usb);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_switch_off_time_usb);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 13.
  /// </summary>
  private fidlgen.fidl.Status GetSwitchOffTimeDU(ulong context, byte[] data) {
    return CallGetSwitchOffTimeDU(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an int reply; a non-Ok status from either the getter or the serializer ends the call
  /// without a response.
  /// </summary>
  public static fidlgen.fidl.Status CallGetSwitchOffTimeDU(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    int out_switch_off_time_du;
    fidlgen.fidl.Status retVal = _interface.GetSwitchOffTimeDU(out out_switch_off_time_du);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_switch_off_time_du);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 14, the last of the four time getters.
  /// </summary>
  private fidlgen.fidl.Status GetSwitchDimTimeDU(ulong context, byte[] data) {
    return CallGetSwitchDimTimeDU(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// The dim time travels as a 4-byte int, like the three switch-off times before it.
  /// </summary>
  public static fidlgen.fidl.Status CallGetSwitchDimTimeDU(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    int out_switch_dim_time_du;
    fidlgen.fidl.Status retVal = _interface.GetSwitchDimTimeDU(out out_switch_dim_time_du);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_switch_dim_time_du);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 15 to the terminology call.
  /// </summary>
  private fidlgen.fidl.Status GetTerminologyType(ulong context, byte[] data) {
    return CallGetTerminologyType(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an enum reply in 4 bytes; the initializer only satisfies definite assignment rules.
  /// </summary>
  public static fidlgen.fidl.Status CallGetTerminologyType(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    Terminology_t out_terminology = Terminology_t.Industrial;
    fidlgen.fidl.Status retVal = _interface.GetTerminologyType(out out_terminology);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_terminology);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 16 to the language call.
  /// </summary>
  private fidlgen.fidl.Status GetLanguage(ulong context, byte[] data) {
    return CallGetLanguage(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an enum reply. German is only the initial value of the local; the implementation's
  /// choice replaces it.
  /// </summary>
  public static fidlgen.fidl.Status CallGetLanguage(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    Language_t out_language = Language_t.German;
    fidlgen.fidl.Status retVal = _interface.GetLanguage(out out_language);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_language);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 17 to the job mode call.
  /// </summary>
  private fidlgen.fidl.Status GetJobModeOn(ulong context, byte[] data) {
    return CallGetJobModeOn(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is a one-byte bool reply.
  /// </summary>
  public static fidlgen.fidl.Status CallGetJobModeOn(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    bool out_is_on;
    fidlgen.fidl.Status retVal = _interface.GetJobModeOn(out out_is_on);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[1];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_is_on);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 18.
  /// </summary>
  private fidlgen.fidl.Status GetMasterKey(ulong context, byte[] data) {
    return CallGetMasterKey(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// The value is read into an int and written as 4 bytes, with nothing else done to it here.
  /// </summary>
  public static fidlgen.fidl.Status CallGetMasterKey(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    int out_master_key_variable;
    fidlgen.fidl.Status retVal = _interface.GetMasterKey(out out_master_key_variable);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_master_key_variable);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 19 to the display resolution call.
  /// </summary>
  private fidlgen.fidl.Status GetDisplayResolution(ulong context, byte[] data) {
    return CallGetDisplayResolution(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an enum reply in a 4-byte buffer, built like the other enum getters.
  /// </summary>
  public static fidlgen.fidl.Status CallGetDisplayResolution(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    DisplayResolution_t out_display_resolution = DisplayResolution_t.Low;
    fidlgen.fidl.Status retVal = _interface.GetDisplayResolution(out out_display_resolution);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_display_resolution);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 20, the first of four unit getters.
  /// </summary>
  private fidlgen.fidl.Status GetUnitTypeThickness(ulong context, byte[] data) {
    return CallGetUnitTypeThickness(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// The four unit getters share Unit_t and the Unit_t.None initializer; only the ISettings method
  /// they call differs.
  /// </summary>
  public static fidlgen.fidl.Status CallGetUnitTypeThickness(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    Unit_t out_unit = Unit_t.None;
    fidlgen.fidl.Status retVal = _interface.GetUnitTypeThickness(out out_unit);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_unit);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 21.
  /// </summary>
  private fidlgen.fidl.Status GetUnitTypeProfile(ulong context, byte[] data) {
    return CallGetUnitTypeProfile(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is a Unit_t reply identical in shape to the thickness handler.
  /// </summary>
  public static fidlgen.fidl.Status CallGetUnitTypeProfile(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    Unit_t out_unit = Unit_t.None;
    fidlgen.fidl.Status retVal = _interface.GetUnitTypeProfile(out out_unit);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_unit);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 22.
  /// </summary>
  private fidlgen.fidl.Status GetUnitTypeTemperature(ulong context, byte[] data) {
    return CallGetUnitTypeTemperature(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is a Unit_t reply; a failure from the implementation is returned without serializing
  /// anything.
  /// </summary>
  public static fidlgen.fidl.Status CallGetUnitTypeTemperature(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    Unit_t out_unit = Unit_t.None;
    fidlgen.fidl.Status retVal = _interface.GetUnitTypeTemperature(out out_unit);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_unit);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 23, the last unit getter.
  /// </summary>
  private fidlgen.fidl.Status GetUnitTypeConductivity(ulong context, byte[] data) {
    return CallGetUnitTypeConductivity(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is a Unit_t reply in 4 bytes.
  /// </summary>
  public static fidlgen.fidl.Status CallGetUnitTypeConductivity(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    Unit_t out_unit = Unit_t.None;
    fidlgen.fidl.Status retVal = _interface.GetUnitTypeConductivity(out out_unit);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_unit);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 24 to the brightness type call.
  /// </summary>
  private fidlgen.fidl.Status GetBrightnessType(ulong context, byte[] data) {
    return CallGetBrightnessType(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This handler returns an enum, while the four handlers after it return int brightness levels.
  /// </summary>
  public static fidlgen.fidl.Status CallGetBrightnessType(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    BrightnessType_t out_brightness = BrightnessType_t.Office;
    fidlgen.fidl.Status retVal = _interface.GetBrightnessType(out out_brightness);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_brightness);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 25.
  /// </summary>
  private fidlgen.fidl.Status GetBrightnessOffice(ulong context, byte[] data) {
    return CallGetBrightnessOffice(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an int brightness reply; the value is not checked before it is written.
  /// </summary>
  public static fidlgen.fidl.Status CallGetBrightnessOffice(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    int out_brightness;
    fidlgen.fidl.Status retVal = _interface.GetBrightnessOffice(out out_brightness);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_brightness);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 26.
  /// </summary>
  private fidlgen.fidl.Status GetBrightnessSunlight(ulong context, byte[] data) {
    return CallGetBrightnessSunlight(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an int reply in 4 bytes, the same shape as the office handler.
  /// </summary>
  public static fidlgen.fidl.Status CallGetBrightnessSunlight(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    int out_brightness;
    fidlgen.fidl.Status retVal = _interface.GetBrightnessSunlight(out out_brightness);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_brightness);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 27.
  /// </summary>
  private fidlgen.fidl.Status GetBrightnessNight(ulong context, byte[] data) {
    return CallGetBrightnessNight(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an int reply; the getter status is checked before the value is used.
  /// </summary>
  public static fidlgen.fidl.Status CallGetBrightnessNight(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    int out_brightness;
    fidlgen.fidl.Status retVal = _interface.GetBrightnessNight(out out_brightness);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_brightness);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 28.
  /// </summary>
  private fidlgen.fidl.Status GetBrightnessDimmed(ulong context, byte[] data) {
    return CallGetBrightnessDimmed(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an int reply, the last of the four brightness levels.
  /// </summary>
  public static fidlgen.fidl.Status CallGetBrightnessDimmed(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    int out_brightness;
    fidlgen.fidl.Status retVal = _interface.GetBrightnessDimmed(out out_brightness);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_brightness);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 29 to the battery type call.
  /// </summary>
  private fidlgen.fidl.Status GetBatteryType(ulong context, byte[] data) {
    return CallGetBatteryType(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an enum reply in 4 bytes, with Alkaline only as the initial value.
  /// </summary>
  public static fidlgen.fidl.Status CallGetBatteryType(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    BatteryType_t out_batteryType = BatteryType_t.Alkaline;
    fidlgen.fidl.Status retVal = _interface.GetBatteryType(out out_batteryType);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_batteryType);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 30 to the call that returns an object rather than a value.
  /// </summary>
  private fidlgen.fidl.Status GetHidDataExport(ulong context, byte[] data) {
    return CallGetHidDataExport(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// The implementation returns another interface rather than a value, so the reply carries an
  /// object reference in an 8-byte buffer instead of 1 or 4.
  /// </summary>
  public static fidlgen.fidl.Status CallGetHidDataExport(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    IHIDDataExportSettings out_hidDataExportSettings;
    fidlgen.fidl.Status retVal = _interface.GetHidDataExport(out out_hidDataExportSettings);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[8];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    // Object references go through the static overload, which also takes the middleware, unlike
    // the instance overload used for values.
    fidlgen.fidl.Serializer.Serialize(_serializer, middleware, out_hidDataExportSettings);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 31.
  /// </summary>
  private fidlgen.fidl.Status GetCloud(ulong context, byte[] data) {
    return CallGetCloud(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an object-reference reply using the same 8-byte buffer and middleware-aware overload
  /// as the HID export handler.
  /// </summary>
  public static fidlgen.fidl.Status CallGetCloud(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    ICloudSettings out_cloud;
    fidlgen.fidl.Status retVal = _interface.GetCloud(out out_cloud);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[8];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    fidlgen.fidl.Serializer.Serialize(_serializer, middleware, out_cloud);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 32.
  /// </summary>
  private fidlgen.fidl.Status GetPrinter(ulong context, byte[] data) {
    return CallGetPrinter(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an object-reference reply; the serializer status is still checked, since writing a
  /// reference can fail like any other write.
  /// </summary>
  public static fidlgen.fidl.Status CallGetPrinter(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    IPrinterSettings out_printer;
    fidlgen.fidl.Status retVal = _interface.GetPrinter(out out_printer);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[8];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    fidlgen.fidl.Serializer.Serialize(_serializer, middleware, out_printer);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 33.
  /// </summary>
  private fidlgen.fidl.Status GetBluetoothKeyboard(ulong context, byte[] data) {
    return CallGetBluetoothKeyboard(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// Returns its result as an object reference, in the same 8-byte buffer with the middleware-aware
  /// overload as the printer handler.
  /// </summary>
  public static fidlgen.fidl.Status CallGetBluetoothKeyboard(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    IPrinterSettings out_bluetoothKeyboard;
    fidlgen.fidl.Status retVal = _interface.GetBluetoothKeyboard(out out_bluetoothKeyboard);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[8];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    fidlgen.fidl.Serializer.Serialize(_serializer, middleware, out_bluetoothKeyboard);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 34.
  /// </summary>
  private fidlgen.fidl.Status GetMasterKeyTemp(ulong context, byte[] data) {
    return CallGetMasterKeyTemp(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an int reply in 4 bytes.
  /// </summary>
  public static fidlgen.fidl.Status CallGetMasterKeyTemp(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    int out_masterKeyTemp;
    fidlgen.fidl.Status retVal = _interface.GetMasterKeyTemp(out out_masterKeyTemp);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_masterKeyTemp);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 35.
  /// </summary>
  private fidlgen.fidl.Status GetNumbersOfMeasurements(ulong context, byte[] data) {
    return CallGetNumbersOfMeasurements(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// The count is sent as a signed int; a zero or negative value would be serialized without any
  /// check here.
  /// </summary>
  public static fidlgen.fidl.Status CallGetNumbersOfMeasurements(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    int out_number;
    fidlgen.fidl.Status retVal = _interface.GetNumbersOfMeasurements(out out_number);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_number);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 36.
  /// </summary>
  private fidlgen.fidl.Status GetNumbersOfPeriods(ulong context, byte[] data) {
    return CallGetNumbersOfPeriods(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an int count reply, shaped the same as the measurements handler.
  /// </summary>
  public static fidlgen.fidl.Status CallGetNumbersOfPeriods(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    int out_number;
    fidlgen.fidl.Status retVal = _interface.GetNumbersOfPeriods(out out_number);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_number);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 37.
  /// </summary>
  private fidlgen.fidl.Status GetNetFrequency50Or60Hz(ulong context, byte[] data) {
    return CallGetNetFrequency50Or60Hz(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an enum reply in 4 bytes; NetFrequency50Hz is only the initial value of the local.
  /// </summary>
  public static fidlgen.fidl.Status CallGetNetFrequency50Or60Hz(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    NetFrequency50_60Hz_t out_netFrequency = NetFrequency50_60Hz_t.NetFrequency50Hz;
    fidlgen.fidl.Status retVal = _interface.GetNetFrequency50Or60Hz(out out_netFrequency);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_netFrequency);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 38.
  /// </summary>
  private fidlgen.fidl.Status GetMagnaMeasurementFrequency(ulong context, byte[] data) {
    return CallGetMagnaMeasurementFrequency(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an enum reply, built the same way as the net frequency handler.
  /// </summary>
  public static fidlgen.fidl.Status CallGetMagnaMeasurementFrequency(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    MagnaMeasurementFrequency_t out_measurementFrequency = MagnaMeasurementFrequency_t.measFreq165Hz;
    fidlgen.fidl.Status retVal = _interface.GetMagnaMeasurementFrequency(out out_measurementFrequency);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_measurementFrequency);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 39.
  /// </summary>
  private fidlgen.fidl.Status GetMagnaFineTune(ulong context, byte[] data) {
    return CallGetMagnaFineTune(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// Returns an int through a local named out_measurementFrequency, written into 4 bytes like the
  /// other int getters.
  /// </summary>
  public static fidlgen.fidl.Status CallGetMagnaFineTune(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    int out_measurementFrequency;
    fidlgen.fidl.Status retVal = _interface.GetMagnaFineTune(out out_measurementFrequency);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_measurementFrequency);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// Routes ordinal 40, the last entry in the table.
  /// </summary>
  private fidlgen.fidl.Status GetAccelerometerState(ulong context, byte[] data) {
    return CallGetAccelerometerState(m_middleware, CallInterface(), context, data);
  }
  /// <summary>
  /// This is an enum reply in 4 bytes; Portrait is only the initial value of the local.
  /// </summary>
  public static fidlgen.fidl.Status CallGetAccelerometerState(fidlgen.fidl.Middleware middleware, ISettings _interface, ulong context, byte[] data) {
    AccelerometerState_t out_state = AccelerometerState_t.Portrait;
    fidlgen.fidl.Status retVal = _interface.GetAccelerometerState(out out_state);
    if (retVal != fidlgen.fidl.Status.Ok) {
      return retVal;
    }
    byte[] _data = new byte[4];
    var _serializer = new fidlgen.fidl.Serializer(ref _data);
    _serializer.Serialize(out_state);
    fidlgen.fidl.Status re = _serializer.GetStatus();
    if (re != fidlgen.fidl.Status.Ok) {
      return re;
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, _data);
  }

  /// <summary>
  /// The constructor hands its ISettings to the base class, and this cast recovers that type from
  /// m_object on every call. If m_object held anything else, the cast would throw
  /// InvalidCastException instead of returning a status.
  /// </summary>
  private ISettings CallInterface() {
    return (ISettings)m_object;
  }
}
} // namespace fidlgen.series_a.pc.model
