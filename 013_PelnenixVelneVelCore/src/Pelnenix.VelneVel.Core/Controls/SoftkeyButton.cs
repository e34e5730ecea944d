/*
 * Subclasses the Xamarin.Forms Button and adds no members or behavior, so it serves only as a
 * distinct type.
 */
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Controls
{
    public class SoftkeyButton : Button
    {
        public SoftkeyButton()
        {
        }
    }
}
