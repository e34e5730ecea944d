// The runtime types that Middleware, its callers and the generated code name: results, versions, message contexts, the worker thread.
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using fidlgen.osal.Thread;

namespace fidlgen.fidl
{
    public static class FidlResult
    {
        public const Status FIDL_Ok = Status.Ok;
    }

    public static class Configuration
    {
        public static class Framing
        {
            // Largest middleware message (header and arguments) that one frame carries.
            public const int MaxPayloadSize = 1024;
        }
    }

    // Version of the FIDL runtime, answered by the fidl.IVersionInfo service.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IVersion
    {
        /// <summary>
        /// Five one-byte fields with Pack = 1, so the struct marshals to exactly 5 bytes.
        /// </summary>
        public byte product;
        public byte major;
        public byte minor;
        public byte patch;
        public byte communication;
    }

    /// <summary>
    /// Pack = 1 leaves no padding, so Marshal.SizeOf is the plain sum of the field sizes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ObjectIdMessageResponseData
    {
        public MiddlewareMessage command;
        public ulong context;
        public ulong objectId;

        public ObjectIdMessageResponseData(MiddlewareMessage command, ulong context, ulong objectId)
        {
            this.command = command;
            this.context = context;
            this.objectId = objectId;
        }
    }

    // Completion of one request: the receiving side sets the status, the calling side waits for it.
    public class MessageContextBase
    {
        private readonly osal.Event.Event m_event = new osal.Event.Event();
        private Status m_status;

        public void Set(Status status)
        {
            // The status is stored before the event is set, so a waiter released by the event
            // reads the status of this call.
            m_status = status;
            m_event.Set();
        }

        public Status WaitWithTimeout(uint timeout)
        {
            // If the event is not set within the timeout, the result is Status.Timeout whatever
            // status was stored.
            return m_event.WaitWithTimeout(timeout) ? m_status : Status.Timeout;
        }
    }

    // A class, not a struct: its hash code is the context id of the call.
    public class RemoteProcedureCallMessageContext
    {
        public byte[] outputData;

        public RemoteProcedureCallMessageContext(byte[] outputData)
        {
            this.outputData = outputData;
        }
    }

    // Runs the calls that arrive for local stubs, one after the other, off the receiving thread.
    public class MiddlewareWorkerThread : IThreadAddOn
    {
        private readonly Middleware m_middleware;
        private readonly BlockingCollection<RxBufferNode> m_work = new BlockingCollection<RxBufferNode>();

        public MiddlewareWorkerThread(Middleware middleware)
        {
            m_middleware = middleware;
            GetThread = new osal.Thread.Thread(Run);
        }

        public osal.Thread.Thread GetThread { get; }

        /// <summary>
        /// Calls run in the order they are queued; the collection may be added to from any thread.
        /// </summary>
        public void QueueWork(RxBufferNode node)
        {
            m_work.Add(node);
        }

        private void Run()
        {
            while (!GetThread.StopRequested)
            {
                // The 100 ms take timeout makes the loop recheck StopRequested at least that
                // often; nodes still queued at stop are not executed.
                if (m_work.TryTake(out var node, 100))
                {
                    Execute(node);
                }
            }
        }

        private void Execute(RxBufferNode node)
        {
            // A local copy, because Release takes the middleware by ref and a readonly field
            // cannot be passed by ref here.
            var middleware = m_middleware;

            try
            {
                // The first buffer byte is the message kind; every kind other than
                // RemoteProcedureCall is handled as a one-way call.
                if ((MiddlewareMessage)node.buffer[0] == MiddlewareMessage.RemoteProcedureCall)
                {
                    var header = ToStruct<RemoteProcedureCallMessageData>(node, out var payload);
                    var status = Dispatch(header.objectId, header.context, (byte)header.methodId, payload);

                    // A stub answers a successful call itself; a failed call gets its status here.
                    if (status != Status.Ok)
                    {
                        middleware.RemoteProcedureCallResponse(header.context, status);
                    }
                }
                else
                {
                    var header = ToStruct<RemoteProcedureCallOneWayMessageData>(node, out var payload);
                    // One-way calls carry no context, and their status is dropped, so nothing is
                    // sent back.
                    Dispatch(header.objectId, 0, (byte)header.methodId, payload);
                }
            }
            finally
            {
                // The node is released even when decoding or the stub throws.
                node.Release(ref middleware);
            }
        }

        private Status Dispatch(ulong objectId, ulong context, byte methodId, byte[] payload)
        {
            var stub = m_middleware.StubFromObjectId(objectId);
            // An unknown object id gives InvalidType, which a two-way call sends back as its
            // response.
            return stub != null ? stub.Deserialize(context, methodId, payload) : Status.InvalidType;
        }

        private static _Header ToStruct<_Header>(RxBufferNode node, out byte[] payload) where _Header : struct
        {
            var decoder = new Deserializer(node.buffer);
            decoder.Deserialize(false, out _Header header);
            // The payload is the rest of the buffer after the header: a bufferSize of 40 with a
            // 24-byte header leaves 16 bytes. bufferSize must not be smaller than the header.
            payload = new byte[(int)node.bufferSize - Marshal.SizeOf(typeof(_Header))];
            decoder.Deserialize(ref payload);
            return header;
        }
    }

    // Only `using static` names them in the generated code.
    public static class Encoding
    {
    }

    public static class Strings
    {
    }
}
