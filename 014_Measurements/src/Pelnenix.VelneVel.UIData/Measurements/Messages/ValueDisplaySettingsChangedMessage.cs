/*
 * Message that carries the id of a reading-type map whose display settings changed; ReadingUi
 * reformats its values when it receives it.
 */
namespace Pelnenix.VelneVel.UIData.Measurements.Messages
{
    public class ValueDisplaySettingsChangedMessage
    {
        public int ProductReadingTypeMapId { get; }

        public ValueDisplaySettingsChangedMessage(int productReadingTypeMapId)
        {
            ProductReadingTypeMapId = productReadingTypeMapId;
        }
    }
}
