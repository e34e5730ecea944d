/*
 * Carries channel bytes over the serial port from ComPort. Write sends synchronously on the
 * caller's thread, while Run, on the thread exposed by GetThread, polls the port and hands each
 * chunk it reads to the registered callback. The thread is created here but not started; the owner
 * starts it.
 */
using Pelnenix.Sdk.MMSInspection.FIDL.Channels;
using fidlgen.fidl;
using fidlgen.osal.details.Thread;
using fidlgen.osal.Thread;
using System;
using System.IO.Ports;
using System.Linq;
using System.Runtime.Versioning;

namespace Pelnenix.Sdk.MMSInspection.FIDL.Channels
{
    class SerialComm : ComPort, IThreadAddOn, IChannel
    {
        static readonly int BufferSize = 4096;

        IDataReceivedCallback m_dataReceivedCallback;
        readonly bool m_server;
        public fidlgen.osal.Thread.Thread GetThread { get; }

        public SerialComm(bool server) : base(server)
        {
            m_server = server;
            GetThread = new fidlgen.osal.Thread.Thread(new fidlgen.osal.details.Thread.Thread.delegateThreadProc(Run));
        }

        public void SetCallback(IDataReceivedCallback dataReceivedCallback)
        {
            m_dataReceivedCallback = dataReceivedCallback;
        }

        /// <summary>
        /// Any failure, including a write timeout after 500 ms, is reported as Offline instead of
        /// thrown.
        /// </summary>
        public Status Write(byte[] data)
        {
            Status ret = Status.Ok;
            try
            {
                Console.WriteLine("\t-> {0:X}", BitConverter.ToString(data));
                m_serial.Write(data, 0, data.Length);
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: " + ex.ToString());
                ret = Status.Offline;
            }
            return ret;
        }

        void Run()
        {
            byte[] data;
            byte[] buffer = new byte[BufferSize];
            while (true)
            {
                try
                {
                    int bytesCnt = BufferSize;
                    // Blocks until at least one byte arrives or the 500 ms read timeout elapses,
                    // and returns at most 4096 bytes, so longer messages arrive in several chunks.
                    bytesCnt = m_serial.Read(buffer, 0, bytesCnt);
                    if (bytesCnt > 0)
                    {
                        if (m_dataReceivedCallback != null)
                        {
                            // Copies only the bytes read into a fresh array, so the reused buffer
                            // can be overwritten on the next pass; bytes read while no callback is
                            // set are dropped.
                            data = buffer.Skip(0).Take(bytesCnt).ToArray();
                            Console.WriteLine("\t<- {0:X}", BitConverter.ToString(data));
                            m_dataReceivedCallback.OnDataReceived(data);
                        }
                    }
                }
                catch (TimeoutException)
                {
                }
                catch (Exception ex)
                {
                    // A timeout only means no data arrived, and the loop keeps polling; any other
                    // error ends the thread for good.
                    Console.WriteLine("ERROR: " + ex.ToString());
                    break;
                }
            }
        }
    }
}
