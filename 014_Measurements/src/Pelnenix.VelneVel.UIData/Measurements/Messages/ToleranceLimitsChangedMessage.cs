/*
 * Message that carries the id of a reading-type map whose tolerance limits changed; ReadingUi
 * refreshes itself when it receives it.
 */
namespace Pelnenix.VelneVel.UIData.Measurements.Messages
{
    public class ToleranceLimitsChangedMessage
    {
        public int ProductReadingTypeMapId { get; }

        public ToleranceLimitsChangedMessage(int productReadingTypeMapId)
        {
            ProductReadingTypeMapId = productReadingTypeMapId;
        }
    }
}
