/*
 * Sends the two notifications of the value callback interface as one-way remote calls: a batch of
 * measurement results, or an error status. Public methods pass the base proxy's middleware and
 * object id, plus an id from the nested enum, to static helpers that build and serialize the
 * request and send it only when serialization succeeds. A failure is dropped silently because the
 * methods return void.
 */
using System;
using System.Runtime.InteropServices;
using fidlgen.fidl;
using fidlgen.Algos;

#pragma warning disable 1591

namespace fidlgen
{
    public class GetValueCallbackProxy : fidl.Proxy, GetValueCallback
    {
        public GetValueCallbackProxy(Middleware middleware, UInt64 objectId)
            : base(middleware, objectId)
        {
        }

        public void NewValue(
                    [In] byte _fidl_numberOfValues,
                    [In] MeasurementResult[] _fidl_measurementResults
                    )
        {
            CallNewValue(
                        GetProxyBase.m_middleware,
                        GetProxyBase.m_objectId,
                        MethodId.MethodIdNewValue,
                    _fidl_numberOfValues,
                    _fidl_measurementResults
                    );
        }

        public void CalcError(
                    [In] CalcErrorStatus _fidl_errorStatus
                    )
        {
            CallCalcError(
                        GetProxyBase.m_middleware,
                        GetProxyBase.m_objectId,
                        MethodId.MethodIdCalcError,
                    _fidl_errorStatus
                    );
        }

        static void CallNewValue(
                    Middleware middleware,
                    UInt64 objectId,
                    MethodId methodId,
                    [In] byte _fidl_numberOfValues,
                    [In] MeasurementResult[] _fidl_measurementResults
                    )
        {
            // One count byte plus 6 bytes per result: 4 results give 1 + 24 = 25 bytes, and the
            // byte-typed count caps the buffer at 1 + 1530 = 1531.
            byte[] requestBuffer = new byte[1 + 6 * _fidl_numberOfValues];
            Serializer serializer = new Serializer(ref requestBuffer);

            // Count before array is the order the receiver reads; the count is written as given,
            // separately from the array.
            serializer.Serialize(_fidl_numberOfValues);
            serializer.Serialize(_fidl_measurementResults);

            if (serializer.GetStatus() != Status.Ok)
                return;

            middleware.RemoteProcedureCallOneWay(objectId, (byte)methodId, requestBuffer);
        }

        static void CallCalcError(
                    Middleware middleware,
                    UInt64 objectId,
                    MethodId methodId,
                    [In] CalcErrorStatus _fidl_errorStatus
                    )
        {
            // The error status fits in one byte.
            byte[] requestBuffer = new byte[1];
            Serializer serializer = new Serializer(ref requestBuffer);

            serializer.Serialize(_fidl_errorStatus);

            if (serializer.GetStatus() != Status.Ok)
                return;

            middleware.RemoteProcedureCallOneWay(objectId, (byte)methodId, requestBuffer);
        }

        /// <summary>
        /// Each proxy keeps its own numbering, so these ids match the raw-value proxy's only by
        /// value; they are sent cast to byte.
        /// </summary>
        enum MethodId : byte {
            MethodIdNewValue = 1,
            MethodIdCalcError = 2,

            CountMethodId = 3,
        }
    }

}
