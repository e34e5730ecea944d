/*
 * A popup page whose content comes from its XAML markup, compiled at build time.
 */
using Prism.Services;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ModalPage : PopupPage
    {
        public ModalPage()
        {
            // Builds the XAML-declared controls, which stay null until this call runs.
            InitializeComponent();
        }
    }
}
