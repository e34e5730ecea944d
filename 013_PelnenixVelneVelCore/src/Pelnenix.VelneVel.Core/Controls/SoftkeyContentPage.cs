/*
 * Subclasses the Xamarin.Forms ContentPage and adds one settable CancelsTouchesInView flag, which
 * nothing in this class reads.
 */
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Controls
{
    public class SoftkeyContentPage : ContentPage
    {
        public bool CancelsTouchesInView { get; set; }

        public SoftkeyContentPage()
        {
        }
    }
}
