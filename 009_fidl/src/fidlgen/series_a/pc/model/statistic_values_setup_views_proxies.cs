/*
 * Client-side proxies that ask a remote object, through the middleware, for a set of yes/no
 * display flags for statistical values of a batch or of a block. Each public getter takes the
 * middleware and object id from the Proxy base, adds its own method id, and passes all three to a
 * static helper named after it with a Call prefix. The helper sends an empty request and gets back
 * a reply buffer. It reads one bool from that buffer with a Deserializer and returns a Status. If
 * the transport fails, the helper returns before reading anything and the out flag stays false.
 */
using fidlgen.fidl;
namespace fidlgen.series_a.pc.model
{
    /// <summary>
    /// Implements the batch interface through remote calls: each getter is one round trip with no
    /// arguments. The class declares no fields, so the only state it uses is what it reads from the
    /// Proxy base. It has ten getters, one for each method id below.
    /// </summary>
    public class IStatisticalValuesSetupBatchProxy : Proxy, IStatisticalValuesSetupBatch, IObject
    {
        /// <summary>
        /// Wire identifiers of the remote methods, sent as one byte with each call. The number, not
        /// the name, selects the method on the other side, so changing a value sends a getter to a
        /// different remote method. Ids 1 to 9 have the same meaning in the block proxy below.
        /// </summary>
        enum MethodId : byte {
            MethodIdGetShowMeanValue = 1,
            MethodIdGetShowNumbers = 2,
            MethodIdGetShowStandardDeviation = 3,
            MethodIdGetShowRange = 4,
            MethodIdGetShowVariationCoefficient = 5,
            MethodIdGetShowLowestValue = 6,
            MethodIdGetShowHighestValue = 7,
            MethodIdGetShowNumbersBelowLowerLimit = 8,
            MethodIdGetShowNumbersAboveUpperLimit = 9,
            /// <summary>
            /// Id 10 is the batch-name flag here, while the block proxy uses 10 for its block-name
            /// flag, so an id only has meaning within one interface.
            /// </summary>
            MethodIdGetShowBatchName = 10,
            /// <summary>
            /// One above the highest id: with ids 1 to 10 in use, this is 11.
            /// </summary>
            CountMethodId = 11,
        };
        /// <summary>
        /// Hands the middleware and object id to the Proxy base. Every getter later reads them back
        /// through GetProxyBase, so all calls from this instance go to this object id.
        /// </summary>
        public IStatisticalValuesSetupBatchProxy(Middleware middleware, ulong objectId) :
            base(middleware, objectId) {
        }
        /// <summary>
        /// Each getter passes its own MethodId. Every helper reads the same one-bool reply shape,
        /// so pairing a getter with the wrong id would return another flag with no error.
        /// </summary>
        public Status GetShowMeanValue(out bool _fidl_showMeanValue)
        {
            return CallGetShowMeanValue(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowMeanValue, out _fidl_showMeanValue);
        }
        public Status GetShowNumbers(out bool _fidl_showNumbers)
        {
            return CallGetShowNumbers(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowNumbers, out _fidl_showNumbers);
        }
        public Status GetShowStandardDeviation(out bool _fidl_showStandardDeviation)
        {
            return CallGetShowStandardDeviation(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowStandardDeviation, out _fidl_showStandardDeviation);
        }
        public Status GetShowRange(out bool _fidl_showRange)
        {
            return CallGetShowRange(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowRange, out _fidl_showRange);
        }
        public Status GetShowVariationCoefficient(out bool _fidl_showVariationCoefficient)
        {
            return CallGetShowVariationCoefficient(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowVariationCoefficient, out _fidl_showVariationCoefficient);
        }
        public Status GetShowLowestValue(out bool _fidl_showLowestValue)
        {
            return CallGetShowLowestValue(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowLowestValue, out _fidl_showLowestValue);
        }
        public Status GetShowHighestValue(out bool _fidl_showHighestValue)
        {
            return CallGetShowHighestValue(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowHighestValue, out _fidl_showHighestValue);
        }
        public Status GetShowNumbersBelowLowerLimit(out bool _fidl_showNumbersBelowLowerLimit)
        {
            return CallGetShowNumbersBelowLowerLimit(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowNumbersBelowLowerLimit, out _fidl_showNumbersBelowLowerLimit);
        }
        public Status GetShowNumbersAboveUpperLimit(out bool _fidl_showNumbersAboveUpperLimit)
        {
            return CallGetShowNumbersAboveUpperLimit(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowNumbersAboveUpperLimit, out _fidl_showNumbersAboveUpperLimit);
        }
        /// <summary>
        /// The last getter of this class, using the highest id, 10.
        /// </summary>
        public Status GetShowBatchName(out bool _fidl_showBatchName)
        {
            return CallGetShowBatchName(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowBatchName, out _fidl_showBatchName);
        }
        /// <summary>
        /// Runs one round trip for methodId on objectId and decodes a reply that holds one bool.
        /// The method id is a parameter, so the value the caller passes alone decides which remote
        /// method runs.
        /// </summary>
        static Status CallGetShowMeanValue(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showMeanValue)
        {
            // An out parameter must be set before any return. Presetting it means a failed call
            // hands back false: for example, a non-Ok transport status returns at the check below
            // with the flag still false.
            _fidl_showMeanValue = false;
            // The getter has no inputs, so no request bytes are sent.
            byte[] _fidl_request = null;
            // Sized to one byte, matching the single bool the reply carries. It is passed by ref,
            // so the middleware may replace the array, and the deserializer reads whichever array
            // is there after the call.
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            // A failed call returns the middleware's status unchanged, and the reply is never
            // read.
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            // The call's result is not checked. Whether the bool was read cleanly comes only from
            // the deserializer's status afterwards, so that check must stay after this read.
            _deserializer.Deserialize(ref _fidl_showMeanValue); // bool
            Status _statusFinal = _deserializer.GetStatus();
            // On a read failure the caller gets the deserializer's status instead of Ok and should
            // ignore the flag.
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            // Ok comes back only when both the remote call and the read succeeded.
            return Status.Ok;
        }
        /// <summary>
        /// Same sequence as the mean-value helper, called with id 2 and filling the numbers flag.
        /// </summary>
        static Status CallGetShowNumbers(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showNumbers)
        {
            _fidl_showNumbers = false;
            byte[] _fidl_request = null;
            // A new one-byte buffer is made on every call, so no reply array is shared between
            // calls of this helper.
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            // Returning here also skips creating the Deserializer, so a failed call does no
            // decoding.
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            _deserializer.Deserialize(ref _fidl_showNumbers); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Reached with id 3 from GetShowStandardDeviation. Apart from the out parameter it fills,
        /// its steps match every other helper.
        /// </summary>
        static Status CallGetShowStandardDeviation(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showStandardDeviation)
        {
            // False is the value the caller sees whenever the remote call itself fails.
            _fidl_showStandardDeviation = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            // The value is read straight into the out parameter through ref, so no temporary copy
            // is needed.
            _deserializer.Deserialize(ref _fidl_showStandardDeviation); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Id 4. Every helper in this class expects the same reply layout, one bool and nothing
        /// else, which is why each sizes the reply buffer at one byte.
        /// </summary>
        static Status CallGetShowRange(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showRange)
        {
            _fidl_showRange = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            // Non-Ok statuses from the middleware pass through as they are; this helper adds no
            // status codes of its own.
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            _deserializer.Deserialize(ref _fidl_showRange); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Id 5. Like the other helpers it is static and gets the middleware and object id as
        /// arguments, so it reads no instance state and its behaviour depends only on those
        /// arguments.
        /// </summary>
        static Status CallGetShowVariationCoefficient(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showVariationCoefficient)
        {
            _fidl_showVariationCoefficient = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            // If the reply is missing or too short for a bool, the problem shows up only through
            // the status check that follows, not here.
            _deserializer.Deserialize(ref _fidl_showVariationCoefficient); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Id 6, for the lowest-value flag.
        /// </summary>
        static Status CallGetShowLowestValue(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showLowestValue)
        {
            _fidl_showLowestValue = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            // Only the exact value Ok continues; any other status ends the call here.
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            _deserializer.Deserialize(ref _fidl_showLowestValue); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Id 7, for the highest-value flag.
        /// </summary>
        static Status CallGetShowHighestValue(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showHighestValue)
        {
            _fidl_showHighestValue = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            // The reply holds nothing after this bool, so nothing else is read.
            _deserializer.Deserialize(ref _fidl_showHighestValue); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Id 8, for the flag about values below the lower limit.
        /// </summary>
        static Status CallGetShowNumbersBelowLowerLimit(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showNumbersBelowLowerLimit)
        {
            _fidl_showNumbersBelowLowerLimit = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            _deserializer.Deserialize(ref _fidl_showNumbersBelowLowerLimit); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Id 9, the last id whose meaning is the same in the batch and block proxies.
        /// </summary>
        static Status CallGetShowNumbersAboveUpperLimit(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showNumbersAboveUpperLimit)
        {
            _fidl_showNumbersAboveUpperLimit = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            // After this read, the flag holds the remote answer only if the status check below
            // passes.
            _deserializer.Deserialize(ref _fidl_showNumbersAboveUpperLimit); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Id 10, the highest id of this class. The batch-name flag is the only getter here with no
        /// getter of the same name in the block proxy.
        /// </summary>
        static Status CallGetShowBatchName(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showBatchName)
        {
            // As in the other helpers, this stays false if the remote call fails.
            _fidl_showBatchName = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            _deserializer.Deserialize(ref _fidl_showBatchName); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            // As in every helper, this final Ok follows two passed checks: the call status and the
            // read status.
            return Status.Ok;
        }
    }
    /// <summary>
    /// Block counterpart of the batch proxy. It has the same nine flags under the same ids 1 to 9,
    /// then block-name and block-number flags under ids 10 and 11, eleven getters in all. Its
    /// helpers repeat the batch ones because each takes this class's own nested MethodId, which is
    /// private by default and cannot be passed from the other class.
    /// </summary>
    public class IStatisticalValuesSetupBlockProxy : Proxy, IStatisticalValuesSetupBlock, IObject
    {
        /// <summary>
        /// Sent as the method byte on every call. Ids 10 and 11 belong to this interface only; the
        /// batch proxy uses 10 for a different flag.
        /// </summary>
        enum MethodId : byte {
            MethodIdGetShowMeanValue = 1,
            MethodIdGetShowNumbers = 2,
            MethodIdGetShowStandardDeviation = 3,
            MethodIdGetShowRange = 4,
            MethodIdGetShowVariationCoefficient = 5,
            MethodIdGetShowLowestValue = 6,
            MethodIdGetShowHighestValue = 7,
            MethodIdGetShowNumbersBelowLowerLimit = 8,
            MethodIdGetShowNumbersAboveUpperLimit = 9,
            MethodIdGetShowBlockName = 10,
            MethodIdGetShowBlockNumber = 11,
            /// <summary>
            /// One above the highest id: with ids 1 to 11 in use, this is 12.
            /// </summary>
            CountMethodId = 12,
        };
        /// <summary>
        /// Stores nothing itself. The base receives both values, and the getters read them back
        /// through GetProxyBase.
        /// </summary>
        public IStatisticalValuesSetupBlockProxy(Middleware middleware, ulong objectId) :
            base(middleware, objectId) {
        }
        /// <summary>
        /// Same contract as the batch getter of the same name and id, but sent to this proxy's
        /// object id.
        /// </summary>
        public Status GetShowMeanValue(out bool _fidl_showMeanValue)
        {
            return CallGetShowMeanValue(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowMeanValue, out _fidl_showMeanValue);
        }
        public Status GetShowNumbers(out bool _fidl_showNumbers)
        {
            return CallGetShowNumbers(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowNumbers, out _fidl_showNumbers);
        }
        public Status GetShowStandardDeviation(out bool _fidl_showStandardDeviation)
        {
            return CallGetShowStandardDeviation(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowStandardDeviation, out _fidl_showStandardDeviation);
        }
        public Status GetShowRange(out bool _fidl_showRange)
        {
            return CallGetShowRange(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowRange, out _fidl_showRange);
        }
        public Status GetShowVariationCoefficient(out bool _fidl_showVariationCoefficient)
        {
            return CallGetShowVariationCoefficient(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowVariationCoefficient, out _fidl_showVariationCoefficient);
        }
        public Status GetShowLowestValue(out bool _fidl_showLowestValue)
        {
            return CallGetShowLowestValue(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowLowestValue, out _fidl_showLowestValue);
        }
        public Status GetShowHighestValue(out bool _fidl_showHighestValue)
        {
            return CallGetShowHighestValue(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowHighestValue, out _fidl_showHighestValue);
        }
        public Status GetShowNumbersBelowLowerLimit(out bool _fidl_showNumbersBelowLowerLimit)
        {
            return CallGetShowNumbersBelowLowerLimit(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowNumbersBelowLowerLimit, out _fidl_showNumbersBelowLowerLimit);
        }
        public Status GetShowNumbersAboveUpperLimit(out bool _fidl_showNumbersAboveUpperLimit)
        {
            return CallGetShowNumbersAboveUpperLimit(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowNumbersAboveUpperLimit, out _fidl_showNumbersAboveUpperLimit);
        }
        /// <summary>
        /// Id 10 here asks for the block-name flag, not the batch-name flag that id 10 selects in
        /// the batch proxy.
        /// </summary>
        public Status GetShowBlockName(out bool _fidl_showBlockName)
        {
            return CallGetShowBlockName(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowBlockName, out _fidl_showBlockName);
        }
        /// <summary>
        /// Uses id 11, which has no batch equivalent. Like every getter here it returns a bool flag
        /// through the out parameter, not a block number.
        /// </summary>
        public Status GetShowBlockNumber(out bool _fidl_showBlockNumber)
        {
            return CallGetShowBlockNumber(GetProxyBase.m_middleware, GetProxyBase.m_objectId, MethodId.MethodIdGetShowBlockNumber, out _fidl_showBlockNumber);
        }
        /// <summary>
        /// Same steps as the batch helper: empty request, one-byte reply, one bool read, and two
        /// status checks before Ok is returned.
        /// </summary>
        static Status CallGetShowMeanValue(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showMeanValue)
        {
            // Setting the out value first satisfies the language rule and leaves false behind on
            // an early return.
            _fidl_showMeanValue = false;
            byte[] _fidl_request = null;
            // One byte matches the single bool this reply carries.
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            // A middleware failure is returned as is, before any decoding.
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            // Any read problem is reported only by the status check that follows.
            _deserializer.Deserialize(ref _fidl_showMeanValue); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Id 2 for this interface, for the numbers flag.
        /// </summary>
        static Status CallGetShowNumbers(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showNumbers)
        {
            _fidl_showNumbers = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            _deserializer.Deserialize(ref _fidl_showNumbers); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Id 3, for the standard-deviation flag.
        /// </summary>
        static Status CallGetShowStandardDeviation(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showStandardDeviation)
        {
            _fidl_showStandardDeviation = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            // Ends the call on any non-Ok transport status; the flag stays false.
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            _deserializer.Deserialize(ref _fidl_showStandardDeviation); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Id 4, for the range flag.
        /// </summary>
        static Status CallGetShowRange(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showRange)
        {
            _fidl_showRange = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            // The value goes straight into the out parameter through ref.
            _deserializer.Deserialize(ref _fidl_showRange); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Id 5, for the variation-coefficient flag.
        /// </summary>
        static Status CallGetShowVariationCoefficient(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showVariationCoefficient)
        {
            _fidl_showVariationCoefficient = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            _deserializer.Deserialize(ref _fidl_showVariationCoefficient); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Id 6, for the lowest-value flag.
        /// </summary>
        static Status CallGetShowLowestValue(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showLowestValue)
        {
            _fidl_showLowestValue = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            _deserializer.Deserialize(ref _fidl_showLowestValue); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Id 7, for the highest-value flag.
        /// </summary>
        static Status CallGetShowHighestValue(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showHighestValue)
        {
            _fidl_showHighestValue = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            _deserializer.Deserialize(ref _fidl_showHighestValue); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Id 8, for the flag about values below the lower limit.
        /// </summary>
        static Status CallGetShowNumbersBelowLowerLimit(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showNumbersBelowLowerLimit)
        {
            _fidl_showNumbersBelowLowerLimit = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            _deserializer.Deserialize(ref _fidl_showNumbersBelowLowerLimit); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Id 9, for the flag about values above the upper limit.
        /// </summary>
        static Status CallGetShowNumbersAboveUpperLimit(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showNumbersAboveUpperLimit)
        {
            _fidl_showNumbersAboveUpperLimit = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            _deserializer.Deserialize(ref _fidl_showNumbersAboveUpperLimit); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Id 10 in this interface, for the block-name flag.
        /// </summary>
        static Status CallGetShowBlockName(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showBlockName)
        {
            _fidl_showBlockName = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            _deserializer.Deserialize(ref _fidl_showBlockName); // bool
            Status _statusFinal = _deserializer.GetStatus();
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            return Status.Ok;
        }
        /// <summary>
        /// Id 11, the highest id of this class; CountMethodId sits just above it.
        /// </summary>
        static Status CallGetShowBlockNumber(Middleware middleware, ulong objectId, MethodId methodId, out bool _fidl_showBlockNumber)
        {
            // False is what the caller gets if the remote call fails.
            _fidl_showBlockNumber = false;
            byte[] _fidl_request = null;
            byte[] _fidl_reply = new byte[1];
            // Proxy call.
            Status _status =
          middleware.RemoteProcedureCall(objectId, (byte)methodId, _fidl_request, ref _fidl_reply);
            // As in every helper, a non-Ok middleware status ends the call before any reading.
            if (_status != Status.Ok)
            {
                return _status;
            }
            // Deserialize the result
            Deserializer _deserializer = new Deserializer(_fidl_reply);
            // The only value in the reply; nothing is read after it.
            _deserializer.Deserialize(ref _fidl_showBlockNumber); // bool
            Status _statusFinal = _deserializer.GetStatus();
            // A failed read passes the deserializer's status to the caller in place of Ok.
            if (_statusFinal != Status.Ok)
            {
                return _statusFinal;
            }
            // Ok only after both the call and the read succeeded.
            return Status.Ok;
        }
    }
}
