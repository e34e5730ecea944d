/*
 * Content page whose XAML is compiled at build time, as the class attribute requests, so markup
 * errors surface early.
 */
using Prism.Navigation;
using Prism.Unity;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Settings.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetLogoPage : ContentPage
    {
        public SetLogoPage()
        {
            // Instantiates the compiled XAML controls.
            InitializeComponent();
        }
    }
}
