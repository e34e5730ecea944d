// Frames the middleware's messages on a byte channel that may split or join them (BLE packets, TCP, COM port).
// A frame is: start byte 0xA5, payload length (2 bytes, little endian), payload, Crc16 of length and payload (2 bytes, little endian).
using System;
using System.Collections.Generic;
using fidlgen.fidl.crc;

namespace fidlgen.fidl.framing
{
    public class Framing : IChannel, IDataReceivedCallback
    {
        private const byte StartOfFrame = 0xA5;
        private const int HeaderSize = 3;
        private const int CrcSize = 2;

        private readonly IChannel m_lowerChannel;
        private readonly object m_writeLock = new object();
        private readonly List<byte> m_received = new List<byte>();
        private IDataReceivedCallback m_dataReceivedCallback;

        public Framing(IChannel lowerChannel)
        {
            m_lowerChannel = lowerChannel;
            m_lowerChannel.SetCallback(this);
        }

        public void SetCallback(IDataReceivedCallback dataReceivedCallback)
        {
            m_dataReceivedCallback = dataReceivedCallback;
        }

        public Status Write(byte[] data)
        {
            // The receiver drops any frame whose length exceeds this same limit, so both ends must
            // use the same configuration.
            if (data.Length > Configuration.Framing.MaxPayloadSize)
            {
                return Status.InvalidBufferSize;
            }

            var frame = new byte[HeaderSize + data.Length + CrcSize];
            frame[0] = StartOfFrame;
            frame[1] = (byte)data.Length;
            frame[2] = (byte)(data.Length >> 8);
            Array.Copy(data, 0, frame, HeaderSize, data.Length);
            // The CRC covers the two length bytes and the payload, but not the start byte. For
            // example, a 4-byte payload gives a 9-byte frame, and the CRC is computed over 6
            // bytes.
            var crc = Crc16.Calculate(Checked(frame, data.Length));
            frame[HeaderSize + data.Length] = (byte)crc;
            frame[HeaderSize + data.Length + 1] = (byte)(crc >> 8);

            // One frame at a time, so that the packets of two writers do not mix.
            lock (m_writeLock)
            {
                return m_lowerChannel.Write(frame);
            }
        }

        // Collects the bytes and hands each whole frame with a correct CRC upwards; bytes before a start byte
        // and a frame whose length or CRC is wrong are dropped, and the search goes on after its start byte.
        public Status OnDataReceived(byte[] data)
        {
            var status = Status.Ok;
            var payloads = new List<byte[]>();

            lock (m_received)
            {
                m_received.AddRange(data);

                while (true)
                {
                    var start = m_received.IndexOf(StartOfFrame);
                    // This drops everything before the first start byte, or the whole buffer if
                    // there is none. Afterwards the buffer is empty or begins with a start byte.
                    m_received.RemoveRange(0, start < 0 ? m_received.Count : start);

                    if (m_received.Count < HeaderSize)
                    {
                        break;
                    }

                    var length = m_received[1] | (m_received[2] << 8);
                    if (length > Configuration.Framing.MaxPayloadSize)
                    {
                        // Only the start byte is dropped, not the whole claimed frame, so a real
                        // start byte inside the bad frame is found on the next pass.
                        m_received.RemoveAt(0);
                        status = Status.InvalidBufferSize;
                        continue;
                    }

                    // A partial frame stays buffered until a later call brings the rest.
                    if (m_received.Count < HeaderSize + length + CrcSize)
                    {
                        break;
                    }

                    var frame = m_received.GetRange(0, HeaderSize + length + CrcSize).ToArray();
                    var crc = (ushort)(frame[HeaderSize + length] | (frame[HeaderSize + length + 1] << 8));

                    if (crc != Crc16.Calculate(Checked(frame, length)))
                    {
                        // As with a bad length, only the start byte is removed so the search can
                        // resume inside this frame.
                        m_received.RemoveAt(0);
                        status = Status.InvalidType;
                        continue;
                    }

                    m_received.RemoveRange(0, frame.Length);
                    var payload = new byte[length];
                    Array.Copy(frame, HeaderSize, payload, 0, length);
                    payloads.Add(payload);
                }
            }

            // Callbacks run outside the lock, so a receiver that writes back or blocks does not
            // hold up incoming data.
            foreach (var payload in payloads)
            {
                m_dataReceivedCallback?.OnDataReceived(payload);
            }

            // Returns Ok only if no frame was dropped in this call; the good payloads are
            // delivered either way.
            return status;
        }

        // The bytes the CRC covers: the length and the payload.
        private static byte[] Checked(byte[] frame, int length)
        {
            var bytes = new byte[HeaderSize - 1 + length];
            Array.Copy(frame, 1, bytes, 0, bytes.Length);
            return bytes;
        }
    }
}
