/*
 * Code-behind for a reusable Xamarin.Forms view whose layout is declared in XAML and compiled at
 * build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsMesurementItemTemplate : ContentView
    {
        public SettingsMesurementItemTemplate()
        {
            // Builds the XAML-declared elements; without this call the view shows nothing.
            InitializeComponent();
        }
    }
}
