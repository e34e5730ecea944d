/*
 * Remote view of a sub-block with three getters: its number, its measurement count, and an
 * enumerator of its measurements. Each public method forwards to a private static helper with its
 * method id. The helper sends no request bytes and decodes one result from the response. The two
 * scalar results use 4-byte buffers. The enumerator is an 8-byte reference decoded by the
 * Deserializer overload that also takes the middleware. A failed call leaves the out value at its
 * default, so the Status decides whether it is usable.
 */
using fidlgen.fidl;


namespace fidlgen.series_a.pc.model {
    public class ISubBlockProxy : Proxy, ISubBlock {
        public ISubBlockProxy(fidl.Middleware middleware, ulong objectId)
            : base(middleware, objectId) {
        }

        /// <summary>
        /// number is a signed int, while the measurement count below is unsigned.
        /// </summary>
        public Status GetNumber(out int _fidl_number) {
            return CallGetNumber(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetNumber, out _fidl_number);
        }

        public Status GetMeasurementsCount(out uint _fidl_measurementsCount) {
            return CallGetMeasurementsCount(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetMeasurementsCount, out _fidl_measurementsCount);
        }

        /// <summary>
        /// The enumerator is null if the remote call fails.
        /// </summary>
        public Status EnumMeasurements(out IEnumMeasurements _fidl_enumMeasurements) {
            return CallEnumMeasurements(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdEnumMeasurements, out _fidl_enumMeasurements);
        }

        private static fidl.Status CallGetNumber(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out int _fidl_number) {
            // Defaults to 0 until decoding succeeds.
            _fidl_number = 0;
            byte[] requestBytes = null;
            byte[] responseBytes = new byte[4];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            deserializer.Deserialize(ref _fidl_number);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        private static fidl.Status CallGetMeasurementsCount(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out uint _fidl_measurementsCount) {
            // A count of 0 after failure is indistinguishable from an empty sub-block without the
            // Status.
            _fidl_measurementsCount = 0;
            byte[] requestBytes = null;
            byte[] responseBytes = new byte[4];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            deserializer.Deserialize(ref _fidl_measurementsCount);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        private static fidl.Status CallEnumMeasurements(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out IEnumMeasurements _fidl_enumMeasurements) {
            _fidl_enumMeasurements = null;
            byte[] requestBytes = null;
            // Eight bytes for the enumerator reference, matching the other interface results.
            byte[] responseBytes = new byte[8];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            // Decoded with the middleware so the interface result is handled like the other
            // proxies' references.
            fidl.Deserializer.Deserialize(deserializer, middleware, ref _fidl_enumMeasurements);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        /// <summary>
        /// Ids 1 to 3 in the order of the public methods, and CountMethodId is 4. The single byte
        /// sent per call selects the remote method.
        /// </summary>
        private enum MethodId : byte {
            MethodIdGetNumber = 1,
            MethodIdGetMeasurementsCount = 2,
            MethodIdEnumMeasurements = 3,
            CountMethodId = 4,
        };
    }
}
