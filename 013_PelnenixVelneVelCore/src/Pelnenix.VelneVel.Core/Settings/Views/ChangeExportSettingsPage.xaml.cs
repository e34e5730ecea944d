/*
 * Code-behind for a Xamarin.Forms page; its constructor loads the paired XAML layout.
 */
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Settings.Views
{
    public partial class ChangeExportSettingsPage : ContentPage
    {
        public ChangeExportSettingsPage()
        {
            InitializeComponent();
        }
    }
}
