/*
 * Serves incoming remote calls on an IBlock object. A method id picks a handler from a fixed
 * table. The handler calls the matching IBlock getter, packs its out value into a fixed-size byte
 * buffer and hands that buffer to the middleware as the reply. The constructor fills the table
 * once and Deserialize indexes it for each request. Each private instance handler forwards to a
 * public static Call method, passing the stub's middleware and the object cast back to IBlock.
 * Getters that return a sub-block or an enumerator pass the middleware to the serializer together
 * with the object.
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
/// Holds one IBlock through the Stub base and answers calls addressed to it; the m_method table is
/// the only state this class adds.
/// </summary>
public class IBlockStub : fidlgen.fidl.Stub
{
	/// <summary>
	/// Registers one handler per MethodId slot, so every index below CountMethodId is filled before
	/// Deserialize can run. Slot 0 is bound to CallStubRelease from the base class, and the other
	/// slots to the private forwarding methods below. A new method needs a slot here as well as an
	/// enum entry; otherwise Deserialize would invoke a null delegate for its id and throw
	/// NullReferenceException.
	/// </summary>
	public IBlockStub(fidlgen.fidl.Middleware middleware, IBlock _interface) : base(_interface, middleware)
	{
		m_method[(int)MethodId.MethodIdCallRelease] = new delegateIBlockStub(CallStubRelease);
		m_method[(int)MethodId.MethodIdGetVersionId] = new delegateIBlockStub(GetVersionId);
		m_method[(int)MethodId.MethodIdGetNumber] = new delegateIBlockStub(GetNumber);
		m_method[(int)MethodId.MethodIdGetName] = new delegateIBlockStub(GetName);
		m_method[(int)MethodId.MethodIdGetComment] = new delegateIBlockStub(GetComment);
		m_method[(int)MethodId.MethodIdGetProductName] = new delegateIBlockStub(GetProductName);
		m_method[(int)MethodId.MethodIdGetProductNumber] = new delegateIBlockStub(GetProductNumber);
		m_method[(int)MethodId.MethodIdGetCurrentSubBlock] = new delegateIBlockStub(GetCurrentSubBlock);
		m_method[(int)MethodId.MethodIdGetSubBlockCount] = new delegateIBlockStub(GetSubBlockCount);
		m_method[(int)MethodId.MethodIdEnumSubBlocks] = new delegateIBlockStub(EnumSubBlocks);
	}

	/// <summary>
	/// Dispatches by table lookup. For example, methodId 4 selects m_method[4], which is GetComment
	/// and so CallGetComment. methodId 10 fails the check against the 10-entry table and returns
	/// InvalidMethod without touching the object. Because the id is a byte it cannot be negative,
	/// so this single upper-bound check covers the index.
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
	/// Gets the version id from the object and replies with it in 4 bytes. Every Call method in
	/// this class follows the same order: call the getter, stop on a non-Ok status, serialize into
	/// a buffer sized for the value, stop if the serializer reports a failure, then send the buffer
	/// with Status.Ok under the caller's context.
	/// </summary>
	public static fidlgen.fidl.Status CallGetVersionId(fidlgen.fidl.Middleware middleware, IBlock _interface, ulong context, byte[] data)
	{
		int _VersionId = 0;

		fidlgen.fidl.Status status;
		status = _interface.GetVersionId(out _VersionId);
		// A failing getter's status goes back to whoever called this method, and no reply is sent
		// from here for this context.
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		byte[] responseData;
		fidlgen.fidl.Serializer response_serializer;

		responseData = new byte[4];
		response_serializer = new fidlgen.fidl.Serializer(ref responseData);
		response_serializer.Serialize(_VersionId);
		// The serializer's status is read once, after writing; a non-Ok value here also ends the
		// call before any reply is sent.
		status = response_serializer.GetStatus();
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		// The request's context is passed back unchanged with the buffer, and whatever status the
		// middleware returns for the send becomes this method's result.
		return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, responseData);
	}

	/// <summary>
	/// Same 4-byte int reply as the version id, here carrying the block's number.
	/// </summary>
	public static fidlgen.fidl.Status CallGetNumber(fidlgen.fidl.Middleware middleware, IBlock _interface, ulong context, byte[] data)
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

	public static fidlgen.fidl.Status CallGetName(fidlgen.fidl.Middleware middleware, IBlock _interface, ulong context, byte[] data)
	{
		byte[] _Name = new byte[32];

		fidlgen.fidl.Status status;
		status = _interface.GetName(out _Name);
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		byte[] responseData;
		fidlgen.fidl.Serializer response_serializer;

		// The name reply is always a 32-byte buffer, whatever array the getter handed back; the
		// comment, product name and product number replies below use the same size.
		responseData = new byte[32];
		response_serializer = new fidlgen.fidl.Serializer(ref responseData);
		response_serializer.Serialize(_Name);
		status = response_serializer.GetStatus();
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, responseData);
	}

	public static fidlgen.fidl.Status CallGetComment(fidlgen.fidl.Middleware middleware, IBlock _interface, ulong context, byte[] data)
	{
		byte[] _Comment = new byte[32];

		fidlgen.fidl.Status status;
		status = _interface.GetComment(out _Comment);
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		byte[] responseData;
		fidlgen.fidl.Serializer response_serializer;

		responseData = new byte[32];
		response_serializer = new fidlgen.fidl.Serializer(ref responseData);
		response_serializer.Serialize(_Comment);
		status = response_serializer.GetStatus();
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, responseData);
	}

	public static fidlgen.fidl.Status CallGetProductName(fidlgen.fidl.Middleware middleware, IBlock _interface, ulong context, byte[] data)
	{
		byte[] _Product_Name = new byte[32];

		fidlgen.fidl.Status status;
		status = _interface.GetProductName(out _Product_Name);
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		byte[] responseData;
		fidlgen.fidl.Serializer response_serializer;

		responseData = new byte[32];
		response_serializer = new fidlgen.fidl.Serializer(ref responseData);
		response_serializer.Serialize(_Product_Name);
		status = response_serializer.GetStatus();
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, responseData);
	}

	/// <summary>
	/// The product number is returned as a byte array, not an integer, so it takes the same 32-byte
	/// layout as the name.
	/// </summary>
	public static fidlgen.fidl.Status CallGetProductNumber(fidlgen.fidl.Middleware middleware, IBlock _interface, ulong context, byte[] data)
	{
		byte[] _Product_Number = new byte[32];

		fidlgen.fidl.Status status;
		status = _interface.GetProductNumber(out _Product_Number);
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		byte[] responseData;
		fidlgen.fidl.Serializer response_serializer;

		responseData = new byte[32];
		response_serializer = new fidlgen.fidl.Serializer(ref responseData);
		response_serializer.Serialize(_Product_Number);
		status = response_serializer.GetStatus();
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, responseData);
	}

	/// <summary>
	/// Returns the current sub-block as an object rather than a value. The serializer receives the
	/// middleware along with the ISubBlock and writes into an 8-byte buffer.
	/// </summary>
	public static fidlgen.fidl.Status CallGetCurrentSubBlock(fidlgen.fidl.Middleware middleware, IBlock _interface, ulong context, byte[] data)
	{
		ISubBlock _SubBlock;

		fidlgen.fidl.Status status;
		status = _interface.GetCurrentSubBlock(out _SubBlock);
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
	/// Replies with the sub-block count as an unsigned 32-bit value in 4 bytes.
	/// </summary>
	public static fidlgen.fidl.Status CallGetSubBlockCount(fidlgen.fidl.Middleware middleware, IBlock _interface, ulong context, byte[] data)
	{
		uint _NumberOfSubBlocks = 0;

		fidlgen.fidl.Status status;
		status = _interface.GetSubBlockCount(out _NumberOfSubBlocks);
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		byte[] responseData;
		fidlgen.fidl.Serializer response_serializer;

		responseData = new byte[4];
		response_serializer = new fidlgen.fidl.Serializer(ref responseData);
		response_serializer.Serialize(_NumberOfSubBlocks);
		status = response_serializer.GetStatus();
		if(status != fidlgen.fidl.Status.Ok)
			return status;

		return middleware.RemoteProcedureCallResponse(context, fidlgen.fidl.Status.Ok, responseData);
	}

	/// <summary>
	/// Replies with an enumerator over the sub-blocks. Like GetCurrentSubBlock, it passes the
	/// middleware with the IEnumSubBlocks to the serializer and writes into an 8-byte buffer.
	/// </summary>
	public static fidlgen.fidl.Status CallEnumSubBlocks(fidlgen.fidl.Middleware middleware, IBlock _interface, ulong context, byte[] data)
	{
		IEnumSubBlocks _Enumerator;

		fidlgen.fidl.Status status;
		status = _interface.EnumSubBlocks(out _Enumerator);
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
	/// These private handlers have the delegate's (context, data) shape so they can sit in
	/// m_method. Each one supplies the stub's middleware and its IBlock, and the static Call method
	/// does the work.
	/// </summary>
	fidlgen.fidl.Status GetVersionId(ulong context, byte[] data)
	{
		return CallGetVersionId(m_middleware, CallInterface(), context, data);
	}

	fidlgen.fidl.Status GetNumber(ulong context, byte[] data)
	{
		return CallGetNumber(m_middleware, CallInterface(), context, data);
	}

	fidlgen.fidl.Status GetName(ulong context, byte[] data)
	{
		return CallGetName(m_middleware, CallInterface(), context, data);
	}

	fidlgen.fidl.Status GetComment(ulong context, byte[] data)
	{
		return CallGetComment(m_middleware, CallInterface(), context, data);
	}

	fidlgen.fidl.Status GetProductName(ulong context, byte[] data)
	{
		return CallGetProductName(m_middleware, CallInterface(), context, data);
	}

	fidlgen.fidl.Status GetProductNumber(ulong context, byte[] data)
	{
		return CallGetProductNumber(m_middleware, CallInterface(), context, data);
	}

	fidlgen.fidl.Status GetCurrentSubBlock(ulong context, byte[] data)
	{
		return CallGetCurrentSubBlock(m_middleware, CallInterface(), context, data);
	}

	fidlgen.fidl.Status GetSubBlockCount(ulong context, byte[] data)
	{
		return CallGetSubBlockCount(m_middleware, CallInterface(), context, data);
	}

	fidlgen.fidl.Status EnumSubBlocks(ulong context, byte[] data)
	{
		return CallEnumSubBlocks(m_middleware, CallInterface(), context, data);
	}

	/// <summary>
	/// Reads the object held by the base as m_object and casts it on every call; if that object is
	/// not an IBlock, the explicit cast throws InvalidCastException.
	/// </summary>
	private IBlock CallInterface()
	{
		return (IBlock)m_object;
	}

	/// <summary>
	/// Each byte value is both the id a caller sends and the index into m_method, so an entry must
	/// keep its number. Renumbering would route requests to the wrong getter.
	/// </summary>
	enum MethodId : byte
	{
		MethodIdCallRelease = 0,
		MethodIdGetVersionId = 1,
		MethodIdGetNumber = 2,
		MethodIdGetName = 3,
		MethodIdGetComment = 4,
		MethodIdGetProductName = 5,
		MethodIdGetProductNumber = 6,
		MethodIdGetCurrentSubBlock = 7,
		MethodIdGetSubBlockCount = 8,
		MethodIdEnumSubBlocks = 9,
		/// <summary>
		/// Not a callable method: it sizes m_method, so it must stay one past the last id. Here it
		/// is 10, for ids 0 through 9.
		/// </summary>
		CountMethodId = 10,
	}

	/// <summary>
	/// Every table entry, including the base's CallStubRelease, has this shape, which lets them
	/// share one array.
	/// </summary>
	public delegate fidlgen.fidl.Status delegateIBlockStub(ulong context, byte[] data);

	/// <summary>
	/// Readonly fixes the array reference, not its contents. Its length of CountMethodId is the
	/// bound that Deserialize checks.
	/// </summary>
	readonly delegateIBlockStub[] m_method = new delegateIBlockStub[(int)MethodId.CountMethodId];
}
#pragma warning restore 169
#pragma warning restore 660
#pragma warning restore 661
#pragma warning restore 1591

} // namespace model
} // namespace pc
} // namespace series_a
} // namespace fidlgen
