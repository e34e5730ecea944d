/*
 * An in-memory tree for statistics that is never stored: a product holds blocks, each block holds
 * measurements, and each measurement holds readings. ProcessStatistic walks it in that order and
 * skips any level whose collection is null.
 */
using System.Collections.Generic;
using Pelnenix.VelneVel.DataModel.Contract;

namespace Pelnenix.VelneVel.DataModel.Impl
{
    public class StatisticBlockWithMeasurements
    {
        public IBlock Block { get; set; }

        public IEnumerable<StatisticMeasurementWithReadings> Measurements { get; set; }
    }

    public class StatisticMeasurementWithReadings
    {
        public IMeasurement Measurement { get; set; }

        public IEnumerable<IReading> Readings { get; set; }
    }

    public class StatisticProductWithBlocks
    {
        public IProduct Product { get; set; }

        public IEnumerable<StatisticBlockWithMeasurements> Blocks { get; set; }
    }
}
