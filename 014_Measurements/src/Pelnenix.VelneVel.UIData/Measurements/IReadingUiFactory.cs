/*
 * Contract for creating a ReadingUi bound only to a reading-type map.
 */
namespace Pelnenix.VelneVel.UIData.Measurements
{
    public interface IReadingUiFactory
    {
        ReadingUi Create(IProductReadingTypeMapUi productReadingTypeMap);
    }
}
