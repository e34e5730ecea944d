/*
 * Wraps a local object for a remote caller. The constructor takes a reference on the object, and
 * derived stubs override Deserialize to dispatch incoming method ids. When the last reference is
 * released, the wrapped object is released and the stub is removed from the middleware.
 */
namespace fidlgen.fidl
{
    public class Stub : DynamicIObject, IObject
    {
        public Stub(IObject obj, Middleware middleware)
        {
            m_object = obj;
            m_middleware = middleware;
            m_object.AddRef();
        }

        /// <summary>
        /// Answers the proxy's release request before dropping the reference, so the reply still
        /// goes out even if this was the last one.
        /// </summary>
        public Status CallStubRelease(ulong context, byte[] data)
        {
            var status = m_middleware.RemoteProcedureCallResponse(context, Status.Ok);
            Release();
            return status;
        }

        public virtual Status Deserialize(ulong context, byte methodId, byte[] data)
        {
            // Method ids that the stub does not handle get InvalidMethod.
            return Status.InvalidMethod;
        }

        public override ulong Release()
        {
            // Runs only on the release that drops the last reference. The wrapped object is
            // therefore released once, and Middleware can no longer find this stub by id.
            if (RefCounter() == 1)
            {
                m_object.Release();
                m_middleware.UnregisterStub(this);
            }

            return base.Release();
        }

        public override Status QueryInterface(System.Guid requestedInterface, out IObject iface)
        {
            // A stub exposes no interfaces of its own; Middleware queries m_object instead.
            iface = null;
            return Status.InvalidType;
        }

        /// <summary>
        /// Public because Middleware matches and queries the wrapped object through it.
        /// </summary>
        public IObject m_object;
        protected Middleware m_middleware;
    }
}
