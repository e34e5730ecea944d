/*
 * Reads twenty boolean flags from a remote object by remote procedure call, one flag per public
 * getter. Each getter forwards to a static Call helper and passes it the middleware and object id
 * inherited from Proxy, plus a fixed MethodId byte. Each helper sends no request payload and hands
 * a one-byte response buffer by ref to the middleware. It then deserializes one bool from whatever
 * buffer comes back. A non-Ok status from the call or from the deserializer is returned as it is,
 * Ok only when both succeed, and since the getters share no state beyond the inherited fields they
 * can be called in any order.
 */
using System.IO.Ports;
using System.Runtime.CompilerServices;

// ReSharper disable once CheckNamespace
namespace fidlgen.series_a.pc.model {
    /// <summary>
    /// Nothing is cached in the class itself, so every getter call goes to the middleware again,
    /// and two calls in a row may return different flags if the remote side changed in between.
    /// </summary>
    public class IStatisticalValuesSetupMeasurementProxy : fidlgen.fidl.Proxy, IStatisticalValuesSetupMeasurement, fidlgen.fidl.IObject {
        /// <summary>
        /// Keeps nothing of its own: the middleware and object id go to the Proxy base, and every
        /// getter later reads them back as m_middleware and m_objectId to address the remote
        /// object.
        /// </summary>
        public IStatisticalValuesSetupMeasurementProxy(fidlgen.fidl.Middleware middleware, ulong objectId) : base (middleware, objectId) {
        }
        /// <summary>
        /// Sends method id 1 and returns whatever status the helper reports; the out flag is only
        /// meaningful when that status is Ok.
        /// </summary>
        public fidl.Status GetShowMeanValue(out bool _fidl_showMeanValue) {
          return CallGetShowMeanValue(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowMeanValue, out _fidl_showMeanValue);
        }
        /// <summary>
        /// Same pattern with method id 2; a caller that ignores the status after a failed remote
        /// call gets false, from the helper's default assignment.
        /// </summary>
        public fidl.Status GetShowNumbers(out bool _fidl_showNumbers) {
          return CallGetShowNumbers(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowNumbers, out _fidl_showNumbers);
        }
        public fidl.Status GetShowLowestValue(out bool _fidl_showLowestValue) {
          return CallGetShowLowestValue(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowLowestValue, out _fidl_showLowestValue);
        }
        public fidl.Status GetShowHighestValue(out bool _fidl_showHighestValue) {
          return CallGetShowHighestValue(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowHighestValue, out _fidl_showHighestValue);
        }
        /// <summary>
        /// Uses method id 5; the getter adds nothing to the helper's result, so status and flag
        /// pass straight through.
        /// </summary>
        public fidl.Status GetShowStandardDeviation(out bool _fidl_showStandardDeviation) {
          return CallGetShowStandardDeviation(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowStandardDeviation, out _fidl_showStandardDeviation);
        }
        public fidl.Status GetShowRange(out bool _fidl_showRange) {
          return CallGetShowRange(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowRange, out _fidl_showRange);
        }
        public fidl.Status GetShowVariationCoefficient(out bool _fidl_showVariationCoefficient) {
          return CallGetShowVariationCoefficient(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowVariationCoefficient, out _fidl_showVariationCoefficient);
        }
        public fidl.Status GetShowNumbersBelowLowerLimit(out bool _fidl_showNumbersBelowLowerLimit) {
          return CallGetShowNumbersBelowLowerLimit(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowNumbersBelowLowerLimit, out _fidl_showNumbersBelowLowerLimit);
        }
        public fidl.Status GetShowNumbersAboveUpperLimit(out bool _fidl_showNumbersAboveUpperLimit) {
          return CallGetShowNumbersAboveUpperLimit(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowNumbersAboveUpperLimit, out _fidl_showNumbersAboveUpperLimit);
        }
        /// <summary>
        /// Uses method id 10, the first id past the single-digit range; as with all ids it still
        /// fits in the single byte sent by the helper.
        /// </summary>
        public fidl.Status GetShowBlockNumber(out bool _fidl_showBlockNumber) {
          return CallGetShowBlockNumber(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowBlockNumber, out _fidl_showBlockNumber);
        }
        public fidl.Status GetShowBlockName(out bool _fidl_showBlockName) {
          return CallGetShowBlockName(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowBlockName, out _fidl_showBlockName);
        }
        public fidl.Status GetShowBatchName(out bool _fidl_showBatchName) {
          return CallGetShowBatchName(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowBatchName, out _fidl_showBatchName);
        }
        /// <summary>
        /// Uses method id 13; the id must match the remote side's numbering, because the helper
        /// sends only this byte and the object id to select what is read.
        /// </summary>
        public fidl.Status GetShowJobName(out bool _fidl_showJobName) {
          return CallGetShowJobName(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowJobName, out _fidl_showJobName);
        }
        public fidl.Status GetShowJobInfo1(out bool _fidl_showJobInfo1) {
          return CallGetShowJobInfo1(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowJobInfo1, out _fidl_showJobInfo1);
        }
        public fidl.Status GetShowJobInfo2(out bool _fidl_showJobInfo2) {
          return CallGetShowJobInfo2(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowJobInfo2, out _fidl_showJobInfo2);
        }
        public fidl.Status GetShowJobInfo3(out bool _fidl_showJobInfo3) {
          return CallGetShowJobInfo3(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowJobInfo3, out _fidl_showJobInfo3);
        }
        /// <summary>
        /// Uses method id 17; the getter has no argument checks, so it cannot fail locally and
        /// every failure status comes from the middleware or the deserializer.
        /// </summary>
        public fidl.Status GetShowNdftLimit(out bool _fidl_showNdftLimit) {
          return CallGetShowNdftLimit(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowNdftLimit, out _fidl_showNdftLimit);
        }
        public fidl.Status GetShowDftMaxLimit(out bool _fidl_showDftMaxLimit) {
          return CallGetShowDftMaxLimit(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowDftMaxLimit, out _fidl_showDftMaxLimit);
        }
        public fidl.Status GetShowPercentAboveNdft(out bool _fidl_showPercentAboveNdft) {
          return CallGetShowPercentAboveNdft(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowPercentAboveNdft, out _fidl_showPercentAboveNdft);
        }
        /// <summary>
        /// Uses method id 20, the highest id in MethodId.
        /// </summary>
        public fidl.Status GetShowImoPassFailInformation(out bool _fidl_showImoPassFailInformation) {
          return CallGetShowImoPassFailInformation(this.m_middleware, this.m_objectId, MethodId.MethodIdGetShowImoPassFailInformation, out _fidl_showImoPassFailInformation);
        }
        /// <summary>
        /// Runs one request/response exchange in a fixed order: the call status must be Ok before
        /// the response is parsed, and the deserializer status must be Ok before Ok is reported to
        /// the caller.
        /// </summary>
        static fidl.Status CallGetShowMeanValue(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showMeanValue)
        {
          // An out parameter must be assigned before any return, and the first early return below
          // comes before deserialization, so on that path the caller receives false.
          _fidl_showMeanValue = default(bool);
          // The getter takes no arguments, so there is nothing to serialize and null is sent as
          // the request.
          var _request_in_bytes = (byte[])null;
          // Starts as a one-byte array, but the middleware receives it by ref and may replace it,
          // so the deserializer below reads whichever array this variable holds after the call.
          byte[] _response_out_bytes = new byte[1];
          // The enum's underlying type is byte, so the cast loses nothing; here
          // MethodIdGetShowMeanValue goes out as 1, together with the object id that selects the
          // remote target.
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          // On a non-Ok call status nothing is parsed, so no response bytes reach the flag and it
          // stays false.
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          // Wraps the response array; the single Deserialize call below is the only read made from
          // it.
          var _des = new fidl.Deserializer(_response_out_bytes);
          _des.Deserialize(ref _fidl_showMeanValue);
          // Deserialize's result is not used here, so whether the read worked is only learned by
          // asking GetStatus after it.
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          // Both checks have passed at this point, so the explicit Ok equals the deserializer
          // status just checked.
          return fidl.Status.Ok;
        }
        /// <summary>
        /// Same exchange as CallGetShowMeanValue; the helper is not bound to one id, and what it
        /// reads is decided only by the methodId its getter passes, here 2.
        /// </summary>
        static fidl.Status CallGetShowNumbers(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showNumbers)
        {
          _fidl_showNumbers = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          _des.Deserialize(ref _fidl_showNumbers);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        /// <summary>
        /// Same exchange with method id 3; as in every helper, the result comes from the remote
        /// side and is not computed locally.
        /// </summary>
        static fidl.Status CallGetShowLowestValue(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showLowestValue)
        {
          _fidl_showLowestValue = default(bool);
          var _request_in_bytes = (byte[])null;
          // One byte is allocated up front, as in every helper here; the ref parameter still lets
          // the middleware return a different array.
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          _des.Deserialize(ref _fidl_showLowestValue);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        static fidl.Status CallGetShowHighestValue(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showHighestValue)
        {
          _fidl_showHighestValue = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          _des.Deserialize(ref _fidl_showHighestValue);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        /// <summary>
        /// Same exchange with method id 5; a failed remote call returns before any Deserializer is
        /// created.
        /// </summary>
        static fidl.Status CallGetShowStandardDeviation(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showStandardDeviation)
        {
          _fidl_showStandardDeviation = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          _des.Deserialize(ref _fidl_showStandardDeviation);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        /// <summary>
        /// Same exchange with method id 6; the out flag is written by Deserialize through ref, so
        /// no separate assignment follows it.
        /// </summary>
        static fidl.Status CallGetShowRange(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showRange)
        {
          _fidl_showRange = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          _des.Deserialize(ref _fidl_showRange);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        static fidl.Status CallGetShowVariationCoefficient(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showVariationCoefficient)
        {
          _fidl_showVariationCoefficient = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          // The status returned here is the middleware's own value, passed up without change
          // through the helper and then the getter.
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          _des.Deserialize(ref _fidl_showVariationCoefficient);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        /// <summary>
        /// Same exchange with method id 8; the request stays null because, like all getters here,
        /// it has no input.
        /// </summary>
        static fidl.Status CallGetShowNumbersBelowLowerLimit(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showNumbersBelowLowerLimit)
        {
          _fidl_showNumbersBelowLowerLimit = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          _des.Deserialize(ref _fidl_showNumbersBelowLowerLimit);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        static fidl.Status CallGetShowNumbersAboveUpperLimit(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showNumbersAboveUpperLimit)
        {
          _fidl_showNumbersAboveUpperLimit = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          _des.Deserialize(ref _fidl_showNumbersAboveUpperLimit);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        /// <summary>
        /// Same exchange with method id 10; the Deserializer is local, so nothing carries over
        /// between calls.
        /// </summary>
        static fidl.Status CallGetShowBlockNumber(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showBlockNumber)
        {
          _fidl_showBlockNumber = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          // Reads exactly one bool; any bytes the response holds after it are not inspected.
          _des.Deserialize(ref _fidl_showBlockNumber);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        static fidl.Status CallGetShowBlockName(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showBlockName)
        {
          _fidl_showBlockName = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          _des.Deserialize(ref _fidl_showBlockName);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        /// <summary>
        /// Same exchange with method id 12; the helper is static, so it reads only the middleware
        /// and object id passed in.
        /// </summary>
        static fidl.Status CallGetShowBatchName(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showBatchName)
        {
          _fidl_showBatchName = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          _des.Deserialize(ref _fidl_showBatchName);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        /// <summary>
        /// Same exchange with method id 13; because the middleware and object id are parameters,
        /// the helper would address whichever object it is given.
        /// </summary>
        static fidl.Status CallGetShowJobName(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showJobName)
        {
          _fidl_showJobName = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          _des.Deserialize(ref _fidl_showJobName);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        /// <summary>
        /// Same exchange with method id 14, the first of three helpers that differ only in their
        /// id, 14 to 16.
        /// </summary>
        static fidl.Status CallGetShowJobInfo1(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showJobInfo1)
        {
          _fidl_showJobInfo1 = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          _des.Deserialize(ref _fidl_showJobInfo1);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        static fidl.Status CallGetShowJobInfo2(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showJobInfo2)
        {
          _fidl_showJobInfo2 = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          // Reads the one bool for id 15 into the out parameter passed by ref.
          _des.Deserialize(ref _fidl_showJobInfo2);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        /// <summary>
        /// Same exchange with method id 16, the last of those three.
        /// </summary>
        static fidl.Status CallGetShowJobInfo3(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showJobInfo3)
        {
          _fidl_showJobInfo3 = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          _des.Deserialize(ref _fidl_showJobInfo3);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        /// <summary>
        /// Same exchange with method id 17; the two status checks are the only failure paths, since
        /// no exception handling is present.
        /// </summary>
        static fidl.Status CallGetShowNdftLimit(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showNdftLimit)
        {
          _fidl_showNdftLimit = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          _des.Deserialize(ref _fidl_showNdftLimit);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        /// <summary>
        /// Same exchange with method id 18; the default false is set first so both early returns
        /// leave a defined value.
        /// </summary>
        static fidl.Status CallGetShowDftMaxLimit(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showDftMaxLimit)
        {
          _fidl_showDftMaxLimit = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          _des.Deserialize(ref _fidl_showDftMaxLimit);
          var _des_status = _des.GetStatus();
          // A failed deserialization is reported by returning this status, and the caller should
          // not rely on the flag in that case.
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        static fidl.Status CallGetShowPercentAboveNdft(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showPercentAboveNdft)
        {
          _fidl_showPercentAboveNdft = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          _des.Deserialize(ref _fidl_showPercentAboveNdft);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        /// <summary>
        /// Same exchange with method id 20, the highest id used by any helper.
        /// </summary>
        static fidl.Status CallGetShowImoPassFailInformation(fidl.Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showImoPassFailInformation)
        {
          _fidl_showImoPassFailInformation = default(bool);
          var _request_in_bytes = (byte[])null;
          byte[] _response_out_bytes = new byte[1];
          var _call_status = middleware.RemoteProcedureCall(objectId, (byte)methodId, _request_in_bytes, ref _response_out_bytes);
          if (_call_status != fidl.Status.Ok)
            return _call_status;
          var _des = new fidl.Deserializer(_response_out_bytes);
          // Reads the single bool for id 20 from the response array.
          _des.Deserialize(ref _fidl_showImoPassFailInformation);
          var _des_status = _des.GetStatus();
          if (_des_status != fidl.Status.Ok)
            return _des_status;
          return fidl.Status.Ok;
        }
        /// <summary>
        /// The byte underlying type matches the single byte the helpers send, so every id must stay
        /// within 0 to 255; numbering starts at 1, so no member has the value 0.
        /// </summary>
        enum MethodId : byte {
          /// <summary>
          /// Ids follow the order of the getters above, 1 through 20, and each getter passes its
          /// matching member to its helper.
          /// </summary>
          MethodIdGetShowMeanValue = 1,
          MethodIdGetShowNumbers = 2,
          MethodIdGetShowLowestValue = 3,
          MethodIdGetShowHighestValue = 4,
          MethodIdGetShowStandardDeviation = 5,
          MethodIdGetShowRange = 6,
          MethodIdGetShowVariationCoefficient = 7,
          MethodIdGetShowNumbersBelowLowerLimit = 8,
          MethodIdGetShowNumbersAboveUpperLimit = 9,
          MethodIdGetShowBlockNumber = 10,
          MethodIdGetShowBlockName = 11,
          MethodIdGetShowBatchName = 12,
          MethodIdGetShowJobName = 13,
          MethodIdGetShowJobInfo1 = 14,
          MethodIdGetShowJobInfo2 = 15,
          MethodIdGetShowJobInfo3 = 16,
          MethodIdGetShowNdftLimit = 17,
          MethodIdGetShowDftMaxLimit = 18,
          MethodIdGetShowPercentAboveNdft = 19,
          /// <summary>
          /// The last real id, 20; a new getter would need the next free value and would push
          /// CountMethodId up by one.
          /// </summary>
          MethodIdGetShowImoPassFailInformation = 20,
          /// <summary>
          /// One past the last id: with 20 ids numbered from 1, this comes to 21.
          /// </summary>
          CountMethodId = 21,
        };
    }
}
