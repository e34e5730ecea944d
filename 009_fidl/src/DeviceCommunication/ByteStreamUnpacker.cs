/*
 * Reads MessagePack values one after another from a single byte array. Each Unpack call reads at
 * the shared offset idx and advances it by the bytes consumed, so calls must follow the order in
 * which values were packed.
 */
using System;
using MessagePack;

namespace DeviceCommunication
{
    public class ByteStreamUnpacker
    {
        /// <summary>
        /// Starts at 0 and only grows; there is no way to rewind.
        /// </summary>
        private int idx;
        private readonly byte[] bytes;

        public ByteStreamUnpacker(byte[] bstream)
        {
            bytes = bstream;
        }

        public Double UnpackDouble()
        {
            int used;
            double tmp = MessagePackBinary.ReadDouble(bytes, idx, out used);
            idx += used;

            return tmp;
        }

        public long UnpackLong()
        {
            int used;
            long tmp = MessagePackBinary.ReadInt64(bytes, idx, out used);
            idx += used;

            return tmp;
        }

        public Int32 UnpackInt()
        {
            int used;
            Int32 tmp = MessagePackBinary.ReadInt32(bytes, idx, out used);
            idx += used;

            return tmp;
        }

        public byte UnpackByte()
        {
            int used;
            byte tmp = MessagePackBinary.ReadByte(bytes, idx, out used);
            idx += used;

            return tmp;
        }

        public int UnpackArrayHeader()
        {
            int used;
            // Returns only the element count; the elements themselves are read by the following
            // Unpack calls.
            int tmp = MessagePackBinary.ReadArrayHeader(bytes, idx, out used);
            idx += used;

            return tmp;
        }
    }
}
