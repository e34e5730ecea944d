/*
 * A single stored value of a measurement, tied to a Measurement and to a ProductReadingTypeMap,
 * with its own tolerance bounds and an integer State. Its tolerances are plain doubles with no
 * NaN-to-null mapping, and ProcessStatistic skips readings whose State is negative.
 */
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataModel.Contract;

namespace Pelnenix.VelneVel.DataModel.Impl
{
    [TableAttribute(2200)]
    public class Reading : BaseEntity, IRootEntity, IReading
    {
        [ColumnAttribute(ReferenceTable = @"Measurement", NotNull = true, OnDeleteCascade = true)]
        public int MeasurementId { get; set; }

        [ColumnAttribute(ReferenceTable = @"ProductReadingTypeMap", NotNull = true, OnDeleteCascade = true)]
        public int ProductReadingTypeMapId { get; set; }

        public double Value { get; set; }

        public double ToleranceTop { get; set; }

        public double ToleranceBottom { get; set; }

        public int State { get; set; }
    }
}
