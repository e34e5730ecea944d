/*
 * Reading record extending IBaseEntity: a measured Value with upper and lower tolerances and an
 * integer State, linked by MeasurementId.
 */
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;

namespace Pelnenix.VelneVel.DataModel.Contract
{
    public interface IReading : IBaseEntity
    {
        int MeasurementId { get; set; }
        int ProductReadingTypeMapId { get; set; }
        double Value { get; set; }
        double ToleranceTop { get; set; }
        double ToleranceBottom { get; set; }
        int State { get; set; }
    }
}
