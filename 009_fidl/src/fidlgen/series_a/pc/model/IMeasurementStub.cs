/*
 * Serves remote calls on an IMeasurement object. A method id selects one of seven table handlers.
 * Six of them read a property of the measurement and send it back; the seventh, at id 0, is the
 * base class's release handler. Status values, the pen id and the reading count travel in 4-byte
 * buffers and the time in 8 bytes. The reading enumerator is serialized together with the
 * middleware. Private instance handlers supply the stub's middleware and object to public static
 * Call methods, which hold the call, serialize and reply sequence.
 */
namespace fidlgen
{
namespace series_a
{
namespace pc
{
namespace model
{
#pragma warning disable 169
#pragma warning disable 660
#pragma warning disable 661
#pragma warning disable 1591

/// <summary>
/// Keeps the IMeasurement in the Stub base and adds only the dispatch table.
/// </summary>
public class IMeasurementStub : fidlgen.fidl.Stub
{
	/// <summary>
	/// Fills all seven slots, from 0 to 6, so none is null when Deserialize indexes it. Slot 0 uses
	/// the base class's CallStubRelease.
	/// </summary>
	public IMeasurementStub(fidlgen.fidl.Middleware middleware, IMeasurement _interface) : base(_interface, middleware)
	{
		m_method[(int)MethodId.MethodIdCallRelease] = new delegateIMeasurementStub(CallStubRelease);
		m_method[(int)MethodId.MethodIdGetMeasurementStatus] = new delegateIMeasurementStub(GetMeasurementStatus);
		m_method[(int)MethodId.MethodIdGetVisibilityStatus] = new delegateIMeasurementStub(GetVisibilityStatus);
		m_method[(int)MethodId.MethodIdGetPenId] = new delegateIMeasurementStub(GetPenId);
		m_method[(int)MethodId.MethodIdGetMeasTime] = new delegateIMeasurementStub(GetMeasTime);
		m_method[(int)MethodId.MethodIdGetReadingCount] = new delegateIMeasurementStub(GetReadingCount);
		m_method[(int)MethodId.MethodIdEnumReadings] = new delegateIMeasurementStub(EnumReadings);
	}

	/// <summary>
	/// Example: id 4 reaches GetMeasTime; id 7 equals the table length, fails the check and returns
	/// InvalidMethod.
	/// </summary>
	public override fidlgen.fidl.Status Deserialize(ulong context, byte methodId, byte[] data)
	{
		if(methodId < m_method.Length)
		{
			return m_method[methodId](context, data);
		}
		else
		{
			return fidlgen.fidl.Status.InvalidMethod;
		}
	}

	/// <summary>
	/// Replies with the measurement status in 4 bytes. The getter is called first, and a non-Ok
	/// status is returned before any buffer is built. The serializer's own status is checked next,
	/// and the buffer is sent only when both are Ok.
	/// </summary>
	public static fidlgen.fidl.Status CallGetMeasurementStatus(fidlgen.fidl.Middleware middleware, IMeasurement _interface, ulong context, byte[] data)
	{
		MeasurementStatus_t _MeasurementStatus = MeasurementStatus_t.Ok;

		fidlgen.fidl.Status status;
		status = _interface.GetMeasurementStatus(out _MeasurementStatus);
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		byte[] responseData;
		fidlgen.fidl.Serializer response_serializer;

		responseData = new byte[4];
		response_serializer = new fidlgen.fidl.Serializer(ref responseData);
		response_serializer.Serialize(_MeasurementStatus);
		status = response_serializer.GetStatus();
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, responseData);
	}

	/// <summary>
	/// The visibility status is sent the same way as the measurement status, in a 4-byte buffer.
	/// </summary>
	public static fidlgen.fidl.Status CallGetVisibilityStatus(fidlgen.fidl.Middleware middleware, IMeasurement _interface, ulong context, byte[] data)
	{
		VisibilityStatus_t _VisibilityStatus = VisibilityStatus_t.Visible;

		fidlgen.fidl.Status status;
		status = _interface.GetVisibilityStatus(out _VisibilityStatus);
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		byte[] responseData;
		fidlgen.fidl.Serializer response_serializer;

		responseData = new byte[4];
		response_serializer = new fidlgen.fidl.Serializer(ref responseData);
		response_serializer.Serialize(_VisibilityStatus);
		status = response_serializer.GetStatus();
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, responseData);
	}

	/// <summary>
	/// Replies with the pen id as an unsigned 32-bit value in 4 bytes.
	/// </summary>
	public static fidlgen.fidl.Status CallGetPenId(fidlgen.fidl.Middleware middleware, IMeasurement _interface, ulong context, byte[] data)
	{
		uint _PenId = 0;

		fidlgen.fidl.Status status;
		status = _interface.GetPenId(out _PenId);
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		byte[] responseData;
		fidlgen.fidl.Serializer response_serializer;

		responseData = new byte[4];
		response_serializer = new fidlgen.fidl.Serializer(ref responseData);
		response_serializer.Serialize(_PenId);
		status = response_serializer.GetStatus();
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, responseData);
	}

	/// <summary>
	/// The measurement time is a ulong, so this reply needs an 8-byte buffer, twice the size of the
	/// other scalar replies in this class.
	/// </summary>
	public static fidlgen.fidl.Status CallGetMeasTime(fidlgen.fidl.Middleware middleware, IMeasurement _interface, ulong context, byte[] data)
	{
		ulong _MeasTime = 0;

		fidlgen.fidl.Status status;
		status = _interface.GetMeasTime(out _MeasTime);
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		byte[] responseData;
		fidlgen.fidl.Serializer response_serializer;

		responseData = new byte[8];
		response_serializer = new fidlgen.fidl.Serializer(ref responseData);
		response_serializer.Serialize(_MeasTime);
		status = response_serializer.GetStatus();
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, responseData);
	}

	/// <summary>
	/// Replies with the number of readings as a uint in 4 bytes.
	/// </summary>
	public static fidlgen.fidl.Status CallGetReadingCount(fidlgen.fidl.Middleware middleware, IMeasurement _interface, ulong context, byte[] data)
	{
		uint _NumberOfReadings = 0;

		fidlgen.fidl.Status status;
		status = _interface.GetReadingCount(out _NumberOfReadings);
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		byte[] responseData;
		fidlgen.fidl.Serializer response_serializer;

		responseData = new byte[4];
		response_serializer = new fidlgen.fidl.Serializer(ref responseData);
		response_serializer.Serialize(_NumberOfReadings);
		status = response_serializer.GetStatus();
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, responseData);
	}

	/// <summary>
	/// Replies with an enumerator over the readings. The IEnumReadings is serialized with the
	/// middleware into an 8-byte buffer, like the object replies in the other stubs.
	/// </summary>
	public static fidlgen.fidl.Status CallEnumReadings(fidlgen.fidl.Middleware middleware, IMeasurement _interface, ulong context, byte[] data)
	{
		IEnumReadings _Enumerator;

		fidlgen.fidl.Status status;
		status = _interface.EnumReadings(out _Enumerator);
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		byte[] responseData;
		fidlgen.fidl.Serializer response_serializer;

		responseData = new byte[8];
		response_serializer = new fidlgen.fidl.Serializer(ref responseData);
		response_serializer.Serialize(middleware, _Enumerator);
		status = response_serializer.GetStatus();
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, responseData);
	}

	/// <summary>
	/// Each private handler matches the table's delegate shape and forwards to its static
	/// counterpart with m_middleware and the cast object.
	/// </summary>
	fidlgen.fidl.Status GetMeasurementStatus(ulong context, byte[] data)
	{
		return CallGetMeasurementStatus(m_middleware, CallInterface(), context, data);
	}

	fidlgen.fidl.Status GetVisibilityStatus(ulong context, byte[] data)
	{
		return CallGetVisibilityStatus(m_middleware, CallInterface(), context, data);
	}

	fidlgen.fidl.Status GetPenId(ulong context, byte[] data)
	{
		return CallGetPenId(m_middleware, CallInterface(), context, data);
	}

	fidlgen.fidl.Status GetMeasTime(ulong context, byte[] data)
	{
		return CallGetMeasTime(m_middleware, CallInterface(), context, data);
	}

	fidlgen.fidl.Status GetReadingCount(ulong context, byte[] data)
	{
		return CallGetReadingCount(m_middleware, CallInterface(), context, data);
	}

	fidlgen.fidl.Status EnumReadings(ulong context, byte[] data)
	{
		return CallEnumReadings(m_middleware, CallInterface(), context, data);
	}

	/// <summary>
	/// The cast to IMeasurement is repeated on every request and throws InvalidCastException if
	/// m_object holds another type.
	/// </summary>
	private IMeasurement CallInterface()
	{
		return (IMeasurement)m_object;
	}

	/// <summary>
	/// Values are both the ids sent by callers and the m_method indexes; CountMethodId of 7 sizes
	/// the table and must stay one past the last id.
	/// </summary>
	enum MethodId : byte
	{
		MethodIdCallRelease = 0,
		MethodIdGetMeasurementStatus = 1,
		MethodIdGetVisibilityStatus = 2,
		MethodIdGetPenId = 3,
		MethodIdGetMeasTime = 4,
		MethodIdGetReadingCount = 5,
		MethodIdEnumReadings = 6,
		CountMethodId = 7,
	}

	public delegate fidlgen.fidl.Status delegateIMeasurementStub(ulong context, byte[] data);

	/// <summary>
	/// Holds one delegate per MethodId, filled in the constructor; its length is the bound that
	/// Deserialize checks.
	/// </summary>
	readonly delegateIMeasurementStub[] m_method = new delegateIMeasurementStub[(int)MethodId.CountMethodId];
}
#pragma warning restore 169
#pragma warning restore 660
#pragma warning restore 661
#pragma warning restore 1591

} // namespace model
} // namespace pc
} // namespace series_a
} // namespace fidlgen
