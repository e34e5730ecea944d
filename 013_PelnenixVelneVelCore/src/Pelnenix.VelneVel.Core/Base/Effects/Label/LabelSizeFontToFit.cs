/*
 * Routing effect resolved by its full name, "Pelnenix." followed by the shared effect id.
 */
using Pelnenix.VelneVel.Core.Base.Effects;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Base.Effects.Label
{
    public class LabelSizeFontToFit : RoutingEffect
    {
        public LabelSizeFontToFit(): base($"Pelnenix.{EffectIds.LabelSizeFontToFit}"){ }
    }
}
