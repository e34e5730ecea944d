/*
 * Reads values back out of a byte array in order, with one read index that every overload
 * advances, so calls must come in the same order and with the same types the writer used.
 * Primitives and enums are decoded with BitConverter, structs and arrays of structs through
 * Marshal, and byte arrays by plain copy. A read that would run past the end leaves its target
 * unchanged, does not move the index, and sets a status that nothing clears, so callers check
 * GetStatus after a sequence of reads. Interface references arrive as a 64-bit object id, which is
 * turned into a proxy through the middleware.
 */
using System;
using System.Runtime.InteropServices;

namespace fidlgen.fidl
{
    public class Deserializer
    {
        public Deserializer(byte[] buffer)
        {
            m_buffer = buffer;
            m_buffer_idx = 0;
        }

        public Status GetStatus()
        {
            return m_status;
        }

        /// <summary>
        /// True only when the index sits exactly at the end, which lets a caller detect trailing
        /// bytes that no read covered.
        /// </summary>
        public bool BufferConsumed()
        {
            return m_buffer.Length == m_buffer_idx;
        }

        /// <summary>
        /// The incoming value of obj only picks the width. PrimitiveGet boxes an enum as its
        /// underlying integer, the switch reads that many bytes, and the boxed result is unboxed
        /// back into _Type. BitConverter decodes in the host byte order, which matches Serializer's
        /// BitConverter.GetBytes on the same kind of machine.
        /// </summary>
        public void Deserialize<_Type>(ref _Type obj)
        {
            var tempObj = PrimitiveGet(obj);

            switch (tempObj)
            {
                case bool _:
                    {
                        var temp = new byte[sizeof(bool)];
                        CopyToValue(ref temp);
                        tempObj = BitConverter.ToBoolean(temp, 0);
                        break;
                    }
                case sbyte _:
                    {
                        // A single byte is reinterpreted, so 0xFF comes back as -1.
                        byte temp = 0;
                        CopyToValue(ref temp);
                        tempObj = (sbyte)temp;
                        break;
                    }
                case byte _:
                    {
                        byte temp = 0;
                        CopyToValue(ref temp);
                        tempObj = temp;
                        break;
                    }
                case short _:
                    {
                        var temp = new byte[sizeof(short)];
                        CopyToValue(ref temp);
                        tempObj = BitConverter.ToInt16(temp, 0);
                        break;
                    }
                case ushort _:
                    {
                        var temp = new byte[sizeof(ushort)];
                        CopyToValue(ref temp);
                        tempObj = BitConverter.ToUInt16(temp, 0);
                        break;
                    }
                case int _:
                    {
                        var temp = new byte[sizeof(int)];
                        CopyToValue(ref temp);
                        tempObj = BitConverter.ToInt32(temp, 0);
                        break;
                    }
                case uint _:
                    {
                        var temp = new byte[sizeof(uint)];
                        CopyToValue(ref temp);
                        tempObj = BitConverter.ToUInt32(temp, 0);
                        break;
                    }
                case long _:
                    {
                        var temp = new byte[sizeof(long)];
                        CopyToValue(ref temp);
                        tempObj = BitConverter.ToInt64(temp, 0);
                        break;
                    }
                case ulong _:
                    {
                        var temp = new byte[sizeof(ulong)];
                        CopyToValue(ref temp);
                        tempObj = BitConverter.ToUInt64(temp, 0);
                        break;
                    }
                case float _:
                    {
                        var temp = new byte[sizeof(float)];
                        CopyToValue(ref temp);
                        tempObj = BitConverter.ToSingle(temp, 0);
                        break;
                    }
                // Types outside this list, such as double, decimal or char, throw without
                // consuming any bytes.
                default:
                    throw new Exception("Deserialization of this type is NOT supported!!");
            }

            obj = (_Type)tempObj;
        }

        /// <summary>
        /// The bool parameter only separates this overload from the primitive one. Exactly
        /// Marshal.SizeOf bytes are taken and the struct is built from them in its marshaled
        /// layout. If too few bytes remain, the array stays zeroed and the status records the
        /// overrun.
        /// </summary>
        public void Deserialize<_Type>(bool dummy, out _Type obj) where _Type : struct
        {
            var tempData = new byte[Marshal.SizeOf(typeof(_Type))];
            CopyToValue(ref tempData);
            // Pinning keeps the array from moving while PtrToStructure reads through its address,
            // and the finally frees the handle even if marshaling throws.
            var handle = GCHandle.Alloc(tempData, GCHandleType.Pinned);

            try
            {
                obj = (_Type)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(_Type));
            }
            finally
            {
#pragma warning disable 618
                handle.Free();
#pragma warning restore 618
            }
        }

        // deserialize byte[]
        public void Deserialize(ref byte[] obj)
        {
            // The caller's array length sets how many bytes are read; no length is taken from the
            // stream.
            CopyToValue(ref obj);
        }

        /// <summary>
        /// obj must already be allocated with the expected count, because nothing is read to learn
        /// it. Primitive and enum elements go through the generic overload, other value types are
        /// unmarshaled one by one like the struct overload, and reference element types throw.
        /// </summary>
        public void Deserialize<_Type>(ref _Type[] obj)
        {
            if (typeof(_Type).IsValueType)
            {
                for (var count = 0; count < obj.Length; count++)
                {
                    if (typeof(_Type).IsPrimitive || typeof(_Type).IsEnum)
                    {
                        Deserialize(ref obj[count]);
                    }
                    else
                    {
                        var tempData = new byte[Marshal.SizeOf(typeof(_Type))];
                        CopyToValue(ref tempData);
                        var handle = GCHandle.Alloc(tempData, GCHandleType.Pinned);

                        try
                        {
                            obj[count] = (_Type)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(_Type));
                        }
                        finally
                        {
#pragma warning disable 618
                            handle.Free();
#pragma warning restore 618
                        }
                    }
                }

                return;
            }

            throw new Exception("Deserialization of this array type is NOT supported!!");
        }

        /// <summary>
        /// On overrun the target and the index stay as they were. A later, shorter read can
        /// therefore still succeed even though the status already reports failure.
        /// </summary>
        private void CopyToValue(ref byte data)
        {
            if ((m_buffer_idx + 1) <= m_buffer.Length)
            {
                data = m_buffer[m_buffer_idx];
                m_buffer_idx++;
            }
            else
            {
                m_status = Status.InvalidBufferSize;
            }
        }

        /// <summary>
        /// Same rule as the single-byte read: an array that does not fit is not filled at all.
        /// </summary>
        private void CopyToValue(ref byte[] data)
        {
            if ((m_buffer_idx + data.Length) <= m_buffer.Length)
            {
                Array.Copy(m_buffer, m_buffer_idx, data, 0, data.Length);
                m_buffer_idx += data.Length;
            }
            else
            {
                m_status = Status.InvalidBufferSize;
            }
        }

        /// <summary>
        /// Reads the 8-byte object id that a Serializer wrote for an interface. An id of 0, or a
        /// failed read, yields null instead of a proxy.
        /// </summary>
        public static void Deserialize<_Interface>(Deserializer deserializer, Middleware middleware, ref _Interface obj)
            where _Interface : IObject
        {
            ulong objectId = 0;
            deserializer.Deserialize(ref objectId);

            if (deserializer.GetStatus() != Status.Ok)
            {
                objectId = 0;
            }

            IObject temp = null;
            obj = objectId != 0
                ? ProxyHelper.CreateProxy<_Interface>(middleware, objectId)
                : (_Interface)temp;
        }

        public static object PrimitiveGet<_Type>(_Type obj)
        {
            var type = obj.GetType();
            return type.IsEnum ? Convert.ChangeType(obj, type.GetEnumUnderlyingType()) : (object)obj;
        }

        private byte[] m_buffer;
        private int m_buffer_idx;
        /// <summary>
        /// Set to InvalidBufferSize by the first overrun and never reset.
        /// </summary>
        private Status m_status;
    }
}
