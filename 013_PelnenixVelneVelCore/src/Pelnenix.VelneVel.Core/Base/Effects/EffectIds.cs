/*
 * Identifiers of custom effects, used to build routing effect names.
 */
namespace Pelnenix.VelneVel.Core.Base.Effects
{
    public static class EffectIds
    {
        public const string LabelSizeFontToFit = "FiLabelSizeFontToFit";
        public const string LongPressed = "FiLongPressed";
    }
}
