/*
 * Connects to the remote display unit over the TCP channel and runs commands through one worker
 * thread. Connect builds the chain of channel, framing and middleware, starts the channel's
 * receive thread and the command thread, and then asks the middleware for the display unit
 * interface. SendFidlCommand queues a command and signals a semaphore, and FidlAccess takes one
 * command from the queue per pass. Disconnect cancels the worker and stops the channel and the
 * middleware.
 */
using fidlgen.fidl;
using fidlgen.fidl.framing;
using fidlgen.series_a.pc;
using fidlgen.osal.Thread;

using Pelnenix.Sdk.MMSInspection.FIDL.Channels;

using System;
using System.Collections.Concurrent;
using System.Threading;

using DeviceCommunication.Contract;

using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace Pelnenix.Sdk.MMSInspection
{
    public class Service
    {
        ulong CommunicationTimeout = fidlgen.osal.Event.Event.Infinite;
        fidlgen.osal.Thread.Thread _fidlAccessThread;

        private readonly ConcurrentQueue<FidlCommand> _commandQueue = new System.Collections.Concurrent.ConcurrentQueue<FidlCommand>();
        /// <summary>
        /// Identifies the display unit service requested from the middleware in Connect.
        /// </summary>
        public static readonly Guid Guid = new Guid("D6C5C0E6-F7A6-3C47-A88E-85835C68EC25");

        /// <summary>
        /// It is static, so its count is shared by every Service instance, while each instance has
        /// its own queue.
        /// </summary>
        private static readonly SemaphoreSlim _commandQueueSemaphore = new SemaphoreSlim(0);

        private CancellationTokenSource _fidlAccessCts;

        private SerialTcp commChannel;

        private Middleware middleware;

        private Ref<IDisplayUnit> displayUnit;
        public Ref<IDisplayUnit> DisplayUnit { get { return displayUnit; } }

        public Service()
        {
        }

        public void Connect()
        {
            commChannel = new SerialTcp(false);
            commChannel.GetThread.Start();

            Framing framing = new Framing(commChannel);
            middleware = new Middleware(framing, CommunicationTimeout, 2ul, 10ul);

            // start access thread
            _fidlAccessCts = new CancellationTokenSource();
            _fidlAccessThread = new fidlgen.osal.Thread.Thread(new fidlgen.osal.details.Thread.Thread.delegateThreadProc(FidlAccess));
            _fidlAccessThread.Start();

            IDisplayUnit iface;
            middleware.GetRemoteService(Guid, out iface);
            displayUnit = RefHelper.MakeRef(iface);
        }

        public void SendFidlCommand(FidlCommand command)
        {
            _commandQueue.Enqueue(command);

            Log($"{this}.SendFidlCommand({command}). Queue size: {_commandQueue.Count}");
            _commandQueueSemaphore.Release();
            Log($"{this}.SendFidlCommand({command}). Semaphore Count: {_commandQueueSemaphore.CurrentCount}");
        }

        private void Log(string msg)
        {
            LogManager.DebugWriteLine(DateTime.Now.ToString("hh:mm:ss:fff") + " " + msg);
        }

        bool GetVersion(out IVersion version)
        {
            // get the version
            version = default(IVersion);
            IVersionInfo iface;
            // Copies the field into a local so that a concurrent Disconnect, which sets the field
            // to null, cannot break the check-then-use sequence.
            var currentMiddleware = middleware;
            if (currentMiddleware == null)
            {
                return false;
            }
            currentMiddleware.GetRemoteService(ProxyHelper.InfoServiceGuid, out iface);
            var info = RefHelper.MakeRef(iface);
            IVersion result;
            Status status = info.@get().GetVersion(out result);

            // Returns false when disconnected or when the remote call fails, leaving version at
            // its default.
            if(status == Status.Ok)
            {
                version = result;
                Log(this + " FIDL Version: Product: " + version.product + 
                    ", Major: " + version.major + ", Minor: " + version.minor +
                    ", Patch: " + version.patch + ", Communication: " + version.communication);
                return true;
            }
            else
            {
                return false;
            }
        }

        private void FidlAccess()
        {
            var token = _fidlAccessCts.Token;
            while (!token.IsCancellationRequested)
            {
                // The wait result is ignored: the loop tries a dequeue whether or not it was
                // signaled, so the semaphore only cuts the idle wait short.
                _commandQueueSemaphore.Wait(100);
                FidlCommand cmd;
                if (_commandQueue.TryDequeue(out cmd))
                {
                    Log($"{this} Dequeue {cmd}, Queue size: {_commandQueue.Count}");
                    // Only GetVersion is acted on; any other command is dequeued and dropped, and
                    // the version that is read is only logged.
                    if (cmd == FidlCommand.GetVersion)
                    {
                        Log($"{this}.FidlAccess() GetVersion...");
                        IVersion version;
                        GetVersion(out version);
                    }
                }
                // Because of this sleep, each pass takes at least 200 ms; if three commands are
                // queued together, the third is dequeued at least 400 ms after the first.
                System.Threading.Thread.Sleep(200);
            }
        }

        public void Disconnect()
        {
            // Cancelling first lets the worker leave its loop at its next check, within about 300
            // ms; Disconnect does not wait for that to happen.
            _fidlAccessCts?.Cancel();
            displayUnit = null;

            // Stopping the channel closes its socket, which ends the receive thread.
            commChannel?.Stop();
            middleware?.Stop();

            middleware = null;
            commChannel = null;
        }
    }
}
