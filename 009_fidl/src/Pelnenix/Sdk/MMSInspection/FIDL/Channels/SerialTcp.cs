/*
 * Carries channel bytes over a TCP connection that is opened in the constructor. Write sends on
 * the caller's thread, and Run, on the thread exposed by GetThread, receives chunks and passes
 * each one to the registered callback until the peer closes or an error occurs. Stop closes the
 * socket to end that loop. The host comes from an environment variable, with a fixed fallback.
 */
using Pelnenix.Sdk.MMSInspection.FIDL.Channels;
using fidlgen.fidl;
using fidlgen.osal.details.Thread;
using fidlgen.osal.Thread;
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Versioning;
using System.Threading;

using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace Pelnenix.Sdk.MMSInspection.FIDL.Channels
{
    public class SerialTcp : IThreadAddOn, IChannel
    {
        static readonly ushort ClientPort = 3009;
        static readonly ushort ServerPort = 3010;

        IDataReceivedCallback m_dataReceivedCallback;
        readonly bool m_server;
        TcpClient m_tcp_client;

        public fidlgen.osal.Thread.Thread GetThread { get; }

        public SerialTcp(bool server)
        {
            Pelnenix.VelneVel.Tools.Contract.Logging.LogManager.DebugWriteLine("SerialTCP ctor");

            m_server = server;
            // The constructor connects at once, so it throws if the host cannot be reached.
            m_tcp_client = new TcpClient(Environment.GetEnvironmentVariable("VELNEVEL_DISPLAY_UNIT") ?? "192.168.4.1", ServerPort);
            Pelnenix.VelneVel.Tools.Contract.Logging.LogManager.DebugWriteLine("SerialTCP TcpClient created");

            // Linger enabled with zero seconds makes Close reset the connection at once,
            // discarding any unsent data.
            m_tcp_client.LingerState = new LingerOption(true, 0);
            GetThread = new fidlgen.osal.Thread.Thread(new fidlgen.osal.details.Thread.Thread.delegateThreadProc(Run));

            Pelnenix.VelneVel.Tools.Contract.Logging.LogManager.DebugWriteLine("SerialTCP ctor leaved");
        }

        ~SerialTcp()
        {
            m_tcp_client?.Close();
        }

        public void Stop()
        {
            // Closing the socket makes the blocking Receive in Run throw, which ends that loop
            // through the general catch.
            m_tcp_client.Client.Close();
            GetThread.Stop();
        }

        void IChannel.SetCallback(IDataReceivedCallback dataReceivedCallback)
        {
            m_dataReceivedCallback = dataReceivedCallback;
        }

        Status IChannel.Write(byte[] data)
        {
            Console.WriteLine("\t-> {0:X}", BitConverter.ToString(data));
            // Send blocks until the data is handed to the socket; a socket error is thrown to the
            // caller instead of being turned into a Status.
            m_tcp_client.Client.Send(data);
            return Status.Ok;
        }

        void Run()
        {
            byte[] buffer = new byte[2048];
            IPEndPoint endPoint;
            if(m_server)
                endPoint = new IPEndPoint(IPAddress.Loopback, ClientPort);
            else
                endPoint = new IPEndPoint(IPAddress.Loopback, ServerPort);

            try
            {
                while (true)
                {
                    // Receive returns 0 only when the peer shuts the connection down, which ends
                    // the loop; a single chunk may hold part of a message or several messages.
                    int bytesCnt = m_tcp_client.Client.Receive(buffer);
                    if (bytesCnt == 0)
                        break;
                    byte[] data = new byte[bytesCnt];
                    // The bytes are copied into a new array so the callback may keep it while the
                    // buffer is reused.
                    Array.Copy(buffer, data, bytesCnt);
                    if (data.Length > 0)
                    {
                        if (m_dataReceivedCallback != null)
                        {
                            Console.WriteLine("\t<- {0:X}", BitConverter.ToString(data));
                            m_dataReceivedCallback.OnDataReceived(data);
                        }
                    }
                }
            }
            catch (TimeoutException)
            {
                // should not occur...
            }
            catch (ThreadAbortException e)
            {
                Console.WriteLine("Thread aborted: " + e.ExceptionState.ToString());
            }
            catch (Exception e)
            {
                Console.WriteLine("ERROR: " + e.ToString());
            }
            finally
            {
                // Closes the stream, socket and client only if the connection is still marked as
                // connected.
                if(m_tcp_client.Connected)
                {
                    m_tcp_client.GetStream().Close();
                    m_tcp_client.Client.Close();
                    m_tcp_client.Close();
                }
            }
        }
    }
}
