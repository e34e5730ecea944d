/*
 * Remote view of one measurement: two status getters, a pen id, a time, a reading count and an
 * enumerator of readings. Each getter is forwarded with its method id to a private static helper.
 * The helper sends an empty request and decodes a single value from a buffer sized for it. Enum
 * and uint results use 4 bytes, the time 8 bytes, and the readings enumerator an 8-byte reference
 * decoded with the middleware. Every helper sets its out value first, so a failed call yields a
 * default that looks like valid data unless the Status is checked.
 */
using fidlgen.fidl;


namespace fidlgen.series_a.pc.model {
    public class IMeasurementProxy : Proxy, IMeasurement {
        public IMeasurementProxy(fidl.Middleware middleware, ulong objectId)
            : base(middleware, objectId) {
        }

        /// <summary>
        /// On failure the out value is MeasurementStatus_t.Ok, the same as a genuine status. The
        /// returned Status must be checked before reading it.
        /// </summary>
        public Status GetMeasurementStatus(out MeasurementStatus_t _fidl_measurementStatus) {
            return CallGetMeasurementStatus(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetMeasurementStatus, out _fidl_measurementStatus);
        }

        /// <summary>
        /// Likewise, a failed call leaves VisibilityStatus_t.Visible in the out value.
        /// </summary>
        public Status GetVisibilityStatus(out VisibilityStatus_t _fidl_visibilityStatus) {
            return CallGetVisibilityStatus(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetVisibilityStatus, out _fidl_visibilityStatus);
        }

        public Status GetPenId(out uint _fidl_penId) {
            return CallGetPenId(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetPenId, out _fidl_penId);
        }

        /// <summary>
        /// measTime is the only 64-bit scalar in this class.
        /// </summary>
        public Status GetMeasTime(out ulong _fidl_measTime) {
            return CallGetMeasTime(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetMeasTime, out _fidl_measTime);
        }

        public Status GetReadingCount(out uint _fidl_readingCount) {
            return CallGetReadingCount(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetReadingCount, out _fidl_readingCount);
        }

        public Status EnumReadings(out IEnumReadings _fidl_enumReadings) {
            return CallEnumReadings(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdEnumReadings, out _fidl_enumReadings);
        }

        /// <summary>
        /// The default is set before the call, so even an early transport failure returns a defined
        /// enum value.
        /// </summary>
        private static fidl.Status CallGetMeasurementStatus(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out MeasurementStatus_t _fidl_measurementStatus) {
            _fidl_measurementStatus = MeasurementStatus_t.Ok;
            byte[] requestBytes = null;
            // The enum result is read from four bytes, like the other int-sized values.
            byte[] responseBytes = new byte[4];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            deserializer.Deserialize(ref _fidl_measurementStatus);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        private static fidl.Status CallGetVisibilityStatus(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out VisibilityStatus_t _fidl_visibilityStatus) {
            // Visible is only the fallback, set before the call.
            _fidl_visibilityStatus = VisibilityStatus_t.Visible;
            byte[] requestBytes = null;
            byte[] responseBytes = new byte[4];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            deserializer.Deserialize(ref _fidl_visibilityStatus);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        private static fidl.Status CallGetPenId(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out uint _fidl_penId) {
            // A pen id of 0 on failure is indistinguishable from a real 0 without the Status.
            _fidl_penId = 0;
            byte[] requestBytes = null;
            byte[] responseBytes = new byte[4];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            deserializer.Deserialize(ref _fidl_penId);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        private static fidl.Status CallGetMeasTime(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out ulong _fidl_measTime) {
            _fidl_measTime = 0;
            byte[] requestBytes = null;
            // Eight bytes for the ulong time. A 4-byte buffer here would not hold it.
            byte[] responseBytes = new byte[8];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            deserializer.Deserialize(ref _fidl_measTime);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        private static fidl.Status CallGetReadingCount(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out uint _fidl_readingCount) {
            // Zero on failure, which looks like a measurement with no readings unless the Status
            // is checked.
            _fidl_readingCount = 0;
            byte[] requestBytes = null;
            byte[] responseBytes = new byte[4];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            deserializer.Deserialize(ref _fidl_readingCount);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        private static fidl.Status CallEnumReadings(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out IEnumReadings _fidl_enumReadings) {
            _fidl_enumReadings = null;
            byte[] requestBytes = null;
            // An 8-byte object reference for the readings enumerator.
            byte[] responseBytes = new byte[8];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            // The enumerator is decoded with the middleware, as other interface results are. It
            // stays null if the transport call fails.
            fidl.Deserializer.Deserialize(deserializer, middleware, ref _fidl_enumReadings);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        /// <summary>
        /// Ids 1 to 6 follow the order of the public methods, and CountMethodId is 7, one past the
        /// last. Renumbering them changes which remote method runs.
        /// </summary>
        private enum MethodId : byte {
            MethodIdGetMeasurementStatus = 1,
            MethodIdGetVisibilityStatus = 2,
            MethodIdGetPenId = 3,
            MethodIdGetMeasTime = 4,
            MethodIdGetReadingCount = 5,
            MethodIdEnumReadings = 6,
            CountMethodId = 7,
        };
    }
}
