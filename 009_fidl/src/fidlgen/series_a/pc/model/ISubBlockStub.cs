/*
 * Serves remote calls on an ISubBlock object through a four-entry handler table. Id 0 goes to the
 * base class's release handler, ids 1 and 2 reply with the sub-block's number and its measurement
 * count in 4 bytes, and id 3 replies with an enumerator over its measurements, serialized with the
 * middleware. Each private handler forwards to a public static Call method, which checks the
 * getter's status and then the serializer's before sending the reply under the request's context.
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

public class ISubBlockStub : fidlgen.fidl.Stub
{
	/// <summary>
	/// Binds ids 0 through 3 to their handlers. Each entry must be set here, because Deserialize
	/// invokes whatever sits at a valid index.
	/// </summary>
	public ISubBlockStub(fidlgen.fidl.Middleware middleware, ISubBlock _interface) : base(_interface, middleware)
	{
		m_method[(int)MethodId.MethodIdCallRelease] = new delegateISubBlockStub(CallStubRelease);
		m_method[(int)MethodId.MethodIdGetNumber] = new delegateISubBlockStub(GetNumber);
		m_method[(int)MethodId.MethodIdGetMeasurementsCount] = new delegateISubBlockStub(GetMeasurementsCount);
		m_method[(int)MethodId.MethodIdEnumMeasurements] = new delegateISubBlockStub(EnumMeasurements);
	}

	/// <summary>
	/// Ids below 4 are dispatched; an id of 4 or higher returns InvalidMethod, and the sub-block is
	/// not called.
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
	/// Replies with the sub-block's int number in a 4-byte buffer. A non-Ok result from the getter
	/// or the serializer is returned instead of a reply.
	/// </summary>
	public static fidlgen.fidl.Status CallGetNumber(fidlgen.fidl.Middleware middleware, ISubBlock _interface, ulong context, byte[] data)
	{
		int _Number = 0;

		fidlgen.fidl.Status status;
		status = _interface.GetNumber(out _Number);
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		byte[] responseData;
		fidlgen.fidl.Serializer response_serializer;

		responseData = new byte[4];
		response_serializer = new fidlgen.fidl.Serializer(ref responseData);
		response_serializer.Serialize(_Number);
		status = response_serializer.GetStatus();
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, responseData);
	}

	/// <summary>
	/// The measurement count is a uint and fits the same 4-byte reply as the number.
	/// </summary>
	public static fidlgen.fidl.Status CallGetMeasurementsCount(fidlgen.fidl.Middleware middleware, ISubBlock _interface, ulong context, byte[] data)
	{
		uint _NumberOfMeasurements = 0;

		fidlgen.fidl.Status status;
		status = _interface.GetMeasurementsCount(out _NumberOfMeasurements);
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		byte[] responseData;
		fidlgen.fidl.Serializer response_serializer;

		responseData = new byte[4];
		response_serializer = new fidlgen.fidl.Serializer(ref responseData);
		response_serializer.Serialize(_NumberOfMeasurements);
		status = response_serializer.GetStatus();
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, responseData);
	}

	/// <summary>
	/// The IEnumMeasurements is passed to the serializer along with the middleware and written into
	/// an 8-byte buffer. Any failure before the send returns its status, and no reply is sent.
	/// </summary>
	public static fidlgen.fidl.Status CallEnumMeasurements(fidlgen.fidl.Middleware middleware, ISubBlock _interface, ulong context, byte[] data)
	{
		IEnumMeasurements _Enumerator;

		fidlgen.fidl.Status status;
		status = _interface.EnumMeasurements(out _Enumerator);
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
	/// These forwarding handlers give the static Call methods the stub's m_middleware and its
	/// ISubBlock, keeping the table's (context, data) signature.
	/// </summary>
	fidlgen.fidl.Status GetNumber(ulong context, byte[] data)
	{
		return CallGetNumber(m_middleware, CallInterface(), context, data);
	}

	fidlgen.fidl.Status GetMeasurementsCount(ulong context, byte[] data)
	{
		return CallGetMeasurementsCount(m_middleware, CallInterface(), context, data);
	}

	fidlgen.fidl.Status EnumMeasurements(ulong context, byte[] data)
	{
		return CallEnumMeasurements(m_middleware, CallInterface(), context, data);
	}

	/// <summary>
	/// Casts m_object back to ISubBlock on each request; a mismatched type throws
	/// InvalidCastException.
	/// </summary>
	private ISubBlock CallInterface()
	{
		return (ISubBlock)m_object;
	}

	/// <summary>
	/// Ids are wire values and table indexes at once. CountMethodId of 4 sizes m_method and has to
	/// grow with any new entry.
	/// </summary>
	enum MethodId : byte
	{
		MethodIdCallRelease = 0,
		MethodIdGetNumber = 1,
		MethodIdGetMeasurementsCount = 2,
		MethodIdEnumMeasurements = 3,
		CountMethodId = 4,
	}

	public delegate fidlgen.fidl.Status delegateISubBlockStub(ulong context, byte[] data);

	readonly delegateISubBlockStub[] m_method = new delegateISubBlockStub[(int)MethodId.CountMethodId];
}
#pragma warning restore 169
#pragma warning restore 660
#pragma warning restore 661
#pragma warning restore 1591

} // namespace model
} // namespace pc
} // namespace series_a
} // namespace fidlgen
