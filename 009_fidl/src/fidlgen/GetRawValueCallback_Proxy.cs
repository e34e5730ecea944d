/*
 * Sends the two notifications of the raw-value callback interface to a remote object as one-way
 * calls, so the caller never waits for a reply. Each public method passes the middleware and
 * object id held by the base proxy, plus an id from the nested enum, to a static helper. The
 * helper sizes a byte buffer, serializes the arguments in declaration order and, only if the
 * serializer reports Ok, hands the buffer to the middleware. The methods return void, so a
 * serialization failure drops the call without any signal to the caller.
 */
using System;
using System.Runtime.InteropServices;
using fidlgen.fidl;
using fidlgen.Algos;

#pragma warning disable 1591

namespace fidlgen
{
    public class GetRawValueCallbackProxy : fidl.Proxy, GetRawValueCallback
    {
        public GetRawValueCallbackProxy(Middleware middleware, UInt64 objectId)
            : base(middleware, objectId)
        {
        }

        public void NewRawValue(
                    [In] byte _fidl_numberOfRawValues,
                    [In] MeasurementRawValue[] _fidl_rawValues,
                    [In] byte _fidl_numberOfValues,
                    [In] MeasurementResult[] _fidl_measurementResults
                    )
        {
            // The counts go out exactly as the caller gives them; they are serialized on their own
            // and are not taken from the array lengths.
            CallNewRawValue(
                        GetProxyBase.m_middleware,
                        GetProxyBase.m_objectId,
                        MethodId.MethodIdNewRawValue,
                    _fidl_numberOfRawValues,
                    _fidl_rawValues,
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

        static void CallNewRawValue(
                    Middleware middleware,
                    UInt64 objectId,
                    MethodId methodId,
                    [In] byte _fidl_numberOfRawValues,
                    [In] MeasurementRawValue[] _fidl_rawValues,
                    [In] byte _fidl_numberOfValues,
                    [In] MeasurementResult[] _fidl_measurementResults
                    )
        {
            // Size assumes one count byte, 9 bytes per raw value, a second count byte and 6 bytes
            // per result: 2 raw values and 3 results give 1 + 18 + 1 + 18 = 38 bytes, and because
            // both counts are bytes the largest buffer is 1 + 2295 + 1 + 1530 = 3827.
            byte[] requestBuffer = new byte[1 + 9 * _fidl_numberOfRawValues + 1 + 6 * _fidl_numberOfValues];
            Serializer serializer = new Serializer(ref requestBuffer);

            // Write order is the wire layout the receiver reads: count, raw values, count,
            // results.
            serializer.Serialize(_fidl_numberOfRawValues);
            serializer.Serialize(_fidl_rawValues);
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
            // The error status is serialized into a single byte.
            byte[] requestBuffer = new byte[1];
            Serializer serializer = new Serializer(ref requestBuffer);

            serializer.Serialize(_fidl_errorStatus);

            if (serializer.GetStatus() != Status.Ok)
                return;

            middleware.RemoteProcedureCallOneWay(objectId, (byte)methodId, requestBuffer);
        }

        /// <summary>
        /// Ids are cast to byte and sent as the method selector, so their numbering must stay in
        /// step with the receiving side; CountMethodId sits one past the last real id.
        /// </summary>
        enum MethodId : byte {
            MethodIdNewRawValue = 1,
            MethodIdCalcError = 2,

            CountMethodId = 3,
        }
    }

}
