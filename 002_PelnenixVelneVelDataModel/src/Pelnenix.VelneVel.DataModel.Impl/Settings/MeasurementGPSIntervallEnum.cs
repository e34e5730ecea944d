/*
 * GPS interval choices for measurement, each valued at the number its name spells.
 */
namespace Pelnenix.VelneVel.DataModel.Impl.Settings
{
    public enum MeasurementGPSIntervallEnum
    {
        Ten = 10,
        Twenty = 20,
        Fifty = 50,
        Hundred = 100
    }
}
