/*
 * Energy-saving delay choices whose numeric values equal their minute counts, with Never as 0.
 */
namespace Pelnenix.VelneVel.DataModel.Impl.Settings
{
    public enum EnergySavingModeAfterMinutesEnum
    {
        Never = 0,
        One,
        Two,
        Five = 5,
        Ten = 10
    }
}
