/*
 * Two measurement modes: Standard is 0 and Continuous implicitly 1.
 */
namespace Pelnenix.VelneVel.DataModel.Impl.Settings
{
    public enum MeasurementModeEnum
    {
        Standard = 0,
        Continuous
    }
}
