/*
 * Tests the FIDL middleware by joining a client and a server Middleware, each over its own
 * Framing, through an in-memory pipe that cuts every write into 7-byte pieces, so each frame
 * arrives in fragments. The server registers a Block under a service GUID. The client looks it up
 * and calls through the proxy, and the stubs' fixed values and statuses must come back unchanged.
 * Further tests check the error statuses for an unknown service, object or method, and that Stop
 * releases a registered object's reference only once. A last test checks that Framing refuses a
 * corrupted frame and still decodes a later good frame sent in two pieces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using fidlgen.fidl;
using fidlgen.fidl.framing;
using fidlgen.series_a.pc.model;
using Xunit;

namespace VelneVel.Tests.Device
{
    public class FidlRuntimeTests
    {
        // One end of an in-memory byte pipe; it hands written bytes to the other end in small pieces, as BLE does.
        private class PipeEnd : IChannel
        {
            /// <summary>
            /// Receives the bytes that the peer end writes; while it is null, writes arriving from
            /// the peer are silently dropped.
            /// </summary>
            private IDataReceivedCallback _callback;
            public PipeEnd Peer;

            public void SetCallback(IDataReceivedCallback dataReceivedCallback) => _callback = dataReceivedCallback;

            public Status Write(byte[] data)
            {
                // A 16-byte write goes out as pieces of 7, 7 and 2 bytes. Each piece is pushed
                // into the peer's callback before Write returns Ok, and the callback's status is
                // ignored.
                for (var i = 0; i < data.Length; i += 7)
                {
                    Peer._callback?.OnDataReceived(data.Skip(i).Take(7).ToArray());
                }

                return Status.Ok;
            }
        }

        /// <summary>
        /// Stub with fixed answers. GetComment and EnumSubBlocks return non-Ok statuses so that a
        /// failing status can be checked arriving at the proxy unchanged.
        /// </summary>
        private class Block : DynamicIObject, IBlock
        {
            public Status GetVersionId(out int versionId) { versionId = 3; return Status.Ok; }
            public Status GetNumber(out int number) { number = 42; return Status.Ok; }
            public Status GetName(out byte[] name) { name = System.Text.Encoding.ASCII.GetBytes("Block A"); return Status.Ok; }
            public Status GetComment(out byte[] comment) { comment = null; return Status.Offline; }
            public Status GetProductName(out byte[] productName) { productName = new byte[32]; return Status.Ok; }
            public Status GetProductNumber(out byte[] productNumber) { productNumber = new byte[32]; return Status.Ok; }
            /// <summary>
            /// Each call creates a new SubBlock, which the server must hand to the client as an
            /// object reference rather than as data.
            /// </summary>
            public Status GetCurrentSubBlock(out ISubBlock subBlock) { subBlock = new SubBlock(); return Status.Ok; }
            public Status GetSubBlockCount(out uint count) { count = 1; return Status.Ok; }
            public Status EnumSubBlocks(out IEnumSubBlocks enumSubBlocks) { enumSubBlocks = null; return Status.InvalidType; }
        }

        private class SubBlock : DynamicIObject, ISubBlock
        {
            public Status GetNumber(out int number) { number = 5; return Status.Ok; }
            public Status GetMeasurementsCount(out uint count) { count = 12; return Status.Ok; }
            public Status EnumMeasurements(out IEnumMeasurements enumMeasurements) { enumMeasurements = null; return Status.InvalidType; }
        }

        private static readonly Guid BlockService = new Guid("3F1C9E0A-5B7D-4A2E-9C41-6D8E2B7A1F03");

        /// <summary>
        /// Wires two pipe ends together, puts the server on one end and the client on the other,
        /// and registers a Block under BlockService on the server only.
        /// </summary>
        private static (Middleware client, Middleware server) Connect()
        {
            var a = new PipeEnd();
            var b = new PipeEnd { Peer = a };
            // Both Peer links must be set before any write, because Write dereferences Peer
            // without a null check.
            a.Peer = b;
            var server = new Middleware(new Framing(b), 2000);
            var client = new Middleware(new Framing(a), 2000);
            server.RegisterObject(new Block(), BlockService);
            return (client, server);
        }

        [Fact]
        public void ProxyCall_ReachesStubImplementation_AndReturnsOutValuesAndStatus()
        {
            var (client, server) = Connect();

            Assert.Equal(Status.Ok, client.GetRemoteService(BlockService, out IBlock block));
            // A remote service is returned as a generated proxy, not as the Block itself.
            Assert.IsType<IBlockProxy>(block);

            Assert.Equal(Status.Ok, block.GetNumber(out var number));
            Assert.Equal(42, number);
            Assert.Equal(Status.Ok, block.GetName(out var name));
            // Trailing zero bytes are trimmed in case the transported name buffer is longer than
            // its seven ASCII characters.
            Assert.Equal("Block A", System.Text.Encoding.ASCII.GetString(name).TrimEnd('\0'));
            // The stub's Offline status is carried back over the wire; the out value is discarded.
            Assert.Equal(Status.Offline, block.GetComment(out _));

            // An object passed back by a call arrives as a proxy of its own stub.
            Assert.Equal(Status.Ok, block.GetCurrentSubBlock(out var subBlock));
            Assert.Equal(Status.Ok, subBlock.GetMeasurementsCount(out var count));
            Assert.Equal(12u, count);

            client.Stop();
            server.Stop();
        }

        [Fact]
        public void UnknownServiceObjectOrMethod_ReturnsRuntimeErrorStatus()
        {
            var (client, server) = Connect();

            // An unregistered GUID gives InvalidType and a null out value, not a proxy.
            Assert.Equal(Status.InvalidType, client.GetRemoteService(Guid.NewGuid(), out IBlock missing));
            Assert.Null(missing);

            byte[] response = null;
            // Object id 0x1234 was never registered on the server, so the call fails before any
            // method lookup.
            Assert.Equal(Status.InvalidType, client.RemoteProcedureCall(0x1234, 1, null, ref response));

            client.GetRemoteService(BlockService, out IBlock block);
            // Reuses the object id of a real registered object, so the failure on the next line
            // comes from method 99 alone.
            var objectId = ((Proxy)block).GetProxyBase.m_objectId;
            Assert.Equal(Status.InvalidMethod, client.RemoteProcedureCall(objectId, 99, null, ref response));

            client.Stop();
            server.Stop();
        }

        [Fact]
        public void Stop_ReleasesRegisteredObjectsOnce_EvenWhenTheMiddlewareIsCollectedLater()
        {
            // The block is kept here so its reference count can be read after the Middleware that
            // held it has become unreachable.
            var block = new Block();
            RegisterAndStop(block);
            System.Threading.Thread.Sleep(300); // the worker thread ends within 100 ms of Stop
            // Forces any finalizer of the dropped Middleware to run, so that a second release
            // there would show up in the count.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            Assert.Equal(1UL, block.AddRef()); // registered (1), released by Stop (0)
        }

        /// <summary>
        /// Keeps the Middleware's only reference inside this frame, so it is unreachable once this
        /// method returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void RegisterAndStop(Block block)
        {
            // A Recorder has no peer, so this Middleware never gets a reply; only the register and
            // release are tested.
            var middleware = new Middleware(new Framing(new Recorder()), 2000);
            middleware.RegisterObject(block, BlockService);
            middleware.Stop();
        }

        /// <summary>
        /// Serves both as a channel that records what is written to it and as an upper-layer
        /// callback that records what is delivered to it.
        /// </summary>
        private class Recorder : IChannel, IDataReceivedCallback
        {
            public readonly List<byte[]> Data = new List<byte[]>();
            public void SetCallback(IDataReceivedCallback dataReceivedCallback) { }
            public Status Write(byte[] data) { Data.Add(data); return Status.Ok; }
            public Status OnDataReceived(byte[] data) { Data.Add(data); return Status.Ok; }
        }

        [Fact]
        public void Framing_RejectsFrameWithWrongCrc_AndKeepsReadingAfterIt()
        {
            var wire = new Recorder();
            // A single Write produces exactly one frame on the wire, as Single() asserts.
            new Framing(wire).Write(new byte[] { 1, 2, 3, 4 });
            var frame = wire.Data.Single();

            var upper = new Recorder();
            // The receiver's own channel is unused; bytes are fed straight into OnDataReceived.
            var receiver = new Framing(new Recorder());
            receiver.SetCallback(upper);

            var corrupted = (byte[])frame.Clone();
            // Flipping bits in the last byte must make the frame fail its check, so nothing
            // reaches the upper layer.
            corrupted[corrupted.Length - 1] ^= 0x5A;
            Assert.NotEqual(Status.Ok, receiver.OnDataReceived(corrupted));
            Assert.Empty(upper.Data);

            // The good frame is split after 3 bytes to show that reassembly across calls still
            // works after a rejected frame.
            receiver.OnDataReceived(frame.Take(3).ToArray());
            receiver.OnDataReceived(frame.Skip(3).ToArray());
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, upper.Data.Single());
        }
    }
}
