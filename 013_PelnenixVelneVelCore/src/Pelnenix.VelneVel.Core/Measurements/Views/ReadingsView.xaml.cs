/*
 * A Xamarin.Forms view with compiled markup that can take a resource dictionary before its markup
 * loads.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class ReadingsView : ContentView
    {
        public ReadingsView()
        {
            InitializeComponent();
        }

        public ReadingsView(ResourceDictionary theme)
        {
            // Set before InitializeComponent so resource lookups made while loading the markup can
            // find the given dictionary.
            Resources = theme;
            InitializeComponent();
        }
    }
}
