/*
 * Xamarin.Forms page whose XAML layout is compiled at build time and built when the page is
 * constructed.
 */
using Pelnenix.VelneVel.Core.Measurements.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectApplicationPage : ContentPage
    {
        public SelectApplicationPage()
        {
            // Creates the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
