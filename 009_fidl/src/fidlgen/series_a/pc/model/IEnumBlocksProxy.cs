/*
 * Client-side enumerator over remote blocks. Next asks the remote enumerator for a block and
 * decodes the returned reference into an IBlock. Reset sends a call that carries no request and
 * expects no response. Both use the middleware and object id kept by the Proxy base, and both
 * report only through the returned Status.
 */
using fidlgen.fidl;


namespace fidlgen.series_a.pc.model {
    public class IEnumBlocksProxy : Proxy, IEnumBlocks {
        public IEnumBlocksProxy(fidl.Middleware middleware, ulong objectId)
            : base(middleware, objectId) {
        }

        public Status Next(out IBlock _fidl_block) {
            return CallNext(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdNext, out _fidl_block);
        }

        public Status Reset() {
            return CallReset(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdReset);
        }

        private static fidl.Status CallNext(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out IBlock _fidl_block) {
            // The block stays null if the transport call fails.
            _fidl_block = null;
            byte[] requestBytes = null;
            // Eight bytes for the block reference.
            byte[] responseBytes = new byte[8];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            fidl.Deserializer.Deserialize(deserializer, middleware, ref _fidl_block);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        private static fidl.Status CallReset(fidl.Middleware middleware,
            ulong objectId, MethodId methodId) {
            byte[] requestBytes = null;
            // Reset expects no payload back, so a null buffer is passed and only the status is
            // checked.
            byte[] responseBytes = null;
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        /// <summary>
        /// Next is id 1 and Reset is id 2 on the wire. CountMethodId is one past them.
        /// </summary>
        private enum MethodId : byte {
            MethodIdNext = 1,
            MethodIdReset = 2,
            CountMethodId = 3,
        };
    }
}
