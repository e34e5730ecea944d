/*
 * Code-behind for a Xamarin.Forms page; its constructor builds the controls declared in the page's
 * XAML.
 */
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Settings.Views
{
    public partial class ChangeSettingsPage
    {
        public ChangeSettingsPage()
        {
            InitializeComponent();
        }
    }
}
