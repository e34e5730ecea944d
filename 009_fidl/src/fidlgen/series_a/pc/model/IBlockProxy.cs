/*
 * Gives client code an IBlock whose methods all run on a remote object. Each public method passes
 * three things to a private static Call helper: the middleware and object id held by the Proxy
 * base, and its own method id. The helper sends an empty request and lets the middleware fill a
 * response buffer sized for the single result. It then decodes that buffer into the out parameter
 * and returns the first non-Ok Status it meets. Results that are themselves interfaces, a
 * sub-block or a sub-block enumerator, go through a Deserializer overload that is also handed the
 * middleware.
 */
using fidlgen.fidl;


namespace fidlgen.series_a.pc.model {
    /// <summary>
    /// The class has no fields of its own. The connection and the remote object id are read from
    /// GetProxyBase on every call, so two proxies built with the same id address the same remote
    /// object.
    /// </summary>
    public class IBlockProxy : Proxy, IBlock {
        /// <summary>
        /// objectId picks the remote instance and is passed unchanged as the first argument of
        /// every RemoteProcedureCall made by this proxy.
        /// </summary>
        public IBlockProxy(fidl.Middleware middleware, ulong objectId)
            : base(middleware, objectId) {
        }

        /// <summary>
        /// On any failure the out value stays at 0, so callers must check the returned Status
        /// before trusting versionId.
        /// </summary>
        public Status GetVersionId(out int _fidl_versionId) {
            return CallGetVersionId(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetVersionId, out _fidl_versionId);
        }

        public Status GetNumber(out int _fidl_number) {
            return CallGetNumber(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetNumber, out _fidl_number);
        }

        /// <summary>
        /// The name arrives as raw bytes in a 32-byte array. No text decoding or trimming is done
        /// here, so any conversion is left to the caller.
        /// </summary>
        public Status GetName(out byte[] _fidl_name) {
            return CallGetName(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetName, out _fidl_name);
        }

        public Status GetComment(out byte[] _fidl_comment) {
            return CallGetComment(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetComment, out _fidl_comment);
        }

        public Status GetProductName(out byte[] _fidl_productName) {
            return CallGetProductName(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetProductName, out _fidl_productName);
        }

        public Status GetProductNumber(out byte[] _fidl_productNumber) {
            return CallGetProductNumber(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetProductNumber, out _fidl_productNumber);
        }

        /// <summary>
        /// The sub-block stays null if the remote call itself fails.
        /// </summary>
        public Status GetCurrentSubBlock(out ISubBlock _fidl_subBlock) {
            return CallGetCurrentSubBlock(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetCurrentSubBlock, out _fidl_subBlock);
        }

        public Status GetSubBlockCount(out uint _fidl_subBlockCount) {
            return CallGetSubBlockCount(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetSubBlockCount, out _fidl_subBlockCount);
        }

        public Status EnumSubBlocks(out IEnumSubBlocks _fidl_enumSubBlocks) {
            return CallEnumSubBlocks(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdEnumSubBlocks, out _fidl_enumSubBlocks);
        }

        /// <summary>
        /// Every Call helper below follows the same steps: set the out value to a default, send the
        /// method id with no request payload, check the transport status, decode, then check the
        /// decoder status. The out value is assigned first because C# requires it before any
        /// return, including the early error returns.
        /// </summary>
        private static fidl.Status CallGetVersionId(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out int _fidl_versionId) {
            _fidl_versionId = 0;
            // These getters take no arguments, so the method id alone tells the remote side what
            // to run.
            byte[] requestBytes = null;
            // Four bytes hold one int result. The buffer goes to the middleware by ref, so the
            // middleware may also replace it.
            byte[] responseBytes = new byte[4];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            // A failed transport returns at once, leaving versionId at 0 and never creating a
            // decoder.
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            deserializer.Deserialize(ref _fidl_versionId);
            // Decoding errors are not thrown here. They are read back from the deserializer
            // afterwards, and that status is returned in place of Ok.
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        private static fidl.Status CallGetNumber(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out int _fidl_number) {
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

        private static fidl.Status CallGetName(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out byte[] _fidl_name) {
            // For byte-array results the out value is a fresh 32-byte array rather than null, so
            // even a failed call hands the caller a non-null array of that length.
            _fidl_name = new byte[32];
            byte[] requestBytes = null;
            // The response buffer matches the 32-byte out array. The same size is used for the
            // comment, product name and product number.
            byte[] responseBytes = new byte[32];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            deserializer.Deserialize(ref _fidl_name);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        /// <summary>
        /// Same 32-byte handling as CallGetName, sent with the comment method id.
        /// </summary>
        private static fidl.Status CallGetComment(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out byte[] _fidl_comment) {
            _fidl_comment = new byte[32];
            byte[] requestBytes = null;
            byte[] responseBytes = new byte[32];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            deserializer.Deserialize(ref _fidl_comment);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        private static fidl.Status CallGetProductName(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out byte[] _fidl_productName) {
            _fidl_productName = new byte[32];
            byte[] requestBytes = null;
            byte[] responseBytes = new byte[32];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            deserializer.Deserialize(ref _fidl_productName);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        private static fidl.Status CallGetProductNumber(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out byte[] _fidl_productNumber) {
            _fidl_productNumber = new byte[32];
            byte[] requestBytes = null;
            byte[] responseBytes = new byte[32];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            deserializer.Deserialize(ref _fidl_productNumber);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        private static fidl.Status CallGetCurrentSubBlock(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out ISubBlock _fidl_subBlock) {
            // Interface results default to null until decoding succeeds.
            _fidl_subBlock = null;
            byte[] requestBytes = null;
            // Eight bytes for an object reference, the same width as the ulong object ids proxies
            // are built with.
            byte[] responseBytes = new byte[8];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            // Plain values use the instance Deserialize. Interface results instead go through the
            // static overload that also receives the middleware this proxy calls through.
            fidl.Deserializer.Deserialize(deserializer, middleware, ref _fidl_subBlock);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        private static fidl.Status CallGetSubBlockCount(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out uint _fidl_subBlockCount) {
            // A failed call leaves the count at 0. Without the Status, that cannot be told apart
            // from a real count of zero.
            _fidl_subBlockCount = 0;
            byte[] requestBytes = null;
            byte[] responseBytes = new byte[4];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            deserializer.Deserialize(ref _fidl_subBlockCount);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        private static fidl.Status CallEnumSubBlocks(fidl.Middleware middleware,
            ulong objectId, MethodId methodId, out IEnumSubBlocks _fidl_enumSubBlocks) {
            _fidl_enumSubBlocks = null;
            byte[] requestBytes = null;
            byte[] responseBytes = new byte[8];
            var status = middleware.RemoteProcedureCall(objectId, (byte)methodId, requestBytes, ref responseBytes);
            if (status != fidl.Status.Ok)
                return status;
            var deserializer = new fidl.Deserializer(responseBytes);
            // Same interface decoding as CallGetCurrentSubBlock, yielding the enumerator over
            // sub-blocks.
            fidl.Deserializer.Deserialize(deserializer, middleware, ref _fidl_enumSubBlocks);
            status = deserializer.GetStatus();
            if (status != fidl.Status.Ok)
                return status;
            return fidl.Status.Ok;
        }

        /// <summary>
        /// These ids are sent as one byte in each call. They start at 1 and follow the order of the
        /// public methods, so renumbering or reordering them changes which remote method runs.
        /// </summary>
        private enum MethodId : byte {
            MethodIdGetVersionId = 1,
            MethodIdGetNumber = 2,
            MethodIdGetName = 3,
            MethodIdGetComment = 4,
            MethodIdGetProductName = 5,
            MethodIdGetProductNumber = 6,
            MethodIdGetCurrentSubBlock = 7,
            MethodIdGetSubBlockCount = 8,
            MethodIdEnumSubBlocks = 9,
            /// <summary>
            /// CountMethodId is one past the last real id: nine methods, so its value is 10. No
            /// method here sends it.
            /// </summary>
            CountMethodId = 10,
        };
    }
}
