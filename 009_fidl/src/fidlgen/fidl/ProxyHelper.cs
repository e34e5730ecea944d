/*
 * Client-side pieces for objects that live on the other side. FidlException reports lookup
 * failures, and ProxyBaseFn holds the middleware and remote object id and forwards calls through
 * them. Proxy is an IObject that routes QueryInterface to the remote side and tells the remote
 * stub to release itself when the last local reference goes.
 */
using System;

namespace fidlgen.fidl
{
    public class FidlException : Exception
    {
        public FidlException() { }
        public FidlException(string message) : base(message) { }
        public FidlException(string message, Exception inner) : base(message, inner) { }
    }

    public class ProxyBaseFn
    {
        public ProxyBaseFn(Middleware middleware, ulong objectId)
        {
            m_middleware = middleware;
            m_objectId = objectId;
        }

        /// <summary>
        /// Method id 0 is kept for the stub release; ids of derived interfaces start at 1.
        /// </summary>
        public enum MethodId : byte
        {
            MethodIdCallStubRelease = 0x00,
            MethodIdDerivedStartValue = 0x01,
        };

        public Status CallStubRelease()
        {
            byte[] nobytes = null;
            // The release has no payload in either direction, so a null output buffer is enough.
            var error = m_middleware.RemoteProcedureCall(m_objectId, (byte)MethodId.MethodIdCallStubRelease, null, ref nobytes);
            return error;
        }
        public void Release(ulong refCounter)
        {
            // A count of one means the caller is about to drop the last local reference.
            if (refCounter == 1)
            {
                CallStubRelease();
            }
        }
        public Status QueryInterface(Guid requestedInterface, out IObject iface)
        {
            return m_middleware.QueryInterface(m_objectId, requestedInterface, out iface);
        }

        public Middleware m_middleware;
        public ulong m_objectId;
    }

    public class Proxy : DynamicIObject, IObject, IProxyAddOn
    {
        public Proxy(Middleware middleware, ulong objectId)
        {
            GetProxyBase = new ProxyBaseFn(middleware, objectId);
        }
        public override ulong Release()
        {
            // The count is read before base.Release lowers it, which is what ProxyBaseFn.Release
            // expects.
            GetProxyBase.Release(RefCounter());
            return base.Release();
        }
        public override Status QueryInterface(Guid requestedInterface, out IObject iface)
        {
            return GetProxyBase.QueryInterface(requestedInterface, out iface);
        }

        public ProxyBaseFn GetProxyBase { get; private set; }

        protected Middleware m_middleware => GetProxyBase.m_middleware;
        protected ulong m_objectId => GetProxyBase.m_objectId;
    }
}
