/*
 * Serves an IStatisticalValuesSetupMeasurement implementation over the middleware by turning an
 * incoming method byte into a call on it. Deserialize uses the byte as an index into m_method.
 * Each slot holds a private wrapper that takes m_middleware and the cast m_object and passes them
 * to a static Call* method. That method reads one boolean from the interface, serializes it after
 * a one-byte header and replies through RemoteProcedureCallResponse with the caller's context. The
 * enum values, the array size and the constructor assignments must stay aligned, or a method byte
 * reaches the wrong handler or an empty slot.
 */
using fidlgen.fidl;
namespace fidlgen { namespace series_a { namespace pc { namespace model {
public class IStatisticalValuesSetupMeasurementStub : fidlgen.fidl.Stub
{
	/// <summary>
	/// Each value is both the method byte received by Deserialize and the index of its handler in
	/// m_method. The byte backing matches the methodId parameter, so there can be at most 256 ids,
	/// and CountMethodId has to stay last because it is a count rather than a method.
	/// </summary>
	private enum MethodId : byte
	{
		MethodIdCallRelease = 0,
		MethodIdGetShowMeanValue = 1,
		MethodIdGetShowNumbers = 2,
		MethodIdGetShowLowestValue = 3,
		MethodIdGetShowHighestValue = 4,
		MethodIdGetShowStandardDeviation = 5,
		MethodIdGetShowRange = 6,
		MethodIdGetShowVariationCoefficient = 7,
		MethodIdGetShowNumbersBelowLowerLimit = 8,
		MethodIdGetShowNumbersAboveUpperLimit = 9,
		MethodIdGetShowBlockNumber = 10,
		MethodIdGetShowBlockName = 11,
		MethodIdGetShowBatchName = 12,
		MethodIdGetShowJobName = 13,
		MethodIdGetShowJobInfo1 = 14,
		MethodIdGetShowJobInfo2 = 15,
		MethodIdGetShowJobInfo3 = 16,
		MethodIdGetShowNdftLimit = 17,
		MethodIdGetShowDftMaxLimit = 18,
		MethodIdGetShowPercentAboveNdft = 19,
		MethodIdGetShowImoPassFailInformation = 20,
		/// <summary>
		/// Sizes m_method, so it must be one more than the highest real id: ids 0 through 20 give
		/// 21 slots. A new id inserted below it shifts this count and needs a matching assignment
		/// in the constructor.
		/// </summary>
		CountMethodId = 21,
	}
	/// <summary>
	/// Common signature for every slot in m_method. The context is handed back to the middleware
	/// with the reply so the response can be matched to its request.
	/// </summary>
	public delegate Status delegateIStatisticalValuesSetupMeasurementStub(ulong context, byte[] data);
	/// <summary>
	/// The readonly field fixes the array reference, but the slots are still filled one by one in
	/// the constructor. A slot that is never assigned stays null, and Deserialize invoking it would
	/// throw NullReferenceException instead of returning a Status.
	/// </summary>
	private readonly delegateIStatisticalValuesSetupMeasurementStub[] m_method = new delegateIStatisticalValuesSetupMeasurementStub[(int)MethodId.CountMethodId];
	/// <summary>
	/// The base constructor receives the implementation and the middleware before this body runs,
	/// so m_object and m_middleware are in place before any handler can be called.
	/// </summary>
	public IStatisticalValuesSetupMeasurementStub(Middleware middleware, IStatisticalValuesSetupMeasurement _interface) : base(_interface, middleware)
	{
		// Id 0 is bound to CallStubRelease rather than to a getter wrapper, so it does not follow
		// the read-and-reply sequence of the other ids.
		m_method[(int)MethodId.MethodIdCallRelease] = CallStubRelease;
		m_method[(int)MethodId.MethodIdGetShowMeanValue] = GetShowMeanValue;
		m_method[(int)MethodId.MethodIdGetShowNumbers] = GetShowNumbers;
		m_method[(int)MethodId.MethodIdGetShowLowestValue] = GetShowLowestValue;
		m_method[(int)MethodId.MethodIdGetShowHighestValue] = GetShowHighestValue;
		m_method[(int)MethodId.MethodIdGetShowStandardDeviation] = GetShowStandardDeviation;
		m_method[(int)MethodId.MethodIdGetShowRange] = GetShowRange;
		m_method[(int)MethodId.MethodIdGetShowVariationCoefficient] = GetShowVariationCoefficient;
		m_method[(int)MethodId.MethodIdGetShowNumbersBelowLowerLimit] = GetShowNumbersBelowLowerLimit;
		m_method[(int)MethodId.MethodIdGetShowNumbersAboveUpperLimit] = GetShowNumbersAboveUpperLimit;
		m_method[(int)MethodId.MethodIdGetShowBlockNumber] = GetShowBlockNumber;
		m_method[(int)MethodId.MethodIdGetShowBlockName] = GetShowBlockName;
		m_method[(int)MethodId.MethodIdGetShowBatchName] = GetShowBatchName;
		m_method[(int)MethodId.MethodIdGetShowJobName] = GetShowJobName;
		m_method[(int)MethodId.MethodIdGetShowJobInfo1] = GetShowJobInfo1;
		m_method[(int)MethodId.MethodIdGetShowJobInfo2] = GetShowJobInfo2;
		m_method[(int)MethodId.MethodIdGetShowJobInfo3] = GetShowJobInfo3;
		m_method[(int)MethodId.MethodIdGetShowNdftLimit] = GetShowNdftLimit;
		m_method[(int)MethodId.MethodIdGetShowDftMaxLimit] = GetShowDftMaxLimit;
		m_method[(int)MethodId.MethodIdGetShowPercentAboveNdft] = GetShowPercentAboveNdft;
		m_method[(int)MethodId.MethodIdGetShowImoPassFailInformation] = GetShowImoPassFailInformation;
	}

	/// <summary>
	/// Dispatches one incoming call. For example, methodId 20 runs GetShowImoPassFailInformation,
	/// while 21 or higher fails the bounds check. Because methodId is a byte, it can never be
	/// negative, so only the upper bound needs checking.
	/// </summary>
	public override Status Deserialize(ulong context, byte methodId, byte[] data)
	{
		// Length is 21 here, so the cast to byte is exact. The comparison is against the array
		// length rather than the enum, so the array size alone decides which ids are accepted.
		if (methodId < (byte)m_method.Length)
		{
			// Whatever Status the handler returns, including a getter or serializer error, goes
			// back to the caller unchanged.
			return m_method[methodId](context, data);
		}

		// An out-of-range id runs no handler, so no reply is sent from this path; the caller only
		// gets the status.
		return Status.InvalidMethod;
	}

	/// <summary>
	/// Static, so the caller supplies both the middleware and the implementation; the private
	/// wrapper below passes the stub's own. The steps run in a fixed order: getter, serialize,
	/// check, reply. Any failure returns early, so a reply is sent only when all steps succeed.
	/// </summary>
	public static Status CallGetShowMeanValue(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showMeanValue = default(bool);

		// A failing getter returns its own status right away. RemoteProcedureCallResponse is never
		// reached, so the middleware sends no reply from this method.
		Status status = _interface.GetShowMeanValue(out showMeanValue);
		if (status != Status.Ok)
		{
			return status;
		}

		// The buffer starts at exactly the header length. The serializer writes the value after
		// that one byte, and nothing here sets the header byte itself.
		byte[] response = new byte[1]; // 1 is the size of the header.
		// Passing by ref lets the serializer reassign response. Whatever array the variable holds
		// after serializing is what gets sent.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showMeanValue);
		// The serialization result is read as a separate status after Serialize. Checking it
		// before the reply keeps a buffer from a failed serialization from going to the
		// middleware.
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		// Status.Ok is sent explicitly because both error paths have already returned. The
		// method's result is then whatever status the middleware reports for sending the reply.
		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 2 with the same getter, serialize and reply steps. The flag from GetShowNumbers
	/// is the only value written after the header.
	/// </summary>
	public static Status CallGetShowNumbers(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showNumber = default(bool);

		Status status = _interface.GetShowNumbers(out showNumber);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showNumber);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 3: the flag from GetShowLowestValue is serialized and sent, or the getter's error
	/// status is returned with no reply.
	/// </summary>
	public static Status CallGetShowLowestValue(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showLowest = default(bool);

		Status status = _interface.GetShowLowestValue(out showLowest);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showLowest);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 4: the GetShowHighestValue result goes into the same one-byte-header buffer
	/// before the reply.
	/// </summary>
	public static Status CallGetShowHighestValue(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showHighest = default(bool);

		Status status = _interface.GetShowHighestValue(out showHighest);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showHighest);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 5 for GetShowStandardDeviation. A failure from the getter or from the serializer
	/// ends the call without a reply.
	/// </summary>
	public static Status CallGetShowStandardDeviation(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showStandardDeviation = default(bool);

		Status status = _interface.GetShowStandardDeviation(out showStandardDeviation);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showStandardDeviation);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 6: the GetShowRange flag is replied with Status.Ok only after both status checks
	/// pass.
	/// </summary>
	public static Status CallGetShowRange(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showRange = default(bool);

		Status status = _interface.GetShowRange(out showRange);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showRange);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 7 for GetShowVariationCoefficient, using the same header-plus-bool layout as
	/// every other getter here.
	/// </summary>
	public static Status CallGetShowVariationCoefficient(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showVariationCoefficient = default(bool);

		Status status = _interface.GetShowVariationCoefficient(out showVariationCoefficient);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showVariationCoefficient);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 8: reads GetShowNumbersBelowLowerLimit and replies with that single flag.
	/// </summary>
	public static Status CallGetShowNumbersBelowLowerLimit(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showNumbersBelowLowerLimit = default(bool);

		Status status = _interface.GetShowNumbersBelowLowerLimit(out showNumbersBelowLowerLimit);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showNumbersBelowLowerLimit);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 9 for GetShowNumbersAboveUpperLimit, with the same early returns on a getter or
	/// serializer error.
	/// </summary>
	public static Status CallGetShowNumbersAboveUpperLimit(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showNumbersAboveUpperLimit = default(bool);

		Status status = _interface.GetShowNumbersAboveUpperLimit(out showNumbersAboveUpperLimit);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showNumbersAboveUpperLimit);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 10: the GetShowBlockNumber flag is sent as a bool, not as a number.
	/// </summary>
	public static Status CallGetShowBlockNumber(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showBlockNumber = default(bool);

		Status status = _interface.GetShowBlockNumber(out showBlockNumber);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showBlockNumber);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 11: GetShowBlockName returns a bool, so this reply carries a flag rather than a
	/// name string.
	/// </summary>
	public static Status CallGetShowBlockName(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showBlockName = default(bool);

		Status status = _interface.GetShowBlockName(out showBlockName);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showBlockName);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 12 for GetShowBatchName, replying with a single bool after the header byte.
	/// </summary>
	public static Status CallGetShowBatchName(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showBatchName = default(bool);

		Status status = _interface.GetShowBatchName(out showBatchName);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showBatchName);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 13 for GetShowJobName. As with the other name getters, the reply holds only a
	/// bool.
	/// </summary>
	public static Status CallGetShowJobName(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showJobName = default(bool);

		Status status = _interface.GetShowJobName(out showJobName);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showJobName);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 14 for GetShowJobInfo1; ids 15 and 16 follow the same sequence for the other two
	/// job-info flags.
	/// </summary>
	public static Status CallGetShowJobInfo1(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showJobInfo1 = default(bool);

		Status status = _interface.GetShowJobInfo1(out showJobInfo1);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showJobInfo1);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 15 for GetShowJobInfo2.
	/// </summary>
	public static Status CallGetShowJobInfo2(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showJobInfo2 = default(bool);

		Status status = _interface.GetShowJobInfo2(out showJobInfo2);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showJobInfo2);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 16 for GetShowJobInfo3.
	/// </summary>
	public static Status CallGetShowJobInfo3(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showJobInfo3 = default(bool);

		Status status = _interface.GetShowJobInfo3(out showJobInfo3);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showJobInfo3);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 17 for GetShowNdftLimit, following the same getter, serialize and reply steps.
	/// </summary>
	public static Status CallGetShowNdftLimit(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showNdftLimit = default(bool);

		Status status = _interface.GetShowNdftLimit(out showNdftLimit);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showNdftLimit);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 18 for GetShowDftMaxLimit.
	/// </summary>
	public static Status CallGetShowDftMaxLimit(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showDftMaxLimit = default(bool);

		Status status = _interface.GetShowDftMaxLimit(out showDftMaxLimit);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showDftMaxLimit);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 19: reads GetShowPercentAboveNdft and replies with that flag.
	/// </summary>
	public static Status CallGetShowPercentAboveNdft(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showPercentAboveNdft = default(bool);

		Status status = _interface.GetShowPercentAboveNdft(out showPercentAboveNdft);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showPercentAboveNdft);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Handles id 20, the highest id. Deserialize accepts it because 20 is less than CountMethodId.
	/// </summary>
	public static Status CallGetShowImoPassFailInformation(Middleware middleware, IStatisticalValuesSetupMeasurement _interface, ulong context, byte[] data)
	{
		bool showIMOPassFailInformation = default(bool);

		Status status = _interface.GetShowImoPassFailInformation(out showIMOPassFailInformation);
		if (status != Status.Ok)
		{
			return status;
		}

		byte[] response = new byte[1]; // 1 is the size of the header.
		Serializer serializer = new Serializer(ref response);
		serializer.Serialize(showIMOPassFailInformation);
		status = serializer.GetStatus();
		if (status != Status.Ok)
		{
			return status;
		}

		return middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
	}

	/// <summary>
	/// Each private wrapper like this one matches the slot delegate signature and fills in the
	/// stub's middleware and implementation. This is what lets the static Call* methods serve as
	/// m_method entries.
	/// </summary>
	private Status GetShowMeanValue(ulong context, byte[] data)
	{
		return CallGetShowMeanValue(m_middleware, CallInterface(), context, data);
	}

	private Status GetShowNumbers(ulong context, byte[] data)
	{
		return CallGetShowNumbers(m_middleware, CallInterface(), context, data);
	}

	private Status GetShowLowestValue(ulong context, byte[] data)
	{
		return CallGetShowLowestValue(m_middleware, CallInterface(), context, data);
	}

	private Status GetShowHighestValue(ulong context, byte[] data)
	{
		return CallGetShowHighestValue(m_middleware, CallInterface(), context, data);
	}

	private Status GetShowStandardDeviation(ulong context, byte[] data)
	{
		return CallGetShowStandardDeviation(m_middleware, CallInterface(), context, data);
	}

	private Status GetShowRange(ulong context, byte[] data)
	{
		return CallGetShowRange(m_middleware, CallInterface(), context, data);
	}

	private Status GetShowVariationCoefficient(ulong context, byte[] data)
	{
		return CallGetShowVariationCoefficient(m_middleware, CallInterface(), context, data);
	}

	private Status GetShowNumbersBelowLowerLimit(ulong context, byte[] data)
	{
		return CallGetShowNumbersBelowLowerLimit(m_middleware, CallInterface(), context, data);
	}

	private Status GetShowNumbersAboveUpperLimit(ulong context, byte[] data)
	{
		return CallGetShowNumbersAboveUpperLimit(m_middleware, CallInterface(), context, data);
	}

	/// <summary>
	/// Reached through slot 10 of m_method; it forwards the context and payload unchanged to
	/// CallGetShowBlockNumber.
	/// </summary>
	private Status GetShowBlockNumber(ulong context, byte[] data)
	{
		return CallGetShowBlockNumber(m_middleware, CallInterface(), context, data);
	}

	private Status GetShowBlockName(ulong context, byte[] data)
	{
		return CallGetShowBlockName(m_middleware, CallInterface(), context, data);
	}

	private Status GetShowBatchName(ulong context, byte[] data)
	{
		return CallGetShowBatchName(m_middleware, CallInterface(), context, data);
	}

	private Status GetShowJobName(ulong context, byte[] data)
	{
		return CallGetShowJobName(m_middleware, CallInterface(), context, data);
	}

	private Status GetShowJobInfo1(ulong context, byte[] data)
	{
		return CallGetShowJobInfo1(m_middleware, CallInterface(), context, data);
	}

	private Status GetShowJobInfo2(ulong context, byte[] data)
	{
		return CallGetShowJobInfo2(m_middleware, CallInterface(), context, data);
	}

	private Status GetShowJobInfo3(ulong context, byte[] data)
	{
		return CallGetShowJobInfo3(m_middleware, CallInterface(), context, data);
	}

	private Status GetShowNdftLimit(ulong context, byte[] data)
	{
		return CallGetShowNdftLimit(m_middleware, CallInterface(), context, data);
	}

	private Status GetShowDftMaxLimit(ulong context, byte[] data)
	{
		return CallGetShowDftMaxLimit(m_middleware, CallInterface(), context, data);
	}

	private Status GetShowPercentAboveNdft(ulong context, byte[] data)
	{
		return CallGetShowPercentAboveNdft(m_middleware, CallInterface(), context, data);
	}

	/// <summary>
	/// Slot 20 wrapper, the last one bound in the constructor.
	/// </summary>
	private Status GetShowImoPassFailInformation(ulong context, byte[] data)
	{
		return CallGetShowImoPassFailInformation(m_middleware, CallInterface(), context, data);
	}

	/// <summary>
	/// Every wrapper reads the implementation through this cast on each call instead of caching it
	/// in a field. If m_object held a different type, the cast would throw InvalidCastException.
	/// </summary>
	private IStatisticalValuesSetupMeasurement CallInterface()
	{
		return (IStatisticalValuesSetupMeasurement)m_object;
	}

	}
}
}
}
}

// WARNING: This file is machine generated by fidlgen.
