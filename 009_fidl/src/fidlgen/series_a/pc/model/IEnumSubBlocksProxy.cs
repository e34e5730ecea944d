/*
 * Client-side enumerator over remote sub-blocks, used by IBlock.EnumSubBlocks. Next decodes an
 * 8-byte reference into an ISubBlock using the middleware-aware Deserializer overload. Reset makes
 * a call with no payload in either direction. Failures surface only as the returned Status.
 */
using fidlgen.fidl;


namespace fidlgen.series_a.pc.model {
    public class IEnumSubBlocksProxy : Proxy, IEnumSubBlocks {
        public IEnumSubBlocksProxy(fidl.Middleware middleware, ulong objectId)
            : base(middleware, objectId) {
        }

        public Status Next(out ISubBlock _fidl_subBlock) {
            return CallNext(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdNext, out _fidl_subBlock);
        }

        public Status Reset() {
            return CallReset(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdReset);
        }

        private static fidl.Status CallNext(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out ISubBlock _fidl_subBlock) {
            // The sub-block remains null if the remote call fails.
            _fidl_subBlock = null;
            byte[] requestBytes = null;
            byte[] responseBytes = new byte[8];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            // The decoder is given the middleware because the result is an interface, not a plain
            // value.
            fidl.Deserializer.Deserialize(deserializer, middleware, ref _fidl_subBlock);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        private static fidl.Status CallReset(fidl.Middleware middleware,
            ulong objectId, MethodId methodId) {
            byte[] requestBytes = null;
            // Reset returns nothing but a status, hence the null response buffer.
            byte[] responseBytes = null;
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        /// <summary>
        /// Next is sent as byte 1 and Reset as byte 2. CountMethodId is 3.
        /// </summary>
        private enum MethodId : byte {
            MethodIdNext = 1,
            MethodIdReset = 2,
            CountMethodId = 3,
        };
    }
}
