/*
 * Serves one IMeasurementStorage object to remote callers. A request reaches Deserialize as a
 * method id byte plus a payload, and the id indexes a table of handlers that the constructor
 * fills. Each handler supplies the stub's middleware and interface object to a public static Call
 * method. That method reads any arguments, calls the interface, and serializes the out values into
 * a fixed-size buffer that goes back as the reply. A non-Ok status from the interface,
 * deserializer or serializer is returned to Deserialize's caller instead of a reply.
 */
namespace fidlgen.series_a.pc.model {
/// <summary>
/// Server-side dispatcher for one IMeasurementStorage object. The base Stub receives the object and
/// the middleware; handlers here read them back through CallInterface, which casts m_object, and
/// through m_middleware.
/// </summary>
public class IMeasurementStorageStub : fidlgen.fidl.Stub {

  /// <summary>
  /// Fills every slot of m_method, one per MethodId entry below CountMethodId, so Deserialize never
  /// reaches an empty slot for an id under the table length. Each slot holds a private instance
  /// method bound to this stub, so the table belongs to this instance only.
  /// </summary>
  public IMeasurementStorageStub(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface) : base(_interface, middleware) {
    // Each index comes from the enum cast to int, so the order of these assignments does not
    // matter; only the enum positions set the wire ids.
    m_method[(int)MethodId.MethodIdCallRelease] = CallStubRelease;
    m_method[(int)MethodId.MethodIdGetVersionId] = GetVersionId;
    m_method[(int)MethodId.MethodIdGetBatchType] = GetBatchType;
    m_method[(int)MethodId.MethodIdGetBlockSizeType] = GetBlockSizeType;
    m_method[(int)MethodId.MethodIdGetMeasurementUnitType] = GetMeasurementUnitType;
    m_method[(int)MethodId.MethodIdGetBlockSize] = GetBlockSize;
    m_method[(int)MethodId.MethodIdGetToleranceLimitCount] = GetToleranceLimitCount;
    m_method[(int)MethodId.MethodIdGetToleranceLimit] = GetToleranceLimit;
    m_method[(int)MethodId.MethodIdGetSspcPa2RestrictionLevel] = GetSspcPa2RestrictionLevel;
    m_method[(int)MethodId.MethodIdGetNdftLimit] = GetNdftLimit;
    m_method[(int)MethodId.MethodIdGetDftMaxLimit] = GetDftMaxLimit;
    m_method[(int)MethodId.MethodIdGetMeasurementsPerArea] = GetMeasurementsPerArea;
    m_method[(int)MethodId.MethodIdGetFreakControl] = GetFreakControl;
    m_method[(int)MethodId.MethodIdGetFreakControlDeviation] = GetFreakControlDeviation;
    m_method[(int)MethodId.MethodIdGetMeasurandCount] = GetMeasurandCount;
    m_method[(int)MethodId.MethodIdGetMeasureandInfo] = GetMeasureandInfo;
    m_method[(int)MethodId.MethodIdGetThicknessUnitType] = GetThicknessUnitType;
    m_method[(int)MethodId.MethodIdGetTemperatureUnitType] = GetTemperatureUnitType;
    m_method[(int)MethodId.MethodIdGetConductivityUnitType] = GetConductivityUnitType;
    m_method[(int)MethodId.MethodIdGetCustomUnitMultiplier] = GetCustomUnitMultiplier;
    m_method[(int)MethodId.MethodIdGetCustomUnitText] = GetCustomUnitText;
    m_method[(int)MethodId.MethodIdGetComment] = GetComment;
    m_method[(int)MethodId.MethodIdGetCustomReportName] = GetCustomReportName;
    m_method[(int)MethodId.MethodIdGetProductName] = GetProductName;
    m_method[(int)MethodId.MethodIdGetProductNumber] = GetProductNumber;
    m_method[(int)MethodId.MethodIdGetSspcPa2ReadingsPerSpot] = GetSspcPa2ReadingsPerSpot;
    m_method[(int)MethodId.MethodIdGetSspcPa2SpotsPerArea] = GetSspcPa2SpotsPerArea;
    m_method[(int)MethodId.MethodIdGetSspcPa2ToleranceLimitLower] = GetSspcPa2ToleranceLimitLower;
    m_method[(int)MethodId.MethodIdGetSspcPa2ToleranceLimitUpper] = GetSspcPa2ToleranceLimitUpper;
    m_method[(int)MethodId.MethodIdGetCountedAverageOn] = GetCountedAverageOn;
    m_method[(int)MethodId.MethodIdGetCountedAverageNumber] = GetCountedAverageNumber;
    m_method[(int)MethodId.MethodIdGetOffsetType] = GetOffsetType;
    m_method[(int)MethodId.MethodIdGetOffsetValue] = GetOffsetValue;
    m_method[(int)MethodId.MethodIdGetFoilForOffsetByMeasurement] = GetFoilForOffsetByMeasurement;
    m_method[(int)MethodId.MethodIdGetCurrentBlock] = GetCurrentBlock;
    m_method[(int)MethodId.MethodIdGetBlockCount] = GetBlockCount;
    m_method[(int)MethodId.MethodIdEnumBlocks] = EnumBlocks;
  }

  /// <summary>
  /// Entry point for one request: methodId is the raw byte from the caller and data is its argument
  /// payload. With 37 handlers, ids 0 through 36 dispatch: id 1 runs GetVersionId and id 36 runs
  /// EnumBlocks. Any id from 37 to 255 yields InvalidMethod without touching the interface.
  /// </summary>
  public override fidlgen.fidl.Status Deserialize(ulong context, byte methodId, byte[] data) {
    // methodId is a byte and cannot be negative, so comparing it with the table length is the only
    // bound needed before indexing.
    if (methodId < m_method.Length) {
      // The handler's status passes straight out, and context and data are handed on unchanged.
      return m_method[methodId](context, data);
    }
    // Unknown ids are reported only through this status; no handler runs.
    return fidlgen.fidl.Status.InvalidMethod;
  }

  /// <summary>
  /// Wire numbering of the interface's methods: each entry's value is its position starting at 0,
  /// and the type is byte to match Deserialize's methodId parameter. Inserting or reordering
  /// entries shifts every later id and breaks agreement with any peer using the current numbering.
  /// </summary>
  private enum MethodId : byte {
    MethodIdCallRelease,
    MethodIdGetVersionId,
    MethodIdGetBatchType,
    MethodIdGetBlockSizeType,
    MethodIdGetMeasurementUnitType,
    MethodIdGetBlockSize,
    MethodIdGetToleranceLimitCount,
    MethodIdGetToleranceLimit,
    MethodIdGetSspcPa2RestrictionLevel,
    MethodIdGetNdftLimit,
    MethodIdGetDftMaxLimit,
    MethodIdGetMeasurementsPerArea,
    MethodIdGetFreakControl,
    MethodIdGetFreakControlDeviation,
    MethodIdGetMeasurandCount,
    MethodIdGetMeasureandInfo,
    MethodIdGetThicknessUnitType,
    MethodIdGetTemperatureUnitType,
    MethodIdGetConductivityUnitType,
    MethodIdGetCustomUnitMultiplier,
    MethodIdGetCustomUnitText,
    MethodIdGetComment,
    MethodIdGetCustomReportName,
    MethodIdGetProductName,
    MethodIdGetProductNumber,
    MethodIdGetSspcPa2ReadingsPerSpot,
    MethodIdGetSspcPa2SpotsPerArea,
    MethodIdGetSspcPa2ToleranceLimitLower,
    MethodIdGetSspcPa2ToleranceLimitUpper,
    MethodIdGetCountedAverageOn,
    MethodIdGetCountedAverageNumber,
    MethodIdGetOffsetType,
    MethodIdGetOffsetValue,
    MethodIdGetFoilForOffsetByMeasurement,
    MethodIdGetCurrentBlock,
    MethodIdGetBlockCount,
    MethodIdEnumBlocks,
    /// <summary>
    /// Its value, 37, is the number of methods and sizes m_method. It is not a callable id:
    /// Deserialize rejects it because it equals the table length.
    /// </summary>
    CountMethodId // Note: Keep it as last entry
  }; // enum MethodId

  // Respond methods implemented by the interface.
  public static fidlgen.fidl.Status CallGetVersionId(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    // Pattern shared by every parameterless getter below. It calls the interface and stops with
    // its status if that is not Ok. It then serializes the single out value into a buffer sized
    // for it, checks the serializer's status, and sends the buffer as an Ok reply under the
    // caller's context. data is ignored because the request carries no arguments. The method is
    // public and static, so it can run with any middleware and interface, not only this stub's.
    int versionId = 0;
    // As an out argument, versionId must be assigned by the interface before a normal return, so
    // the initial 0 is replaced before it could be sent.
    var status = _interface.GetVersionId(out versionId);
    // On failure no reply is built here; the interface's status becomes what Deserialize returns.
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    // Four bytes hold the single int result.
    byte[] buffer = new byte[4];

    {
      // The buffer is passed by ref, so whatever array the serializer leaves in it is the one sent
      // at the end.
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(versionId);
      // The outcome of the writes is read once from the serializer after writing, not from each
      // Serialize call.
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    // The reply status is Ok because both the interface call and serialization succeeded; the
    // context handed to Deserialize goes back with it unchanged.
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }
 
  /// <summary>
  /// Same flow as CallGetVersionId with a BatchType_t result in a 4-byte buffer; Individual is only
  /// the placeholder the out call replaces.
  /// </summary>
  public static fidlgen.fidl.Status CallGetBatchType(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    BatchType_t type = BatchType_t.Individual;
    var status = _interface.GetBatchType(out type);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(type);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }
 
  /// <summary>
  /// Same flow for BlockSizeType_t; Free is replaced by the out call.
  /// </summary>
  public static fidlgen.fidl.Status CallGetBlockSizeType(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    BlockSizeType_t type = BlockSizeType_t.Free;
    var status = _interface.GetBlockSizeType(out type);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(type);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }
 
  /// <summary>
  /// Same flow for MeasurementUnitType_t; the initial Thickness value never reaches the reply.
  /// </summary>
  public static fidlgen.fidl.Status CallGetMeasurementUnitType(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    MeasurementUnitType_t type = MeasurementUnitType_t.Thickness;
    var status = _interface.GetMeasurementUnitType(out type);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(type);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }
 
  /// <summary>
  /// Sends the int from GetBlockSize in 4 bytes; data is unused.
  /// </summary>
  public static fidlgen.fidl.Status CallGetBlockSize(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    int blockSize = 0;
    var status = _interface.GetBlockSize(out blockSize);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(blockSize);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }
 
  /// <summary>
  /// Sends the uint count in 4 bytes. The count and the index read by CallGetToleranceLimit arrive
  /// as separate requests, and this stub keeps no state between them.
  /// </summary>
  public static fidlgen.fidl.Status CallGetToleranceLimitCount(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    uint count = 0;
    var status = _interface.GetToleranceLimitCount(out count);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(count);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// One of two handlers here that read arguments. The request payload carries a uint index, and
  /// the reply carries three values instead of one. Order of work: decode, call the interface,
  /// serialize, reply; a failure at any step ends the request with that step's status.
  /// </summary>
  public static fidlgen.fidl.Status CallGetToleranceLimit(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    uint index = 0;
    var limitType = ToleranceLimit_t.No;
    float low = 0;
    float high = 0;

    {
      // Reads from the start of data. The braces scope this status variable so the same name can
      // be reused for the serializer's status below.
      var deserializer = new fidlgen.fidl.Deserializer(data);
      // index is filled by ref. Any decoding failure is taken from GetStatus on the next line, not
      // from this call.
      deserializer.Deserialize(ref index);
      // A non-Ok result stops the request before the interface is called, so an undecoded index
      // never reaches GetToleranceLimit.
      var status = deserializer.GetStatus();
      if (status != fidlgen.fidl.Status.Ok) {
        return status;
      }
    }

    // The decoded index is passed as received; limitType, low and high come back through out
    // parameters.
    var s = _interface.GetToleranceLimit(index, out limitType, out low, out high);
    if (s != fidlgen.fidl.Status.Ok) {
      return s;
    }

    // Twelve bytes: limit type, low and high at four bytes each (4 + 4 + 4).
    byte[] buffer = new byte[12];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      // Write order is limit type, then low, then high. The peer must read the reply in the same
      // order; swapping two writes would swap the values it sees.
      serializer.Serialize(limitType);
      serializer.Serialize(low);
      serializer.Serialize(high);
      var status = serializer.GetStatus();
      if (status != fidlgen.fidl.Status.Ok) {
        return status;
      }
    }

    // Same reply path as the single-value getters.
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Same flow for SspcPa2RestrictionLevel_t; None is only the placeholder.
  /// </summary>
  public static fidlgen.fidl.Status CallGetSspcPa2RestrictionLevel(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    SspcPa2RestrictionLevel_t level = SspcPa2RestrictionLevel_t.None;
    var status = _interface.GetSspcPa2RestrictionLevel(out level);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(level);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the float from GetNdftLimit in 4 bytes.
  /// </summary>
  public static fidlgen.fidl.Status CallGetNdftLimit(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    float limit = 0;
    var status = _interface.GetNdftLimit(out limit);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(limit);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Same as CallGetNdftLimit, but for GetDftMaxLimit.
  /// </summary>
  public static fidlgen.fidl.Status CallGetDftMaxLimit(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    float limit = 0;
    var status = _interface.GetDftMaxLimit(out limit);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(limit);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the int from GetMeasurementsPerArea in 4 bytes.
  /// </summary>
  public static fidlgen.fidl.Status CallGetMeasurementsPerArea(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    int perArea = 0;
    var status = _interface.GetMeasurementsPerArea(out perArea);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(perArea);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the FreakControl_t result in a 4-byte buffer; No is replaced by the out call.
  /// </summary>
  public static fidlgen.fidl.Status CallGetFreakControl(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    FreakControl_t control = FreakControl_t.No; 
    var status = _interface.GetFreakControl(out control);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(control);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the float from GetFreakControlDeviation in 4 bytes.
  /// </summary>
  public static fidlgen.fidl.Status CallGetFreakControlDeviation(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    float deviation = 0;
    var status = _interface.GetFreakControlDeviation(out deviation);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(deviation);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the uint from GetMeasurandCount in 4 bytes. Like the tolerance limit count, it is
  /// fetched in a request separate from the indexed lookup.
  /// </summary>
  public static fidlgen.fidl.Status CallGetMeasurandCount(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    uint count = 0;
    var status = _interface.GetMeasurandCount(out count);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(count);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Second handler with an argument: it reads a uint index from the payload and replies with a
  /// MeasurandType_t and a Unit_t. The spelling GetMeasureandInfo is shared by the interface
  /// method, the enum entry and the wrapper, so all three must change together.
  /// </summary>
  public static fidlgen.fidl.Status CallGetMeasureandInfo(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    uint index = 0;
    MeasurandType_t type = MeasurandType_t.Thickness;
    Unit_t unit = Unit_t.None;

    {
      // Same decoding step as in CallGetToleranceLimit; a payload that fails to decode ends the
      // request here with the deserializer's status.
      var deserializer = new fidlgen.fidl.Deserializer(data);
      deserializer.Deserialize(ref index);
      var status = deserializer.GetStatus();
      if (status != fidlgen.fidl.Status.Ok) {
        return status;
      }
    }

    // If the interface reports a non-Ok status, it is returned at once and no partial reply is
    // built.
    var s = _interface.GetMeasureandInfo(index, out type, out unit);
    if (s != fidlgen.fidl.Status.Ok) {
      return s;
    }

    // Eight bytes for two values, type then unit.
    byte[] buffer = new byte[8];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      // The type is written before the unit, and the reader must follow this order.
      serializer.Serialize(type);
      serializer.Serialize(unit);
      var status = serializer.GetStatus();
      if (status != fidlgen.fidl.Status.Ok) {
        return status;
      }
    }

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the Unit_t for thickness in 4 bytes.
  /// </summary>
  public static fidlgen.fidl.Status CallGetThicknessUnitType(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    Unit_t unitType = Unit_t.None;
    var status = _interface.GetThicknessUnitType(out unitType);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(unitType);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the Unit_t for temperature; same wire shape as CallGetThicknessUnitType.
  /// </summary>
  public static fidlgen.fidl.Status CallGetTemperatureUnitType(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    Unit_t unitType = Unit_t.None;
    var status = _interface.GetTemperatureUnitType(out unitType);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(unitType);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the Unit_t for conductivity; same shape again.
  /// </summary>
  public static fidlgen.fidl.Status CallGetConductivityUnitType(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    Unit_t unitType = Unit_t.None;
    var status = _interface.GetConductivityUnitType(out unitType);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(unitType);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the float custom unit multiplier in 4 bytes.
  /// </summary>
  public static fidlgen.fidl.Status CallGetCustomUnitMultiplier(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    float multiplier = 0;
    var status = _interface.GetCustomUnitMultiplier(out multiplier);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(multiplier);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Text getter: the interface returns a byte array, and the reply is sent from a 32-byte buffer.
  /// The four text getters below follow exactly this path.
  /// </summary>
  public static fidlgen.fidl.Status CallGetCustomUnitText(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    byte[] text = new byte[32];
    // As an out argument, text ends up referring to whatever array the interface assigns.
    var status = _interface.GetCustomUnitText(out text);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    // The reply buffer is always allocated at 32 bytes, whatever the returned array's length.
    byte[] buffer = new byte[32];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      // The byte array goes to the serializer as it is; this stub does no conversion or trimming
      // of the text.
      serializer.Serialize(text);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Same text path as CallGetCustomUnitText, for GetComment.
  /// </summary>
  public static fidlgen.fidl.Status CallGetComment(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    byte[] text = new byte[32];
    var status = _interface.GetComment(out text);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[32];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(text);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Same text path, for GetCustomReportName.
  /// </summary>
  public static fidlgen.fidl.Status CallGetCustomReportName(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    byte[] text = new byte[32];
    var status = _interface.GetCustomReportName(out text);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[32];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(text);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Same text path, for GetProductName.
  /// </summary>
  public static fidlgen.fidl.Status CallGetProductName(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    byte[] text = new byte[32];
    var status = _interface.GetProductName(out text);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[32];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(text);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Same text path, for GetProductNumber; the value travels as bytes, not as a numeric type.
  /// </summary>
  public static fidlgen.fidl.Status CallGetProductNumber(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    byte[] text = new byte[32];
    var status = _interface.GetProductNumber(out text);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[32];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(text);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the int from GetSspcPa2ReadingsPerSpot in 4 bytes.
  /// </summary>
  public static fidlgen.fidl.Status CallGetSspcPa2ReadingsPerSpot(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    int perSpot = 0;
    var status = _interface.GetSspcPa2ReadingsPerSpot(out perSpot);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(perSpot);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the int from GetSspcPa2SpotsPerArea in 4 bytes.
  /// </summary>
  public static fidlgen.fidl.Status CallGetSspcPa2SpotsPerArea(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    int perArea = 0;
    var status = _interface.GetSspcPa2SpotsPerArea(out perArea);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(perArea);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the lower float limit. Lower and upper are separate requests here, unlike
  /// CallGetToleranceLimit, which returns both bounds in one reply.
  /// </summary>
  public static fidlgen.fidl.Status CallGetSspcPa2ToleranceLimitLower(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    float limit = 0.0f;
    var status = _interface.GetSspcPa2ToleranceLimitLower(out limit);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(limit);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the upper float limit in 4 bytes.
  /// </summary>
  public static fidlgen.fidl.Status CallGetSspcPa2ToleranceLimitUpper(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    float limit = 0;
    var status = _interface.GetSspcPa2ToleranceLimitUpper(out limit);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(limit);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the bool from GetCountedAverageOn.
  /// </summary>
  public static fidlgen.fidl.Status CallGetCountedAverageOn(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    bool on = false;
    var status = _interface.GetCountedAverageOn(out on);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    // One byte holds the bool, the only one-byte reply in this stub.
    byte[] buffer = new byte[1];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(on);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the int from GetCountedAverageNumber in 4 bytes.
  /// </summary>
  public static fidlgen.fidl.Status CallGetCountedAverageNumber(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    int number = 0;
    var status = _interface.GetCountedAverageNumber(out number);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(number);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the OffsetType_t result in 4 bytes; No is the placeholder.
  /// </summary>
  public static fidlgen.fidl.Status CallGetOffsetType(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    OffsetType_t type = OffsetType_t.No;
    var status = _interface.GetOffsetType(out type);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(type);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the float offset value in 4 bytes.
  /// </summary>
  public static fidlgen.fidl.Status CallGetOffsetValue(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    float offset = 0;
    var status = _interface.GetOffsetValue(out offset);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(offset);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the float from GetFoilForOffsetByMeasurement in 4 bytes.
  /// </summary>
  public static fidlgen.fidl.Status CallGetFoilForOffsetByMeasurement(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    float foil = 0;
    var status = _interface.GetFoilForOffsetByMeasurement(out foil);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(foil);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }
 
  /// <summary>
  /// Returns an object instead of a value: the interface hands out an IBlock, and the reply carries
  /// an encoded reference to it rather than its contents.
  /// </summary>
  public static fidlgen.fidl.Status CallGetCurrentBlock(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    // No initializer is needed, since the out call must assign block before a normal return.
    IBlock block;
    var status = _interface.GetCurrentBlock(out block);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    // Eight bytes are reserved for the encoded reference.
    byte[] buffer = new byte[8];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      // This generic overload takes the middleware as well as the object, unlike the plain
      // Serialize calls used for values.
      fidlgen.fidl.Serializer.Serialize<IBlock>(serializer, middleware, block);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Sends the uint block count in 4 bytes.
  /// </summary>
  public static fidlgen.fidl.Status CallGetBlockCount(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    uint count = 0;
    var status = _interface.GetBlockCount(out count);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[4];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      serializer.Serialize(count);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }
    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Like CallGetCurrentBlock, this returns an interface, here an IEnumBlocks, encoded as a
  /// reference in 8 bytes.
  /// </summary>
  public static fidlgen.fidl.Status CallEnumBlocks(fidlgen.fidl.Middleware middleware, IMeasurementStorage _interface, ulong context, byte[] data) {
    IEnumBlocks enumorator;
    var status = _interface.EnumBlocks(out enumorator);
    if (status != fidlgen.fidl.Status.Ok) {
      return status;
    }

    byte[] buffer = new byte[8];

    {
      var serializer = new fidlgen.fidl.Serializer(ref buffer);
      // Same generic serialization with the middleware as for IBlock.
      fidlgen.fidl.Serializer.Serialize<IEnumBlocks>(serializer, middleware, enumorator);
      var s = serializer.GetStatus();
      if (s != fidlgen.fidl.Status.Ok) {
        return s;
      }
    }

    return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, buffer);
  }

  /// <summary>
  /// Instance wrappers like this one adapt a static Call method to the (context, data) delegate
  /// shape stored in m_method. They supply this stub's middleware and interface object, so the
  /// static methods stay usable without a stub.
  /// </summary>
  private fidlgen.fidl.Status GetVersionId(ulong context, byte[] data) {
    return CallGetVersionId(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetBatchType(ulong context, byte[] data) {
    return CallGetBatchType(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetBlockSizeType(ulong context, byte[] data) {
    return CallGetBlockSizeType(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetMeasurementUnitType(ulong context, byte[] data) {
    return CallGetMeasurementUnitType(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetBlockSize(ulong context, byte[] data) {
    return CallGetBlockSize(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetToleranceLimitCount(ulong context, byte[] data) {
    return CallGetToleranceLimitCount(m_middleware, CallInterface(), context, data);
  }

  /// <summary>
  /// Wrapper for a handler that decodes an index; the payload passes through untouched.
  /// </summary>
  private fidlgen.fidl.Status GetToleranceLimit(ulong context, byte[] data) {
    return CallGetToleranceLimit(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetSspcPa2RestrictionLevel(ulong context, byte[] data) {
    return CallGetSspcPa2RestrictionLevel(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetNdftLimit(ulong context, byte[] data) {
    return CallGetNdftLimit(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetDftMaxLimit(ulong context, byte[] data) {
    return CallGetDftMaxLimit(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetMeasurementsPerArea(ulong context, byte[] data) {
    return CallGetMeasurementsPerArea(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetFreakControl(ulong context, byte[] data) {
    return CallGetFreakControl(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetFreakControlDeviation(ulong context, byte[] data) {
    return CallGetFreakControlDeviation(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetMeasurandCount(ulong context, byte[] data) {
    return CallGetMeasurandCount(m_middleware, CallInterface(), context, data);
  }

  /// <summary>
  /// Also passes the payload through for index decoding by the static handler.
  /// </summary>
  private fidlgen.fidl.Status GetMeasureandInfo(ulong context, byte[] data) {
    return CallGetMeasureandInfo(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetThicknessUnitType(ulong context, byte[] data) {
    return CallGetThicknessUnitType(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetTemperatureUnitType(ulong context, byte[] data) {
    return CallGetTemperatureUnitType(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetConductivityUnitType(ulong context, byte[] data) {
    return CallGetConductivityUnitType(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetCustomUnitMultiplier(ulong context, byte[] data) {
    return CallGetCustomUnitMultiplier(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetCustomUnitText(ulong context, byte[] data) {
    return CallGetCustomUnitText(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetComment(ulong context, byte[] data) {
    return CallGetComment(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetCustomReportName(ulong context, byte[] data) {
    return CallGetCustomReportName(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetProductName(ulong context, byte[] data) {
    return CallGetProductName(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetProductNumber(ulong context, byte[] data) {
    return CallGetProductNumber(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetSspcPa2ReadingsPerSpot(ulong context, byte[] data) {
    return CallGetSspcPa2ReadingsPerSpot(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetSspcPa2SpotsPerArea(ulong context, byte[] data) {
    return CallGetSspcPa2SpotsPerArea(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetSspcPa2ToleranceLimitLower(ulong context, byte[] data) {
    return CallGetSspcPa2ToleranceLimitLower(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetSspcPa2ToleranceLimitUpper(ulong context, byte[] data) {
    return CallGetSspcPa2ToleranceLimitUpper(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetCountedAverageOn(ulong context, byte[] data) {
    return CallGetCountedAverageOn(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetCountedAverageNumber(ulong context, byte[] data) {
    return CallGetCountedAverageNumber(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetOffsetType(ulong context, byte[] data) {
    return CallGetOffsetType(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetOffsetValue(ulong context, byte[] data) {
    return CallGetOffsetValue(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetFoilForOffsetByMeasurement(ulong context, byte[] data) {
    return CallGetFoilForOffsetByMeasurement(m_middleware, CallInterface(), context, data);
  }

  /// <summary>
  /// Wrappers for object-returning handlers pass the same m_middleware that the generic Serialize
  /// receives.
  /// </summary>
  private fidlgen.fidl.Status GetCurrentBlock(ulong context, byte[] data) {
    return CallGetCurrentBlock(m_middleware, CallInterface(), context, data);
  }

  private fidlgen.fidl.Status GetBlockCount(ulong context, byte[] data) {
    return CallGetBlockCount(m_middleware, CallInterface(), context, data);
  }

  /// <summary>
  /// Last wrapper; it fills the slot for MethodIdEnumBlocks, id 36.
  /// </summary>
  private fidlgen.fidl.Status EnumBlocks(ulong context, byte[] data) {
    return CallEnumBlocks(m_middleware, CallInterface(), context, data);
  }


  /// <summary>
  /// Casts the base's m_object on every call. The cast throws InvalidCastException if m_object is
  /// not an IMeasurementStorage.
  /// </summary>
  private IMeasurementStorage CallInterface() {
    return (IMeasurementStorage)m_object;
  }

  /// <summary>
  /// Shape every slot in m_method must have: context and payload in, status out.
  /// </summary>
  public delegate fidlgen.fidl.Status delegateIMeasurementStorageStub(ulong context, byte[] data);

  /// <summary>
  /// Sized by CountMethodId (37), so its Length is the bound Deserialize checks. As a field
  /// initializer it runs before the constructor body, so the array exists when the constructor
  /// fills it.
  /// </summary>
  private readonly delegateIMeasurementStorageStub[] m_method = new delegateIMeasurementStorageStub[(int)MethodId.CountMethodId];
}
}
