/*
 * Receives remote calls for an AlgFileInterface object and turns each one into a local call plus a
 * reply. Deserialize uses the incoming method id byte as an index into the m_method table that the
 * constructor fills. Each entry is a private wrapper that passes the stored middleware and the
 * object, cast back from m_object, to a public static Call method. Those methods read any
 * arguments from the request bytes with Deserializer, call the interface, write the outputs into a
 * fixed-size buffer with Serializer, and send that buffer with RemoteProcedureCallResponse under
 * the same context. A non-Ok status from reading, from the interface or from writing is returned
 * at once, and in that case no response is sent.
 */
using System;
using System.Net.NetworkInformation;

using fidlgen.fidl;


namespace fidlgen.Algos
{
    // Stub for the AlgFileInterface interface.
    public class AlgFileInterfaceStub : Stub
    {
        /// <summary>
        /// Fills every slot of m_method, one for each MethodId value below CountMethodId, so
        /// Deserialize finds a delegate for every id it accepts. Slot 0 goes to the CallStubRelease
        /// handler rather than to an interface method.
        /// </summary>
        public AlgFileInterfaceStub(Middleware middleware, AlgFileInterface _interface)
        :base(_interface,middleware)
        {
            m_method[(byte)MethodId.MethodIdCallRelease] = CallStubRelease;
            m_method[(byte)MethodId.MethodIdGetSize] = GetSize;
			m_method[(byte)MethodId.MethodIdGetBlockSize] = GetBlockSize;
			m_method[(byte)MethodId.MethodIdGetCrc] = GetCrc;
			m_method[(byte)MethodId.MethodIdDeleteFile] = DeleteFile;
			m_method[(byte)MethodId.MethodIdWrite] = Write;
			m_method[(byte)MethodId.MethodIdRead] = Read;
        }

        public override Status Deserialize(UInt64 context,byte methodId, byte[] data)
        {
            // The table has CountMethodId entries (7 here), so id 6 runs Read and id 7 or above
            // returns InvalidMethod.
            if (methodId < m_method.Length)
            {
                // The delegate's status goes back to the caller of Deserialize unchanged.
                return m_method[methodId].Invoke(context,data);
            }
            else
            {
                return Status.InvalidMethod;
            }
        }


        // method output is GetSizeResponse 
        public static Status CallGetSize(Middleware middleware, AlgFileInterface _interface, UInt64 context,byte[] data)
        {
            Status status;
            ushort  size = 0;
            status = _interface.GetSize(out size);
                        
            // When the interface call fails, its status is returned as is, and size is never
            // serialized or sent.
            if (status != Status.Ok)
            {
                return status;
            }
            
            // Two bytes hold the single ushort reply.
            byte[] dataOutput = new byte[2];
            Serializer sOutput = new Serializer(ref dataOutput);
            sOutput.Serialize(size);
            status = sOutput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            // Ok is sent as the remote status because every failure has already returned before
            // this line.
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, dataOutput);
        }


        // method output is GetBlockSizeResponse 
        public static Status CallGetBlockSize(Middleware middleware, AlgFileInterface _interface, UInt64 context,byte[] data)
        {
            Status status;
            ushort  block_size = 0;
            status = _interface.GetBlockSize(out block_size);
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            // Two bytes for the ushort block size.
            byte[] dataOutput = new byte[2];
            Serializer sOutput = new Serializer(ref dataOutput);
            sOutput.Serialize(block_size);
            status = sOutput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, dataOutput);
        }


        // method output is GetCrcResponse 
        public static Status CallGetCrc(Middleware middleware, AlgFileInterface _interface, UInt64 context,byte[] data)
        {
            Status status;
            uint  crc = 0;
            status = _interface.GetCrc(out crc);
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            // Four bytes for the uint CRC.
            byte[] dataOutput = new byte[4];
            Serializer sOutput = new Serializer(ref dataOutput);
            sOutput.Serialize(crc);
            status = sOutput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, dataOutput);
        }


        // method output is void 
        public static Status CallDeleteFile(Middleware middleware, AlgFileInterface _interface, UInt64 context,byte[] data)
        {
            Status status;
            status = _interface.DeleteFile();
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            // With no output, the response carries null as its payload.
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, null);
        }


        // method input is WriteRequest and output is WriteResponse 
        public static Status CallWrite(Middleware middleware, AlgFileInterface _interface, UInt64 context,byte[] data)
        {
            Status status = new Status();
            ushort  address = 0;
            ushort  size = 0;
            byte[] buffer;
            AlgFileResult  result = AlgFileResult.Success;
            
            // The request holds address, then size, then size bytes of buffer.
            Deserializer sInput = new Deserializer(data);
            sInput.Deserialize(ref address);
            sInput.Deserialize(ref size);
            // Checked before size is used, so a failed header read never decides the length of the
            // allocation below.
            status = sInput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            // The length comes from the request: size 0 gives an empty array, and at most 65535
            // bytes can be requested.
            buffer = new byte[size];
            sInput.Deserialize(ref buffer);
            
            byte[] dataOutput;

            status = sInput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            status = _interface.Write(address, size, buffer, out result);
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            // One byte holds the AlgFileResult.
            dataOutput = new byte[1];
            Serializer sOutput = new Serializer(ref dataOutput);
            sOutput.Serialize(result);
            status = sOutput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, dataOutput);
        }


        // method input is ReadRequest and output is ReadResponse 
        public static Status CallRead(Middleware middleware, AlgFileInterface _interface, UInt64 context,byte[] data)
        {
            Status status = new Status();
            ushort  address = 0;
            ushort  size = 0;
            byte[] buffer;
            AlgFileResult  result = AlgFileResult.Success;
            
            Deserializer sInput = new Deserializer(data);
            sInput.Deserialize(ref address);
            sInput.Deserialize(ref size);
            
            byte[] dataOutput;

            status = sInput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            // The interface produces buffer itself; the request carries only address and size.
            status = _interface.Read(address, size, out buffer, out result);
                        
            if (status != Status.Ok)
            {
                return status;
            }
            
            // The reply is the read bytes followed by one result byte, so a request with size 64
            // gets a 65-byte buffer.
            dataOutput = new byte[size + 1];
            Serializer sOutput = new Serializer(ref dataOutput);
            sOutput.Serialize(buffer);
            sOutput.Serialize(result);
            status = sOutput.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }
            return middleware.RemoteProcedureCallResponse(context, Status.Ok, dataOutput);
        }


        /// <summary>
        /// Each private wrapper matches the delegate signature stored in m_method and forwards to
        /// its static counterpart with this stub's middleware and object.
        /// </summary>
        private Status GetSize(UInt64 context,byte[] data)
        {
            return CallGetSize ( m_middleware, CallInterface(), context, data);
        }
        private Status GetBlockSize(UInt64 context,byte[] data)
        {
            return CallGetBlockSize ( m_middleware, CallInterface(), context, data);
        }
        private Status GetCrc(UInt64 context,byte[] data)
        {
            return CallGetCrc ( m_middleware, CallInterface(), context, data);
        }
        private Status DeleteFile(UInt64 context,byte[] data)
        {
            return CallDeleteFile ( m_middleware, CallInterface(), context, data);
        }
        private Status Write(UInt64 context,byte[] data)
        {
            return CallWrite ( m_middleware, CallInterface(), context, data);
        }
        private Status Read(UInt64 context,byte[] data)
        {
            return CallRead ( m_middleware, CallInterface(), context, data);
        }

        /// <summary>
        /// The constructor hands the interface to the base class, and this cast reads it back from
        /// m_object.
        /// </summary>
        private AlgFileInterface CallInterface() 
        {
            return (AlgFileInterface)this.m_object;
        }
        
        /// <summary>
        /// Shared signature of every dispatch-table entry: the call context and the raw request
        /// bytes.
        /// </summary>
        public delegate Status delegateAlgFileInterfaceStub(UInt64 context,byte[] data);
        /// <summary>
        /// Sized by CountMethodId, so adding an enum value grows the table; the constructor must
        /// then also fill the new slot.
        /// </summary>
        private readonly delegateAlgFileInterfaceStub[] m_method = new delegateAlgFileInterfaceStub[(int)MethodId.CountMethodId];
        /// <summary>
        /// Value order fixes the wire ids: CallRelease is 0, GetSize 1, and so on up to Read at 6.
        /// CountMethodId is the count, not a method.
        /// </summary>
        private enum MethodId : byte
        {
			MethodIdCallRelease,
			MethodIdGetSize,
			MethodIdGetBlockSize,
			MethodIdGetCrc,
			MethodIdDeleteFile,
			MethodIdWrite,
			MethodIdRead,
            CountMethodId
        }
	}
}
