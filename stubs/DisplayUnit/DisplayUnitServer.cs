// Stands in for the display unit's FIDL server: listens on this machine where the app's SerialTcp connects
// (port 3010) and serves the model of a file through the FIDL runtime (Framing, Middleware) and its generated stubs.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using fidlgen.fidl;
using fidlgen.fidl.framing;
using fidlgen.series_a.pc;

namespace DisplayUnit
{
    public sealed class DisplayUnitServer : IDisposable
    {
        public const int Port = 3010;

        private readonly TcpListener _listener;
        private readonly IDisplayUnit _displayUnit;

        private DisplayUnitServer(string file)
        {
            _displayUnit = ModelFile.Load(file);
            _listener = new TcpListener(IPAddress.Loopback, Port);
            _listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        // Starts listening on 127.0.0.1 with the model of the file; Dispose stops listening.
        public static DisplayUnitServer Start(string file) => new DisplayUnitServer(file);

        public void Dispose() => _listener.Stop();

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var socket = _listener.AcceptSocket();
                    new Thread(() => Serve(socket)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // stopped
            }
            catch (ObjectDisposedException)
            {
                // stopped
            }
        }

        // One connection: the app asks for the display unit's service and calls it until it closes the connection.
        private void Serve(Socket socket)
        {
            var channel = new SocketChannel(socket);
            var middleware = new Middleware(new Framing(channel), fidlgen.osal.Event.Event.Infinite);
            middleware.RegisterObject(_displayUnit, Pelnenix.Sdk.MMSInspection.Service.Guid);
            channel.Receive();
            middleware.Stop();
            socket.Close();
        }

        private class SocketChannel : IChannel
        {
            private readonly Socket _socket;
            private IDataReceivedCallback _callback;

            public SocketChannel(Socket socket) => _socket = socket;

            public void SetCallback(IDataReceivedCallback dataReceivedCallback) => _callback = dataReceivedCallback;

            public Status Write(byte[] data)
            {
                _socket.Send(data);
                return Status.Ok;
            }

            public void Receive()
            {
                var buffer = new byte[2048];
                try
                {
                    int count;
                    while ((count = _socket.Receive(buffer)) > 0)
                    {
                        var data = new byte[count];
                        Array.Copy(buffer, data, count);
                        _callback?.OnDataReceived(data);
                    }
                }
                catch (SocketException)
                {
                    // the app closed the connection
                }
            }
        }
    }
}
