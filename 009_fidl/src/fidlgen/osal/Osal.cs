// The operating-system layer (osal) of the FIDL runtime, on .NET threads and wait handles.
using System.Threading;

namespace fidlgen.osal.details.Thread
{
    public class Thread
    {
        public delegate void delegateThreadProc();

        private readonly delegateThreadProc m_threadProc;
        private System.Threading.Thread m_thread;
        private string m_name;

        public Thread(delegateThreadProc threadProc)
        {
            m_threadProc = threadProc;
        }

        // Set by Stop(); a thread procedure that loops checks it to end.
        public bool StopRequested { get; private set; }

        /// <summary>
        /// Each call clears StopRequested and then creates and starts a new background thread that
        /// runs the procedure, so a stopped instance can be started again. Being a background
        /// thread, it does not keep the process running.
        /// </summary>
        public void Start()
        {
            StopRequested = false;
            // A name given by SetName before Start is applied here.
            m_thread = new System.Threading.Thread(() => m_threadProc()) { IsBackground = true, Name = m_name };
            m_thread.Start();
        }

        /// <summary>
        /// Nothing here waits for or interrupts the thread. It ends only when its procedure notices
        /// the flag and returns.
        /// </summary>
        public void Stop()
        {
            StopRequested = true;
        }

        public void SetName(char[] name)
        {
            m_name = new string(name);

            // The running thread is renamed only if it has no name yet, which is the case when
            // SetName was not called before Start.
            if (m_thread != null && m_thread.Name == null)
            {
                m_thread.Name = m_name;
            }
        }
    }
}

namespace fidlgen.osal.Thread
{
    public class Thread : details.Thread.Thread
    {
        public Thread(delegateThreadProc threadProc) : base(threadProc)
        {
        }
    }
}

namespace fidlgen.osal.details.Event
{
    public class Event
    {
        public const ulong Infinite = uint.MaxValue;

        private readonly AutoResetEvent m_event = new AutoResetEvent(false);

        /// <summary>
        /// Clamps to the uint range: 5000 stays 5000, and any value at or above uint.MaxValue
        /// becomes Infinite.
        /// </summary>
        public static uint TimeoutFromMs(ulong timeoutMs)
        {
            return timeoutMs >= Infinite ? (uint)Infinite : (uint)timeoutMs;
        }

        public void Set()
        {
            m_event.Set();
        }

        public bool WaitWithTimeout(ulong timeoutMs)
        {
            // WaitOne takes an int, so values from int.MaxValue up to just below Infinite wait
            // int.MaxValue ms, while Infinite or more waits without limit. Each Set lets one
            // waiter through and then resets itself.
            return m_event.WaitOne(timeoutMs >= Infinite ? Timeout.Infinite : (int)System.Math.Min(timeoutMs, int.MaxValue));
        }
    }
}

namespace fidlgen.osal.Event
{
    public class Event : details.Event.Event
    {
    }
}
