// Stubs of IStatisticalValues, IStatisticalValuesSetupBatch and IStatisticalValuesSetupBlock; method ids and
// response sizes are those of their proxies (IStatisticalValuesProxy.cs, statistic_values_setup_views_proxies.cs).
using fidlgen.fidl;

namespace fidlgen.series_a.pc.model
{
    internal static class StubResponse
    {
        // Answers a call with one value of the given wire size, or returns the implementation's error.
        public static Status Send<T>(Middleware middleware, ulong context, Status status, T value, int size)
        {
            if (status != Status.Ok)
            {
                return status;
            }

            var response = new byte[size];
            var serializer = new Serializer(ref response);
            if (value is byte[] bytes)
            {
                serializer.Serialize(bytes);
            }
            else
            {
                serializer.Serialize(value);
            }

            status = serializer.GetStatus();
            return status != Status.Ok ? status : middleware.RemoteProcedureCallResponse(context, Status.Ok, response);
        }
    }

    public class IStatisticalValuesStub : Stub
    {
        public IStatisticalValuesStub(Middleware middleware, IStatisticalValues _interface) : base(_interface, middleware)
        {
        }

        public override Status Deserialize(ulong context, byte methodId, byte[] data)
        {
            var i = (IStatisticalValues)m_object;
            var m = m_middleware;
            switch (methodId)
            {
                case 0: return CallStubRelease(context, data);
                case 1: return StubResponse.Send(m, context, i.GetValueType(out var valueType), valueType, 4);
                case 2: return StubResponse.Send(m, context, i.GetText1(out var text1), text1, 32);
                case 3: return StubResponse.Send(m, context, i.GetDateTime1(out var dateTime1), dateTime1, 8);
                case 4: return StubResponse.Send(m, context, i.GetDateTime2(out var dateTime2), dateTime2, 8);
                case 5: return StubResponse.Send(m, context, i.GetNumber(out var number), number, 4);
                case 6: return StubResponse.Send(m, context, i.GetStdDev(out var stdDev), stdDev, 4);
                case 7: return StubResponse.Send(m, context, i.GetMeanValue(out var meanValue), meanValue, 4);
                case 8: return StubResponse.Send(m, context, i.GetVariance(out var variance), variance, 4);
                case 9: return StubResponse.Send(m, context, i.GetCoeffOfVariation(out var coeffOfVariation), coeffOfVariation, 4);
                case 10: return StubResponse.Send(m, context, i.GetRange(out var range), range, 4);
                case 11: return StubResponse.Send(m, context, i.GetConfidenceInterval(out var confidenceInterval), confidenceInterval, 4);
                case 12: return StubResponse.Send(m, context, i.GetMinValue(out var minValue), minValue, 4);
                case 13: return StubResponse.Send(m, context, i.GetMaxValue(out var maxValue), maxValue, 4);
                case 14: return StubResponse.Send(m, context, i.GetNLowerTolMin(out var nLowerTolMin), nLowerTolMin, 4);
                case 15: return StubResponse.Send(m, context, i.GetNGreaterTolMax(out var nGreaterTolMax), nGreaterTolMax, 4);
                case 16: return StubResponse.Send(m, context, i.GetTolMin(out var tolMin), tolMin, 4);
                case 17: return StubResponse.Send(m, context, i.GetTolMax(out var tolMax), tolMax, 4);
                default: return Status.InvalidMethod;
            }
        }
    }

    public class IStatisticalValuesSetupBatchStub : Stub
    {
        public IStatisticalValuesSetupBatchStub(Middleware middleware, IStatisticalValuesSetupBatch _interface) : base(_interface, middleware)
        {
        }

        public override Status Deserialize(ulong context, byte methodId, byte[] data)
        {
            var i = (IStatisticalValuesSetupBatch)m_object;
            bool show;
            Status status;
            switch (methodId)
            {
                case 0: return CallStubRelease(context, data);
                case 1: status = i.GetShowMeanValue(out show); break;
                case 2: status = i.GetShowNumbers(out show); break;
                case 3: status = i.GetShowStandardDeviation(out show); break;
                case 4: status = i.GetShowRange(out show); break;
                case 5: status = i.GetShowVariationCoefficient(out show); break;
                case 6: status = i.GetShowLowestValue(out show); break;
                case 7: status = i.GetShowHighestValue(out show); break;
                case 8: status = i.GetShowNumbersBelowLowerLimit(out show); break;
                case 9: status = i.GetShowNumbersAboveUpperLimit(out show); break;
                case 10: status = i.GetShowBatchName(out show); break;
                default: return Status.InvalidMethod;
            }

            return StubResponse.Send(m_middleware, context, status, show, 1);
        }
    }

    public class IStatisticalValuesSetupBlockStub : Stub
    {
        public IStatisticalValuesSetupBlockStub(Middleware middleware, IStatisticalValuesSetupBlock _interface) : base(_interface, middleware)
        {
        }

        public override Status Deserialize(ulong context, byte methodId, byte[] data)
        {
            var i = (IStatisticalValuesSetupBlock)m_object;
            bool show;
            Status status;
            switch (methodId)
            {
                case 0: return CallStubRelease(context, data);
                case 1: status = i.GetShowMeanValue(out show); break;
                case 2: status = i.GetShowNumbers(out show); break;
                case 3: status = i.GetShowStandardDeviation(out show); break;
                case 4: status = i.GetShowRange(out show); break;
                case 5: status = i.GetShowVariationCoefficient(out show); break;
                case 6: status = i.GetShowLowestValue(out show); break;
                case 7: status = i.GetShowHighestValue(out show); break;
                case 8: status = i.GetShowNumbersBelowLowerLimit(out show); break;
                case 9: status = i.GetShowNumbersAboveUpperLimit(out show); break;
                case 10: status = i.GetShowBlockName(out show); break;
                case 11: status = i.GetShowBlockNumber(out show); break;
                default: return Status.InvalidMethod;
            }

            return StubResponse.Send(m_middleware, context, status, show, 1);
        }
    }
}
