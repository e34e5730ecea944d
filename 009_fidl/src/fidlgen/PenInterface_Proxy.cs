/*
 * Forwards calls on the pen interface to a remote object and waits for each to finish, returning
 * the status the middleware reports. Four methods register a callback object with the remote side,
 * and one sends a shutdown request with no arguments. Every registration takes the same path. The
 * callback is serialized through the middleware into an 8-byte request, its reference count is
 * raised before the call, and the count is lowered again only if the call fails. On success the
 * extra reference stays with the registration. A serialization error returns before any reference
 * is taken.
 */
using System;
using System.Runtime.InteropServices;
using fidlgen.fidl;
using fidlgen.Algos;
using fidlgen.Physic;
using fidlgen.ProbeFWDebug;

#pragma warning disable 1591

namespace fidlgen
{
    public class PenInterfaceProxy : fidl.Proxy, PenInterface
    {
        public PenInterfaceProxy(Middleware middleware, UInt64 objectId)
            : base(middleware, objectId)
        {
        }

        /// <summary>
        /// A non-Ok result means no extra reference to the callback is kept; Ok means one reference
        /// now stays with the registration.
        /// </summary>
        public fidl.Status SetCallback(
                    [In] GetValueCallback _fidl_callback
                    )
        {
            fidl.Status _fidl_status = CallSetCallback(
                        GetProxyBase.m_middleware,
                        GetProxyBase.m_objectId,
                        MethodId.MethodIdSetCallback,
                    _fidl_callback
                    );

            return _fidl_status;
        }

        public fidl.Status SetRawValueCallback(
                    [In] GetRawValueCallback _fidl_callback
                    )
        {
            fidl.Status _fidl_status = CallSetRawValueCallback(
                        GetProxyBase.m_middleware,
                        GetProxyBase.m_objectId,
                        MethodId.MethodIdSetRawValueCallback,
                    _fidl_callback
                    );

            return _fidl_status;
        }

        public fidl.Status SetProbeFWDataCallback(
                    [In] GetProbeFWDataCallback _fidl_callback
                    )
        {
            fidl.Status _fidl_status = CallSetProbeFWDataCallback(
                        GetProxyBase.m_middleware,
                        GetProxyBase.m_objectId,
                        MethodId.MethodIdSetProbeFWDataCallback,
                    _fidl_callback
                    );

            return _fidl_status;
        }

        public fidl.Status SetPhysicalValueCallback(
                    [In] GetPhysicalValueCallback _fidl_callback
                    )
        {
            fidl.Status _fidl_status = CallSetPhysicalValueCallback(
                        GetProxyBase.m_middleware,
                        GetProxyBase.m_objectId,
                        MethodId.MethodIdSetPhysicalValueCallback,
                    _fidl_callback
                    );

            return _fidl_status;
        }

        /// <summary>
        /// Sends an empty request; the result is just the status of the round trip.
        /// </summary>
        public fidl.Status SoftShutdown()
        {
            fidl.Status _fidl_status = CallSoftShutdown(
                        GetProxyBase.m_middleware,
                        GetProxyBase.m_objectId,
                        MethodId.MethodIdSoftShutdown
                    );

            return _fidl_status;
        }

        static fidl.Status CallSetCallback(
                    Middleware middleware,
                    UInt64 objectId,
                    MethodId methodId,
                    [In] GetValueCallback _fidl_callback
                    )
        {
            // Eight bytes hold the one serialized callback; nothing else goes into the request.
            byte[] requestBuffer = new byte[8];
            Serializer serializer = new Serializer(ref requestBuffer);

            // A failure here returns the serializer's status before AddRef runs, so the callback's
            // reference count stays unchanged.
            serializer.Serialize(middleware, _fidl_callback);
            if (serializer.GetStatus() != Status.Ok)
                return serializer.GetStatus();

            // The callback is collected in an array so the AddRef and Release loops work for any
            // number of interface arguments; both loops skip a null entry.
            fidl.IObject[] requestInterface = { _fidl_callback };

            foreach (fidl.IObject i in requestInterface)
            {
                // The reference is taken before the call so the callback stays alive even if the
                // caller drops its own reference right after registering.
                if (i != null)
                    i.AddRef();
            }

            // Reply data is never read; only the returned status decides the outcome.
            byte[] responseBuffer = null;
            Status _fidl_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBuffer, ref responseBuffer);
            if (_fidl_status != Status.Ok)
            {
                // On failure the reference taken above is given back, leaving the count as it was
                // before the call; on success nothing is released here.
                foreach (fidl.IObject i in requestInterface)
                {
                    if (i != null)
                        i.Release();
                }
                return _fidl_status;
            }

            return Status.Ok;
        }

        static fidl.Status CallSetRawValueCallback(
                    Middleware middleware,
                    UInt64 objectId,
                    MethodId methodId,
                    [In] GetRawValueCallback _fidl_callback
                    )
        {
            byte[] requestBuffer = new byte[8];
            Serializer serializer = new Serializer(ref requestBuffer);

            serializer.Serialize(middleware, _fidl_callback);
            if (serializer.GetStatus() != Status.Ok)
                return serializer.GetStatus();

            // Same reference handling as in CallSetCallback: AddRef before the call, Release only
            // if the call fails.
            fidl.IObject[] requestInterface = { _fidl_callback };

            foreach (fidl.IObject i in requestInterface)
            {
                if (i != null)
                    i.AddRef();
            }

            byte[] responseBuffer = null;
            Status _fidl_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBuffer, ref responseBuffer);
            if (_fidl_status != Status.Ok)
            {
                foreach (fidl.IObject i in requestInterface)
                {
                    if (i != null)
                        i.Release();
                }
                return _fidl_status;
            }

            return Status.Ok;
        }

        static fidl.Status CallSetProbeFWDataCallback(
                    Middleware middleware,
                    UInt64 objectId,
                    MethodId methodId,
                    [In] GetProbeFWDataCallback _fidl_callback
                    )
        {
            byte[] requestBuffer = new byte[8];
            Serializer serializer = new Serializer(ref requestBuffer);

            serializer.Serialize(middleware, _fidl_callback);
            if (serializer.GetStatus() != Status.Ok)
                return serializer.GetStatus();

            // Same reference handling again: the count is raised before the call and lowered only
            // on a failed status.
            fidl.IObject[] requestInterface = { _fidl_callback };

            foreach (fidl.IObject i in requestInterface)
            {
                if (i != null)
                    i.AddRef();
            }

            byte[] responseBuffer = null;
            Status _fidl_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBuffer, ref responseBuffer);
            if (_fidl_status != Status.Ok)
            {
                foreach (fidl.IObject i in requestInterface)
                {
                    if (i != null)
                        i.Release();
                }
                return _fidl_status;
            }

            return Status.Ok;
        }

        static fidl.Status CallSetPhysicalValueCallback(
                    Middleware middleware,
                    UInt64 objectId,
                    MethodId methodId,
                    [In] GetPhysicalValueCallback _fidl_callback
                    )
        {
            byte[] requestBuffer = new byte[8];
            Serializer serializer = new Serializer(ref requestBuffer);

            serializer.Serialize(middleware, _fidl_callback);
            if (serializer.GetStatus() != Status.Ok)
                return serializer.GetStatus();

            // As above: a successful registration keeps the reference taken here, and a failed one
            // releases it.
            fidl.IObject[] requestInterface = { _fidl_callback };

            foreach (fidl.IObject i in requestInterface)
            {
                if (i != null)
                    i.AddRef();
            }

            byte[] responseBuffer = null;
            Status _fidl_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBuffer, ref responseBuffer);
            if (_fidl_status != Status.Ok)
            {
                foreach (fidl.IObject i in requestInterface)
                {
                    if (i != null)
                        i.Release();
                }
                return _fidl_status;
            }

            return Status.Ok;
        }

        static fidl.Status CallSoftShutdown(
                    Middleware middleware,
                    UInt64 objectId,
                    MethodId methodId)
        {
            // A null request buffer sends the call with no argument bytes.
            byte[] requestBuffer = null;
            byte[] responseBuffer = null;
            Status _fidl_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBuffer, ref responseBuffer);
            if (_fidl_status != Status.Ok)
                return _fidl_status;

            return Status.Ok;
        }

        /// <summary>
        /// Ids 1 to 5 select the remote method and are sent cast to byte, so their order must stay
        /// in step with the receiving side; CountMethodId is one past the last.
        /// </summary>
        enum MethodId : byte {
            MethodIdSetCallback = 1,
            MethodIdSetRawValueCallback = 2,
            MethodIdSetProbeFWDataCallback = 3,
            MethodIdSetPhysicalValueCallback = 4,
            MethodIdSoftShutdown = 5,

            CountMethodId = 6,
        }
    }
}
