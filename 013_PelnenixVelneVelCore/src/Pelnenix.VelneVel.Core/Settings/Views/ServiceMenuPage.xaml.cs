/*
 * Xamarin.Forms content page whose layout and behavior come entirely from its XAML markup.
 */
using Prism.Navigation;
using Prism.Unity;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Settings.Views
{
    public partial class ServiceMenuPage : ContentPage
    {
        public ServiceMenuPage()
        {
            // Loads the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
