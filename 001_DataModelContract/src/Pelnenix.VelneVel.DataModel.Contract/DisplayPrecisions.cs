/*
 * Display precision levels; Low, Medium and High take the implicit values 0, 1 and 2.
 */
namespace Pelnenix.VelneVel.DataModel.Contract
{
    public enum DisplayPrecisions
    {
        Low,
        Medium,
        High
    }
}
