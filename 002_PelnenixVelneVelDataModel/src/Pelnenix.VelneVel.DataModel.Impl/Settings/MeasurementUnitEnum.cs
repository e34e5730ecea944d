/*
 * Measurement units numbered 0 to 2 in order: Millimeter, Micrometer, Mil.
 */
namespace Pelnenix.VelneVel.DataModel.Impl.Settings
{
    public enum MeasurementUnitEnum
    {
        Millimeter = 0,
        Micrometer,
        Mil
    }
}
