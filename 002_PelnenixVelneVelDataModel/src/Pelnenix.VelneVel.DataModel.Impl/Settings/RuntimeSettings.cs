/*
 * An in-memory holder of the current product and tester name, never stored.
 * ProductPersistenceService reads TesterName when it creates a product's first block.
 */
using Pelnenix.VelneVel.DataModel.Contract;

namespace Pelnenix.VelneVel.DataModel.Impl.Settings
{
    public class RuntimeSettings : IRuntimeSettings
    {
        public IProduct CurrentProduct { get; set; }

        public string TesterName { get; set; }
    }
}
