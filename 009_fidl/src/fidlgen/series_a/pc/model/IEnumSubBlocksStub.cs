/*
 * Serves remote calls on an IEnumSubBlocks enumerator. Deserialize maps id 0 to the base class's
 * release handler, id 1 to Next, which replies with the next ISubBlock, and id 2 to Reset, which
 * replies with no payload. Each private handler passes the stub's middleware and its object, cast
 * back to IEnumSubBlocks, to a public static method that does the call and the reply.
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

public class IEnumSubBlocksStub : fidlgen.fidl.Stub
{
	public IEnumSubBlocksStub(fidlgen.fidl.Middleware middleware, IEnumSubBlocks _interface) : base(_interface, middleware)
	{
		m_method[(int)MethodId.MethodIdCallRelease] = new delegateIEnumSubBlocksStub(CallStubRelease);
		m_method[(int)MethodId.MethodIdNext] = new delegateIEnumSubBlocksStub(Next);
		m_method[(int)MethodId.MethodIdReset] = new delegateIEnumSubBlocksStub(Reset);
	}

	/// <summary>
	/// Example: id 1 runs Next and so CallNext; id 7 exceeds the three-entry table and returns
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
	/// Stops with the enumerator's own status if Next fails. Otherwise the sub-block is serialized
	/// with the middleware into an 8-byte buffer and sent, unless the serializer reports an error.
	/// </summary>
	public static fidlgen.fidl.Status CallNext(fidlgen.fidl.Middleware middleware, IEnumSubBlocks _interface, ulong context, byte[] data)
	{
		ISubBlock _SubBlock;

		fidlgen.fidl.Status status;
		status = _interface.Next(out _SubBlock);
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		byte[] responseData;
		fidlgen.fidl.Serializer response_serializer;

		responseData = new byte[8];
		response_serializer = new fidlgen.fidl.Serializer(ref responseData);
		response_serializer.Serialize(middleware, _SubBlock);
		status = response_serializer.GetStatus();
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, responseData);
	}

	/// <summary>
	/// A successful Reset leads straight to an empty Ok reply, since there is nothing to serialize.
	/// </summary>
	public static fidlgen.fidl.Status CallReset(fidlgen.fidl.Middleware middleware, IEnumSubBlocks _interface, ulong context, byte[] data)
	{
		fidlgen.fidl.Status status;
		status = _interface.Reset();
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		// The request had an empty payload or no response
		return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, null);
	}

	fidlgen.fidl.Status Next(ulong context, byte[] data)
	{
		return CallNext(m_middleware, CallInterface(), context, data);
	}

	fidlgen.fidl.Status Reset(ulong context, byte[] data)
	{
		return CallReset(m_middleware, CallInterface(), context, data);
	}

	/// <summary>
	/// Recovers the enumerator from the base's m_object by an explicit cast on each call.
	/// </summary>
	private IEnumSubBlocks CallInterface()
	{
		return (IEnumSubBlocks)m_object;
	}

	/// <summary>
	/// The ids double as m_method indexes, and CountMethodId of 3 sets the table size; a new id
	/// needs a value below it and a slot filled in the constructor.
	/// </summary>
	enum MethodId : byte
	{
		MethodIdCallRelease = 0,
		MethodIdNext = 1,
		MethodIdReset = 2,
		CountMethodId = 3,
	}

	public delegate fidlgen.fidl.Status delegateIEnumSubBlocksStub(ulong context, byte[] data);

	readonly delegateIEnumSubBlocksStub[] m_method = new delegateIEnumSubBlocksStub[(int)MethodId.CountMethodId];
}
#pragma warning restore 169
#pragma warning restore 660
#pragma warning restore 661
#pragma warning restore 1591

} // namespace model
} // namespace pc
} // namespace series_a
} // namespace fidlgen
