// The runtime's own stubs: any IObject (Release only) and fidl.IVersionInfo.
using System.Runtime.InteropServices;

namespace fidlgen.fidl
{
    /// <summary>
    /// Stub for a bare IObject: the only call it accepts is Release, and every other method id gets
    /// InvalidMethod.
    /// </summary>
    public class IObjectStub : Stub
    {
        public IObjectStub(Middleware middleware, IObject _interface) : base(_interface, middleware)
        {
        }

        public override Status Deserialize(ulong context, byte methodId, byte[] data)
        {
            return methodId == (byte)ProxyBaseFn.MethodId.MethodIdCallStubRelease ? CallStubRelease(context, data) : Status.InvalidMethod;
        }
    }

    public class IVersionInfoStub : Stub
    {
        /// <summary>
        /// Release is 0 as in the other stubs; GetVersion, at 1, is the only method it serves.
        /// </summary>
        private enum MethodId : byte
        {
            MethodIdCallRelease = 0,
            MethodIdGetVersion = 1,
        }

        public IVersionInfoStub(Middleware middleware, IVersionInfo _interface) : base(_interface, middleware)
        {
        }

        public override Status Deserialize(ulong context, byte methodId, byte[] data)
        {
            switch ((MethodId)methodId)
            {
                case MethodId.MethodIdCallRelease:
                    return CallStubRelease(context, data);
                case MethodId.MethodIdGetVersion:
                    return CallGetVersion(m_middleware, (IVersionInfo)m_object, context);
                default:
                    return Status.InvalidMethod;
            }
        }

        /// <summary>
        /// GetVersion takes no arguments, so the request data is not passed on. The packed IVersion
        /// has five one-byte fields, so the reply is 5 bytes. A failing GetVersion or encoder
        /// returns its status without a reply, and the worker thread then sends that status.
        /// </summary>
        public static Status CallGetVersion(Middleware middleware, IVersionInfo _interface, ulong context)
        {
            var status = _interface.GetVersion(out var version);
            if (status != Status.Ok)
            {
                return status;
            }

            var responseData = new byte[Marshal.SizeOf(typeof(IVersion))];
            var serializer = new Serializer(ref responseData);
            serializer.Serialize(false, version);
            status = serializer.GetStatus();
            if (status != Status.Ok)
            {
                return status;
            }

            return middleware.RemoteProcedureCallResponse(context, Status.Ok, responseData);
        }
    }
}
