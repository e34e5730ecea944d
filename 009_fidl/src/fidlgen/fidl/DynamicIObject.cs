// Base of the runtime's reference-counted objects (proxies, stubs): counts AddRef/Release.
using System;
using System.Linq;
using System.Threading;

namespace fidlgen.fidl
{
    /// <summary>
    /// Reference counting done with Interlocked, so calls from several threads do not lose updates;
    /// Release only decrements and frees nothing here.
    /// </summary>
    public abstract class DynamicIObject : IObject
    {
        /// <summary>
        /// Starts at 0; ProxyHelper.CreateProxy calls AddRef once, so a new proxy holds a count of
        /// 1.
        /// </summary>
        private long m_refCounter;

        public virtual ulong AddRef()
        {
            return (ulong)Interlocked.Increment(ref m_refCounter);
        }

        public virtual ulong Release()
        {
            return (ulong)Interlocked.Decrement(ref m_refCounter);
        }

        public virtual Status QueryInterface(Guid requestedInterface, out IObject iface)
        {
            return QueryThis(this, requestedInterface, out iface);
        }

        /// <summary>
        /// Interlocked.Read keeps the 64-bit read atomic on 32-bit platforms as well.
        /// </summary>
        protected ulong RefCounter()
        {
            return (ulong)Interlocked.Read(ref m_refCounter);
        }

        // An object answers for every FIDL interface that its class implements.
        internal static Status QueryThis(IObject obj, Guid requestedInterface, out IObject iface)
        {
            // Matches the GUID of any interface the runtime type implements, IObject included;
            // with no match, iface is null and the status is InvalidType.
            iface = obj.GetType().GetInterfaces().Any(x => x.GUID == requestedInterface) ? obj : null;
            return iface != null ? Status.Ok : Status.InvalidType;
        }
    }
}
