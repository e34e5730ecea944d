/*
 * Remote view of one reading with two getters: the value as a float and its ReadingStatus. Each is
 * a no-argument call whose 4-byte response is decoded into the out parameter, using the middleware
 * and object id from the Proxy base.
 */
using fidlgen.fidl;


namespace fidlgen.series_a.pc.model {
    public class IReadingProxy : Proxy, IReading {
        public IReadingProxy(fidl.Middleware middleware, ulong objectId)
            : base(middleware, objectId) {
        }

        public Status GetValue(out float _fidl_value) {
            return CallGetValue(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetValue, out _fidl_value);
        }

        /// <summary>
        /// The out value is the reading's own status, separate from the returned call Status. A
        /// failed call leaves it at ReadingStatus.OK.
        /// </summary>
        public Status GetStatus(out ReadingStatus _fidl_status) {
            return CallGetStatus(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetStatus, out _fidl_status);
        }

        private static fidl.Status CallGetValue(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out float _fidl_value) {
            // 0 on failure, so a zero reading is only meaningful when the Status is Ok.
            _fidl_value = 0;
            byte[] requestBytes = null;
            // A float fits in the four bytes read here.
            byte[] responseBytes = new byte[4];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            deserializer.Deserialize(ref _fidl_value);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        private static fidl.Status CallGetStatus(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out ReadingStatus _fidl_status) {
            // The OK default is set before the call and is not proof of success.
            _fidl_status = ReadingStatus.OK;
            byte[] requestBytes = null;
            byte[] responseBytes = new byte[4];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            deserializer.Deserialize(ref _fidl_status);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        /// <summary>
        /// GetValue is id 1 and GetStatus is id 2. CountMethodId is 3.
        /// </summary>
        private enum MethodId : byte {
            MethodIdGetValue = 1,
            MethodIdGetStatus = 2,
            CountMethodId = 3,
        };
    }
}
