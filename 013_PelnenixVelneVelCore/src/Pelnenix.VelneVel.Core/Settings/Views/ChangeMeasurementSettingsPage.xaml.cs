/*
 * Xamarin.Forms page code-behind whose constructor builds the controls declared in the matching
 * XAML.
 */
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Settings.Views
{
    public partial class ChangeMeasurementSettingsPage : ContentPage
    {
        public ChangeMeasurementSettingsPage()
        {
            InitializeComponent();
        }
    }
}
