// Stubs of IStatisticalValues, IStatisticalValuesSetupBatch and IStatisticalValuesSetupBlock, which StubHelper
// creates; no client calls their methods, so, like IObjectStub, they answer Release only.
using fidlgen.fidl;

namespace fidlgen.series_a.pc.model
{
    /// <summary>
    /// Adds no behaviour to IObjectStub. The typed constructor parameter only ties this stub to
    /// IStatisticalValues.
    /// </summary>
    public class IStatisticalValuesStub : IObjectStub
    {
        public IStatisticalValuesStub(Middleware middleware, IStatisticalValues _interface) : base(middleware, _interface)
        {
        }
    }

    /// <summary>
    /// Same pattern as IStatisticalValuesStub, bound to IStatisticalValuesSetupBatch.
    /// </summary>
    public class IStatisticalValuesSetupBatchStub : IObjectStub
    {
        public IStatisticalValuesSetupBatchStub(Middleware middleware, IStatisticalValuesSetupBatch _interface) : base(middleware, _interface)
        {
        }
    }

    /// <summary>
    /// Same pattern, bound to IStatisticalValuesSetupBlock.
    /// </summary>
    public class IStatisticalValuesSetupBlockStub : IObjectStub
    {
        public IStatisticalValuesSetupBlockStub(Middleware middleware, IStatisticalValuesSetupBlock _interface) : base(middleware, _interface)
        {
        }
    }
}
