/*
 * Creates a ReadingUi from a map only, so its entity and measurement stay unset until UpdateFrom
 * is called.
 */
namespace Pelnenix.VelneVel.UIData.Measurements
{
    public class ReadingUiFactory : IReadingUiFactory
    {
        public ReadingUi Create(IProductReadingTypeMapUi productReadingTypeMap)
        {
            return new ReadingUi(productReadingTypeMap);
        }
    }
}
