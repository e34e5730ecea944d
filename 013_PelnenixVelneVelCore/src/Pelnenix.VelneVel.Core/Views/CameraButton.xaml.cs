/*
 * Code-behind for a reusable view; its constructor only builds the layout declared in the matching
 * XAML.
 */
using Prism.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Views
{
    public partial class CameraButton : ContentView
    {
        public CameraButton()
        {
            InitializeComponent();
        }
    }
}
