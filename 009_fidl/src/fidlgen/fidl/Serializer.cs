/*
 * Writes values in order into a caller-supplied byte array, mirroring Deserializer. One write
 * index is advanced by every overload; primitives and enums go through BitConverter, structs
 * through Marshal, and byte arrays as plain copies. The buffer never grows: a write that does not
 * fit is dropped whole, leaves the index unchanged and sets a status that is never cleared.
 * Interface references are written as the 64-bit id of a newly registered stub, from which the
 * receiving side can build a proxy.
 */
using System;
using System.Runtime.InteropServices;

namespace fidlgen.fidl
{
    public class Serializer
    {
        public Serializer(ref byte[] buffer)
        {
            m_buffer = buffer;
            m_buffer_idx = 0;
        }

        public Status GetStatus()
        {
            return m_status;
        }

        public bool BufferConsumed()
        {
            // True only when the writes filled the buffer exactly.
            return m_buffer.Length == m_buffer_idx;
        }

        /// <summary>
        /// An enum is written as its underlying integer, so its width follows that type; for
        /// example, an enum over byte takes one byte. Multi-byte values use the host byte order.
        /// </summary>
        public void Serialize<_Type>(_Type obj)
        {
            var tempObj = PrimitiveGet(obj);

            switch (tempObj)
            {
                case bool _:
                    CopyToBuffer(BitConverter.GetBytes((bool)tempObj));
                    break;
                case sbyte _:
                    // An sbyte of -1 goes through the int -1 and is stored as the byte 0xFF.
                    CopyToBuffer((byte)Convert.ToInt32((sbyte)tempObj));
                    break;
                case byte _:
                    CopyToBuffer((byte)tempObj);
                    break;
                case short _:
                    CopyToBuffer(BitConverter.GetBytes((short)tempObj));
                    break;
                case ushort _:
                    CopyToBuffer(BitConverter.GetBytes((ushort)tempObj));
                    break;
                case int _:
                    CopyToBuffer(BitConverter.GetBytes((int)tempObj));
                    break;
                case uint _:
                    CopyToBuffer(BitConverter.GetBytes((uint)tempObj));
                    break;
                case long _:
                    CopyToBuffer(BitConverter.GetBytes((long)tempObj));
                    break;
                case ulong _:
                    CopyToBuffer(BitConverter.GetBytes((ulong)tempObj));
                    break;
                case float _:
                    CopyToBuffer(BitConverter.GetBytes((float)tempObj));
                    break;
                default:
                    throw new Exception("Serialization of this type is NOT supported!!");
            }
        }

        /// <summary>
        /// The bool only selects this overload. The value's marshaled layout, Marshal.SizeOf bytes
        /// long, is copied in.
        /// </summary>
        public void Serialize<_Type>(bool dummy, _Type data)
        {
            var retByte = new byte[Marshal.SizeOf(data)];
            var handle = GCHandle.Alloc(retByte, GCHandleType.Pinned);

            try
            {
                Marshal.StructureToPtr(data, handle.AddrOfPinnedObject(), false);
            }
            finally
            {
#pragma warning disable 618
                handle.Free();
#pragma warning restore 618
            }
            CopyToBuffer(retByte);
        }

        // serialize byte[]
        public void Serialize(byte[] obj)
        {
            // Copies the bytes as they are. No length is written, so the reader must already know
            // it.
            CopyToBuffer(obj);
        }

        /// <summary>
        /// Elements are written back to back with no count. Primitives and enums go through the
        /// generic overload, other value types go through the struct overload, and arrays of
        /// reference types throw.
        /// </summary>
        public void Serialize<_Type>(_Type[] obj)
        {
            if (typeof(_Type).IsValueType)
            {
                for (var count = 0; count < obj.Length; count++)
                {
                    if (typeof(_Type).IsPrimitive || typeof(_Type).IsEnum)
                    {
                        Serialize(obj[count]);
                    }
                    else
                    {
                        Serialize(false, obj[count]);
                    }
                }

                return;
            }

            throw new Exception("Serialization of this array type is NOT supported!!");
        }

        /// <summary>
        /// On overflow nothing is written and the index does not move. A later, smaller write can
        /// therefore still land even though the status already reports failure.
        /// </summary>
        private void CopyToBuffer(byte data)
        {
            if ((m_buffer_idx + 1) <= m_buffer.Length)
            {
                m_buffer[m_buffer_idx] = data;
                m_buffer_idx++;
            }
            else
            {
                m_status = Status.InvalidBufferSize;
            }
        }

        /// <summary>
        /// Same rule as the single-byte copy: an array that does not fit is not written at all.
        /// </summary>
        private void CopyToBuffer(byte[] data)
        {
            if ((m_buffer_idx + data.Length) <= m_buffer.Length)
            {
                Array.Copy(data, 0, m_buffer, m_buffer_idx, data.Length);
                m_buffer_idx += data.Length;
            }
            else
            {
                m_status = Status.InvalidBufferSize;
            }
        }

        /// <summary>
        /// A null obj, or one for which no stub could be made, is written as id 0, which
        /// Deserializer turns back into null.
        /// </summary>
        public static void Serialize<_Interface>(Serializer serializer, Middleware middleware, _Interface obj)
            where _Interface : IObject
        {
            ulong objectId = 0;

            if (obj != null)
            {
                var tmpStub = RefHelper.MakeRef(StubHelper.CreateStub(middleware, obj));

                if (tmpStub != null)
                {
                    var stub = tmpStub.get();
                    objectId = middleware.RegisterStub(stub);
                }
            }

            // NOTE: We will always tries to make a stub from obj parameter in serializer. Stub will AddRef() so it's
            //       safe for client to release obj afterward.
            if (objectId != 0)
            {
                obj.Release();
            }

            // The id takes 8 bytes whether or not a stub was made, matching the reader's ulong
            // read.
            serializer.Serialize(objectId);
        }

        public void Serialize<_Interface>(Middleware middleware, _Interface obj)
            where _Interface : IObject
        {
            Serialize(this, middleware, obj);
        }

        public static object PrimitiveGet<_Type>(_Type obj)
        {
            var type = obj.GetType();
            return type.IsEnum ? Convert.ChangeType(obj, type.GetEnumUnderlyingType()) : (object)obj;
        }

        private byte[] m_buffer;
        private int m_buffer_idx;
        /// <summary>
        /// Set to InvalidBufferSize on the first overflow and never reset.
        /// </summary>
        private Status m_status;
    }
}
