/*
 * Server-side dispatch for three remote interfaces: each class takes an incoming call as a method
 * id plus payload, runs the matching getter on a local object and sends the result back through
 * the middleware. Each constructor fills a delegate table indexed by a byte-sized MethodId enum,
 * and Deserialize bounds-checks the id against CountMethodId before invoking that slot. Slot 0
 * goes to CallStubRelease from the Stub base. Other slots hold private wrappers that forward the
 * stored middleware and the cast object to a public static Call method, which serializes the
 * getter's out value and responds only if every step returned Ok.
 */
using fidlgen.fidl;

namespace fidlgen.series_a.pc.model
{
    /**
    Summary: - Stub class for the Interface IPen
    */
    public class IPenStub : Stub
    {	
        ///<summary>
		/// This is a constructor to create an instance of IPenStub
		///</summary>
        public IPenStub(fidlgen.fidl.Middleware middleware, IPen _interface) : base(_interface, middleware)
        {
        // Fills every slot of m_method, one per MethodId value from 0 to CountMethodId-1, so
        // Deserialize finds a handler for each id it accepts. Slot 0 takes CallStubRelease,
        // inherited from Stub; the others are the private wrappers below. The array already exists
        // here because field initializers run before the constructor body. Adding a method needs
        // both an enum entry placed before CountMethodId and an assignment here.
        m_method[(byte)MethodId.MethodIdCallRelease] = CallStubRelease;
            m_method[(byte)MethodId.MethodIdGetMeasurementUnitType] = GetMeasurementUnitType;
            m_method[(byte)MethodId.MethodIdGetCapabilityMap] = GetCapabilityMap;
            m_method[(byte)MethodId.MethodIdGetAirMode] = GetAirMode;
            
        }
        /// <summary>
        /// Summary: - This method dispatches the call with the given method id
        ///            to the handler registered for it
        ///
        /// Arguments:
        ///   - ulong context: Specifies the context of the call that the response is sent for
        ///
        ///   - byte methodId: Specifies the position in the array that points to the handler
        ///
        ///   - byte[] data: specifies the data of the call
        /// </summary>
        /// <returns>
        ///                 OK - If OK then the call succeeded
        ///             OTHERWISE ErrorCode - specifies the error if any
        /// </returns>
        public override Status Deserialize(ulong context, byte methodId, byte[] data)
        {
            // The id is a byte and so never negative, which makes this single upper-bound test
            // enough to keep the index inside m_method, whose length is CountMethodId. Example:
            // CountMethodId is 4, so ids 0 to 3 dispatch (2 reaches GetCapabilityMap) while 4 or
            // 255 fall through to InvalidMethod.
            if ((MethodId)methodId < MethodId.CountMethodId)
            {
                // The handler's status is handed back unchanged; a getter handler has already sent
                // its own response through the middleware before it returns Ok.
                return m_method [(byte)methodId](context, data);
            }

            // An out-of-range id runs no handler and sends no response from here; only the
            // returned status reports it.
            return Status.InvalidMethod;
        }
        /// <summary>
        /// Static, so it works with any middleware and IPen object passed in; the instance wrapper
        /// below passes the stub's own. Steps: call the getter, stop with its status if not Ok,
        /// serialize the out value into a 4-byte buffer, stop if the serializer reports an error,
        /// then send Status.Ok with the buffer for this context.
        /// </summary>
        public static Status CallGetMeasurementUnitType(fidlgen.fidl.Middleware middleware, IPen _interface, ulong context, byte[] data)
        {
            // The getter must assign its out argument, so this starting value is never the one
            // that gets sent.
            MeasurementUnitType_t type = MeasurementUnitType_t.Thickness;

            Status status = _interface.GetMeasurementUnitType( out type);
            if (status != Status.Ok)
            {
                // A failed getter's status goes back to the caller of Deserialize and
                // RemoteProcedureCallResponse is not reached, so no response leaves this method.
                return status;
            }

            // Four bytes hold the serialized enum; the Serializer is built over this array by
            // reference and this array is what gets sent.
            byte[] responseData = new byte[4];
            Serializer serializerResponse = new Serializer(ref responseData);
            serializerResponse.Serialize(type);
            
            // Serialization errors are read once, after writing, from the serializer's status
            // rather than from the Serialize call; a non-Ok status aborts before any response goes
            // out.
            status = serializerResponse.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }

            // The context received by Deserialize ties this response to the request it answers.
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
        }
        /// <summary>
        /// Same sequence as CallGetMeasurementUnitType, carrying the uint capability map instead of
        /// an enum.
        /// </summary>
        public static Status CallGetCapabilityMap(fidlgen.fidl.Middleware middleware, IPen _interface, ulong context, byte[] data)
        {
            uint map = 0;

            Status status = _interface.GetCapabilityMap( out map);
            if (status != Status.Ok)
            {
                return status;
            }

            // A uint fills exactly these 4 bytes.
            byte[] responseData = new byte[4];
            Serializer serializerResponse = new Serializer(ref responseData);
            serializerResponse.Serialize(map);
            
            status = serializerResponse.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }

            return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
        }
        /// <summary>
        /// Same sequence again, for the air mode enum, sent in a 4-byte buffer.
        /// </summary>
        public static Status CallGetAirMode(fidlgen.fidl.Middleware middleware, IPen _interface, ulong context, byte[] data)
        {
            AirMode_t mode = AirMode_t.Invalid;

            Status status = _interface.GetAirMode( out mode);
            if (status != Status.Ok)
            {
                return status;
            }

            byte[] responseData = new byte[4];
            Serializer serializerResponse = new Serializer(ref responseData);
            // The value overload of Serialize is used for enums; object results further down use
            // the generic overload with the middleware.
            serializerResponse.Serialize(mode);
            
            status = serializerResponse.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }

            return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
        }
        /// <summary>
        /// These instance wrappers match the delegateIPenStub signature so they can sit in
        /// m_method; each supplies m_middleware and the object from CallInterface and passes the
        /// context and payload through to the static method.
        /// </summary>
        private Status GetMeasurementUnitType(ulong context, byte[] data)
		{
            return CallGetMeasurementUnitType(m_middleware, CallInterface(), context, data);
        }
        private Status GetCapabilityMap(ulong context, byte[] data)
		{
            return CallGetCapabilityMap(m_middleware, CallInterface(), context, data);
        }
        private Status GetAirMode(ulong context, byte[] data)
		{
            return CallGetAirMode(m_middleware, CallInterface(), context, data);
        }

        /// <summary>
        /// It relies on the inherited m_object holding an IPen, as the constructor hands its IPen
        /// to the base; any other type makes the cast throw InvalidCastException.
        /// </summary>
        private IPen CallInterface()
		{
			return (IPen)m_object;
		}

        // Define the MethodId Collection (this must match to the FIDL interface)
        private enum MethodId : byte
        {
            /// <summary>
            /// Values are the wire method ids, numbered from 0 in declaration order, so inserting
            /// or reordering entries changes which handler a given id reaches. Example:
            /// MethodIdGetAirMode is 3. CountMethodId is not a method; it sizes m_method and is the
            /// bound Deserialize checks.
            /// </summary>
            MethodIdCallRelease = 0,
            MethodIdGetMeasurementUnitType,
            MethodIdGetCapabilityMap,
            MethodIdGetAirMode,
            CountMethodId
        };

        // Define code-generated collection of delegateIPenStub collection
        public delegate fidlgen.fidl.Status delegateIPenStub(ulong context, byte[] data);
        /// <summary>
        /// One handler per method id, indexed by the byte value of MethodId; readonly fixes the
        /// array reference, while its slots are set once in the constructor.
        /// </summary>
        readonly delegateIPenStub[] m_method = new delegateIPenStub[(byte)MethodId.CountMethodId]; 

    }

/**
Summary: - Stub class for the Interface IEnumPens
*/
public class IEnumPensStub : Stub
{	
	///<summary>
	/// This is a constructor to create an instance of IEnumPensStub
	///</summary>
	public IEnumPensStub(fidlgen.fidl.Middleware middleware, IEnumPens _interface) : base(_interface, middleware)
	{
	// Assigns all three slots, ids 0 to 2, matching CountMethodId of 3, so every id Deserialize
	// accepts has a handler.
	m_method[(byte)MethodId.MethodIdCallRelease] = CallStubRelease;
        m_method[(byte)MethodId.MethodIdNext] = Next;
        m_method[(byte)MethodId.MethodIdReset] = Reset;
        
	}
	/// <summary>
	/// Summary: - This method dispatches the call with the given method id
	///            to the handler registered for it
	///
	/// Arguments:
	///   - ulong context: Specifies the context of the call that the response is sent for
	///
	///   - byte methodId: Specifies the position in the array that points to the handler
	///
	///   - byte[] data: specifies the data of the call
	/// </summary>
	/// <returns>
	///                 OK - If OK then the call succeeded
	///             OTHERWISE ErrorCode - specifies the error if any
	/// </returns>
	public override Status Deserialize(ulong context, byte methodId, byte[] data)
	{
		// Example: ids 0, 1 and 2 dispatch to release, Next and Reset; 3 and above return
		// InvalidMethod without calling anything.
		if ((MethodId)methodId < MethodId.CountMethodId)
		{
			return m_method [(byte)methodId](context, data);
		}

		return Status.InvalidMethod;
	}
    /// <summary>
    /// Fetches the next pen from the enumerator and sends it back as an object reference rather
    /// than a plain value, using the same call, check, serialize, check, respond sequence.
    /// </summary>
    public static Status CallNext(fidlgen.fidl.Middleware middleware, IEnumPens _interface, ulong context, byte[] data)
    {
        // No initializer is needed because the out call must assign it before it is read.
        IPen pen;

        Status status = _interface.Next( out pen);
        if (status != Status.Ok)
        {
            return status;
        }

        // Eight bytes hold the serialized reference for the returned IPen; every object result in
        // this code uses this size.
        byte[] responseData = new byte[8];
        Serializer serializerResponse = new Serializer(ref responseData);
        // The generic overload takes the middleware together with the object, unlike the value
        // overloads used for enums and numbers.
        serializerResponse.Serialize<IPen>(middleware, pen);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        // Only reached when both the getter and the serializer returned Ok.
        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    /// <summary>
    /// Reset has no result, so there is no serializer step that could fail; after a successful call
    /// the response carries Status.Ok with null data instead of a buffer.
    /// </summary>
    public static Status CallReset(fidlgen.fidl.Middleware middleware, IEnumPens _interface, ulong context, byte[] data)
    {
        Status status = _interface.Reset();
        if (status != Status.Ok)
        {
            return status;
        }
        // A failed Reset returns its status above and sends nothing; success always answers with
        // an empty payload.
        return middleware.RemoteProcedureCallResponse(context, Status.Ok, null);
    }
    /// <summary>
    /// Wrappers matching delegateIEnumPensStub, bound into m_method by the constructor; each
    /// forwards the stored middleware and the cast enumerator.
    /// </summary>
    private Status Next(ulong context, byte[] data)
	{
            return CallNext(m_middleware, CallInterface(), context, data);
        }
    private Status Reset(ulong context, byte[] data)
	{
            return CallReset(m_middleware, CallInterface(), context, data);
        }

    /// <summary>
    /// Expects the inherited m_object to hold the IEnumPens given to the constructor; any other
    /// type makes the cast throw.
    /// </summary>
    private IEnumPens CallInterface()
	{
		return (IEnumPens)m_object;
	}

    // Define the MethodId Collection (this must match to the FIDL interface)
    private enum MethodId : byte
    {
            /// <summary>
            /// Ids 0 to 2 in declaration order; CountMethodId equals 3, sizing m_method and
            /// bounding Deserialize.
            /// </summary>
            MethodIdCallRelease = 0,
            MethodIdNext,
            MethodIdReset,
            CountMethodId
    };

    // Define code-generated collection of delegateIEnumPensStub collection
    public delegate fidlgen.fidl.Status delegateIEnumPensStub(ulong context, byte[] data);
    /// <summary>
    /// Three handler slots, one per MethodId value, all filled by the constructor.
    /// </summary>
    readonly delegateIEnumPensStub[] m_method = new delegateIEnumPensStub[(byte)MethodId.CountMethodId]; 

}

/**
Summary: - Stub class for the Interface IBatch
*/
public class IBatchStub : Stub
{	
	///<summary>
	/// This is a constructor to create an instance of IBatchStub
	///</summary>
	public IBatchStub(fidlgen.fidl.Middleware middleware, IBatch _interface) : base(_interface, middleware)
	{
	// Fills all 23 slots, ids 0 to 22, one line per MethodId entry in enum order; CountMethodId is
	// 23, so no accepted id is left without a handler.
	m_method[(byte)MethodId.MethodIdCallRelease] = CallStubRelease;
        m_method[(byte)MethodId.MethodIdGetVersionId] = GetVersionId;
        m_method[(byte)MethodId.MethodIdGetName] = GetName;
        m_method[(byte)MethodId.MethodIdGetPenId] = GetPenId;
        m_method[(byte)MethodId.MethodIdGetCalibration] = GetCalibration;
        m_method[(byte)MethodId.MethodIdGetMeasurementMode] = GetMeasurementMode;
        m_method[(byte)MethodId.MethodIdGetScanMeasurementMode] = GetScanMeasurementMode;
        m_method[(byte)MethodId.MethodIdGetScanMeasurementInterval] = GetScanMeasurementInterval;
        m_method[(byte)MethodId.MethodIdGetScanMeasurementNumbers] = GetScanMeasurementNumbers;
        m_method[(byte)MethodId.MethodIdGetDisplayResolution] = GetDisplayResolution;
        m_method[(byte)MethodId.MethodIdGetMeasurementTrigger] = GetMeasurementTrigger;
        m_method[(byte)MethodId.MethodIdGetSaveMeasurementsOn] = GetSaveMeasurementsOn;
        m_method[(byte)MethodId.MethodIdGetAirValueAcceptance] = GetAirValueAcceptance;
        m_method[(byte)MethodId.MethodIdGetDeleteReadingsAllowedOn] = GetDeleteReadingsAllowedOn;
        m_method[(byte)MethodId.MethodIdGetDeleteBatchAllowedOn] = GetDeleteBatchAllowedOn;
        m_method[(byte)MethodId.MethodIdGetMeasurementViewType] = GetMeasurementViewType;
        m_method[(byte)MethodId.MethodIdGetStatisticalValuesSetupMeasurement] = GetStatisticalValuesSetupMeasurement;
        m_method[(byte)MethodId.MethodIdGetStatisticalValuesSetupBatch] = GetStatisticalValuesSetupBatch;
        m_method[(byte)MethodId.MethodIdGetStatisticalValuesSetupBlock] = GetStatisticalValuesSetupBlock;
        m_method[(byte)MethodId.MethodIdGetMeasurementStorage] = GetMeasurementStorage;
        m_method[(byte)MethodId.MethodIdGetBatchTime] = GetBatchTime;
        m_method[(byte)MethodId.MethodIdGetApplicationData] = GetApplicationData;
        m_method[(byte)MethodId.MethodIdGetStatisticalValues] = GetStatisticalValues;
        
	}
	/// <summary>
	/// Summary: - This method dispatches the call with the given method id
	///            to the handler registered for it
	///
	/// Arguments:
	///   - ulong context: Specifies the context of the call that the response is sent for
	///
	///   - byte methodId: Specifies the position in the array that points to the handler
	///
	///   - byte[] data: specifies the data of the call
	/// </summary>
	/// <returns>
	///                 OK - If OK then the call succeeded
	///             OTHERWISE ErrorCode - specifies the error if any
	/// </returns>
	public override Status Deserialize(ulong context, byte methodId, byte[] data)
	{
		// Example: methodId 21 reaches GetApplicationData, 22 reaches GetStatisticalValues, and 23
		// or more returns InvalidMethod.
		if ((MethodId)methodId < MethodId.CountMethodId)
		{
			return m_method [(byte)methodId](context, data);
		}

		return Status.InvalidMethod;
	}
    /// <summary>
    /// The IBatch getters below share one sequence: call the getter, return a non-Ok status without
    /// responding, serialize the out value, check the serializer status, then respond with
    /// Status.Ok. They differ only in value type and buffer size: 4 bytes for int, uint, float and
    /// enums, 1 for bool, 8 for ulong and object references, 32 for the name.
    /// </summary>
    public static Status CallGetVersionId(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        int versionId = 0;

        Status status = _interface.GetVersionId( out versionId);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[4];
        Serializer serializerResponse = new Serializer(ref responseData);
        serializerResponse.Serialize(versionId);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    public static Status CallGetName(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        // The getter's out parameter replaces this 32-byte array, so its length here does not
        // bound what GetName returns.
        byte [] batchName = new byte[32];

        Status status = _interface.GetName( out batchName);
        if (status != Status.Ok)
        {
            return status;
        }

        // The response buffer is fixed at 32 bytes whatever length the returned array has; fitting
        // it is left to the Serializer, whose status is checked below.
        byte[] responseData = new byte[32];
        Serializer serializerResponse = new Serializer(ref responseData);
        serializerResponse.Serialize(batchName);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        // The name travels as raw bytes; no text encoding is applied here.
        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    public static Status CallGetPenId(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        uint penId = 0;

        Status status = _interface.GetPenId( out penId);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[4];
        Serializer serializerResponse = new Serializer(ref responseData);
        serializerResponse.Serialize(penId);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    /// <summary>
    /// Returns an ICalibration object, serialized with the middleware into 8 bytes like the other
    /// interface results.
    /// </summary>
    public static Status CallGetCalibration(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        ICalibration calibration;

        Status status = _interface.GetCalibration( out calibration);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[8];
        Serializer serializerResponse = new Serializer(ref responseData);
        serializerResponse.Serialize<ICalibration>(middleware, calibration);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    public static Status CallGetMeasurementMode(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        MeasurementMode_t mode = MeasurementMode_t.Standard;

        Status status = _interface.GetMeasurementMode( out mode);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[4];
        Serializer serializerResponse = new Serializer(ref responseData);
        // Enum results such as this mode use 4 bytes through the value overload.
        serializerResponse.Serialize(mode);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    public static Status CallGetScanMeasurementMode(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        ScanMeasurementMode_t mode = ScanMeasurementMode_t.Numbers;

        Status status = _interface.GetScanMeasurementMode( out mode);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[4];
        Serializer serializerResponse = new Serializer(ref responseData);
        serializerResponse.Serialize(mode);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    /// <summary>
    /// A float also fills exactly 4 bytes.
    /// </summary>
    public static Status CallGetScanMeasurementInterval(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        float interval = 0;

        Status status = _interface.GetScanMeasurementInterval( out interval);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[4];
        Serializer serializerResponse = new Serializer(ref responseData);
        serializerResponse.Serialize(interval);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    public static Status CallGetScanMeasurementNumbers(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        int number = 0;

        Status status = _interface.GetScanMeasurementNumbers( out number);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[4];
        Serializer serializerResponse = new Serializer(ref responseData);
        serializerResponse.Serialize(number);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    public static Status CallGetDisplayResolution(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        DisplayResolution_t rez = DisplayResolution_t.Low;

        Status status = _interface.GetDisplayResolution( out rez);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[4];
        Serializer serializerResponse = new Serializer(ref responseData);
        serializerResponse.Serialize(rez);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    public static Status CallGetMeasurementTrigger(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        MeasurementTrigger_t trigger = MeasurementTrigger_t.ByProbe;

        Status status = _interface.GetMeasurementTrigger( out trigger);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[4];
        Serializer serializerResponse = new Serializer(ref responseData);
        // Same 4-byte enum path as the other mode and type getters.
        serializerResponse.Serialize(trigger);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    /// <summary>
    /// A bool needs only a single byte of response buffer.
    /// </summary>
    public static Status CallGetSaveMeasurementsOn(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        bool flag = false;

        Status status = _interface.GetSaveMeasurementsOn( out flag);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[1];
        Serializer serializerResponse = new Serializer(ref responseData);
        serializerResponse.Serialize(flag);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    public static Status CallGetAirValueAcceptance(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        AirValueAcceptance_t value = AirValueAcceptance_t.DefinedByProbe;

        Status status = _interface.GetAirValueAcceptance( out value);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[4];
        Serializer serializerResponse = new Serializer(ref responseData);
        serializerResponse.Serialize(value);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    public static Status CallGetDeleteReadingsAllowedOn(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        bool allowed = false;

        Status status = _interface.GetDeleteReadingsAllowedOn( out allowed);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[1];
        Serializer serializerResponse = new Serializer(ref responseData);
        // Same 1-byte bool path as CallGetSaveMeasurementsOn.
        serializerResponse.Serialize(allowed);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    public static Status CallGetDeleteBatchAllowedOn(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        bool allowed = false;

        Status status = _interface.GetDeleteBatchAllowedOn( out allowed);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[1];
        Serializer serializerResponse = new Serializer(ref responseData);
        serializerResponse.Serialize(allowed);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    public static Status CallGetMeasurementViewType(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        MeasurementViewType_t viewType = MeasurementViewType_t.Simple;

        Status status = _interface.GetMeasurementViewType( out viewType);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[4];
        Serializer serializerResponse = new Serializer(ref responseData);
        serializerResponse.Serialize(viewType);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    /// <summary>
    /// Object result: the generic Serialize overload with the middleware writes it into 8 bytes.
    /// </summary>
    public static Status CallGetStatisticalValuesSetupMeasurement(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        IStatisticalValuesSetupMeasurement meas;

        Status status = _interface.GetStatisticalValuesSetupMeasurement( out meas);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[8];
        Serializer serializerResponse = new Serializer(ref responseData);
        // The middleware is passed alongside the object, as for every interface-typed result.
        serializerResponse.Serialize<IStatisticalValuesSetupMeasurement>(middleware, meas);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    public static Status CallGetStatisticalValuesSetupBatch(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        IStatisticalValuesSetupBatch batch;

        Status status = _interface.GetStatisticalValuesSetupBatch( out batch);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[8];
        Serializer serializerResponse = new Serializer(ref responseData);
        serializerResponse.Serialize<IStatisticalValuesSetupBatch>(middleware, batch);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    public static Status CallGetStatisticalValuesSetupBlock(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        IStatisticalValuesSetupBlock block;

        Status status = _interface.GetStatisticalValuesSetupBlock( out block);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[8];
        Serializer serializerResponse = new Serializer(ref responseData);
        serializerResponse.Serialize<IStatisticalValuesSetupBlock>(middleware, block);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    /// <summary>
    /// Another object result, sent the same way as the statistical setup objects.
    /// </summary>
    public static Status CallGetMeasurementStorage(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        IMeasurementStorage meas;

        Status status = _interface.GetMeasurementStorage( out meas);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[8];
        Serializer serializerResponse = new Serializer(ref responseData);
        serializerResponse.Serialize<IMeasurementStorage>(middleware, meas);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    /// <summary>
    /// A ulong needs the same 8 bytes as an object reference but goes through the value overload
    /// without the middleware.
    /// </summary>
    public static Status CallGetBatchTime(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        ulong time = 0;

        Status status = _interface.GetBatchTime( out time);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[8];
        Serializer serializerResponse = new Serializer(ref responseData);
        serializerResponse.Serialize(time);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    /// <summary>
    /// Object result sent as an 8-byte serialized reference.
    /// </summary>
    public static Status CallGetApplicationData(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        IApplicationData appData;

        Status status = _interface.GetApplicationData( out appData);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[8];
        Serializer serializerResponse = new Serializer(ref responseData);
        serializerResponse.Serialize<IApplicationData>(middleware, appData);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    /// <summary>
    /// The last getter, for id 22, follows the same object-result path.
    /// </summary>
    public static Status CallGetStatisticalValues(fidlgen.fidl.Middleware middleware, IBatch _interface, ulong context, byte[] data)
    {
        IStatisticalValues values;

        Status status = _interface.GetStatisticalValues( out values);
        if (status != Status.Ok)
        {
            return status;
        }

        byte[] responseData = new byte[8];
        Serializer serializerResponse = new Serializer(ref responseData);
        // Serialized with the middleware into the 8-byte buffer like the other interface results.
        serializerResponse.Serialize<IStatisticalValues>(middleware, values);
            
        status = serializerResponse.GetStatus();
        if (status != Status.Ok)
        {
            return status;
        }

        return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
    }
    /// <summary>
    /// Wrappers matching delegateIBatchStub, one per getter, each bound to its slot in the
    /// constructor; they supply m_middleware and the cast IBatch and forward context and payload
    /// unchanged.
    /// </summary>
    private Status GetVersionId(ulong context, byte[] data)
	{
            return CallGetVersionId(m_middleware, CallInterface(), context, data);
        }
    private Status GetName(ulong context, byte[] data)
	{
            return CallGetName(m_middleware, CallInterface(), context, data);
        }
    private Status GetPenId(ulong context, byte[] data)
	{
            return CallGetPenId(m_middleware, CallInterface(), context, data);
        }
    private Status GetCalibration(ulong context, byte[] data)
	{
            return CallGetCalibration(m_middleware, CallInterface(), context, data);
        }
    private Status GetMeasurementMode(ulong context, byte[] data)
	{
            return CallGetMeasurementMode(m_middleware, CallInterface(), context, data);
        }
    private Status GetScanMeasurementMode(ulong context, byte[] data)
	{
            return CallGetScanMeasurementMode(m_middleware, CallInterface(), context, data);
        }
    private Status GetScanMeasurementInterval(ulong context, byte[] data)
	{
            return CallGetScanMeasurementInterval(m_middleware, CallInterface(), context, data);
        }
    private Status GetScanMeasurementNumbers(ulong context, byte[] data)
	{
            return CallGetScanMeasurementNumbers(m_middleware, CallInterface(), context, data);
        }
    private Status GetDisplayResolution(ulong context, byte[] data)
	{
            return CallGetDisplayResolution(m_middleware, CallInterface(), context, data);
        }
    private Status GetMeasurementTrigger(ulong context, byte[] data)
	{
            return CallGetMeasurementTrigger(m_middleware, CallInterface(), context, data);
        }
    private Status GetSaveMeasurementsOn(ulong context, byte[] data)
	{
            return CallGetSaveMeasurementsOn(m_middleware, CallInterface(), context, data);
        }
    private Status GetAirValueAcceptance(ulong context, byte[] data)
	{
            return CallGetAirValueAcceptance(m_middleware, CallInterface(), context, data);
        }
    private Status GetDeleteReadingsAllowedOn(ulong context, byte[] data)
	{
            return CallGetDeleteReadingsAllowedOn(m_middleware, CallInterface(), context, data);
        }
    private Status GetDeleteBatchAllowedOn(ulong context, byte[] data)
	{
            return CallGetDeleteBatchAllowedOn(m_middleware, CallInterface(), context, data);
        }
    private Status GetMeasurementViewType(ulong context, byte[] data)
	{
            return CallGetMeasurementViewType(m_middleware, CallInterface(), context, data);
        }
    private Status GetStatisticalValuesSetupMeasurement(ulong context, byte[] data)
	{
            return CallGetStatisticalValuesSetupMeasurement(m_middleware, CallInterface(), context, data);
        }
    private Status GetStatisticalValuesSetupBatch(ulong context, byte[] data)
	{
            return CallGetStatisticalValuesSetupBatch(m_middleware, CallInterface(), context, data);
        }
    private Status GetStatisticalValuesSetupBlock(ulong context, byte[] data)
	{
            return CallGetStatisticalValuesSetupBlock(m_middleware, CallInterface(), context, data);
        }
    private Status GetMeasurementStorage(ulong context, byte[] data)
	{
            return CallGetMeasurementStorage(m_middleware, CallInterface(), context, data);
        }
    private Status GetBatchTime(ulong context, byte[] data)
	{
            return CallGetBatchTime(m_middleware, CallInterface(), context, data);
        }
    private Status GetApplicationData(ulong context, byte[] data)
	{
            return CallGetApplicationData(m_middleware, CallInterface(), context, data);
        }
    private Status GetStatisticalValues(ulong context, byte[] data)
	{
            // Last wrapper; it must stay paired with the MethodIdGetStatisticalValues slot
            // assigned in the constructor.
            return CallGetStatisticalValues(m_middleware, CallInterface(), context, data);
        }

    /// <summary>
    /// Expects the inherited m_object to hold the IBatch given to the constructor; any other type
    /// makes the cast throw.
    /// </summary>
    private IBatch CallInterface()
	{
		return (IBatch)m_object;
	}

    // Define the MethodId Collection (this must match to the FIDL interface)
    private enum MethodId : byte
    {
            /// <summary>
            /// Ids run from 0 to 22 in declaration order and must stay aligned with the caller's
            /// numbering; CountMethodId equals 23 and sizes m_method.
            /// </summary>
            MethodIdCallRelease = 0,
            MethodIdGetVersionId,
            MethodIdGetName,
            MethodIdGetPenId,
            MethodIdGetCalibration,
            MethodIdGetMeasurementMode,
            MethodIdGetScanMeasurementMode,
            MethodIdGetScanMeasurementInterval,
            MethodIdGetScanMeasurementNumbers,
            MethodIdGetDisplayResolution,
            MethodIdGetMeasurementTrigger,
            MethodIdGetSaveMeasurementsOn,
            MethodIdGetAirValueAcceptance,
            MethodIdGetDeleteReadingsAllowedOn,
            MethodIdGetDeleteBatchAllowedOn,
            MethodIdGetMeasurementViewType,
            MethodIdGetStatisticalValuesSetupMeasurement,
            MethodIdGetStatisticalValuesSetupBatch,
            MethodIdGetStatisticalValuesSetupBlock,
            MethodIdGetMeasurementStorage,
            MethodIdGetBatchTime,
            MethodIdGetApplicationData,
            MethodIdGetStatisticalValues,
            CountMethodId
    };

    // Define code-generated collection of delegateIBatchStub collection
    public delegate fidlgen.fidl.Status delegateIBatchStub(ulong context, byte[] data);
    /// <summary>
    /// Twenty-three handler slots indexed by MethodId, all assigned once in the constructor.
    /// </summary>
    readonly delegateIBatchStub[] m_method = new delegateIBatchStub[(byte)MethodId.CountMethodId]; 

}
}
