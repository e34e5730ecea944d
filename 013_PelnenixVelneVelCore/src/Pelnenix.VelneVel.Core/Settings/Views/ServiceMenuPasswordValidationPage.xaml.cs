/*
 * Popup page, shown over the current screen via Rg.Plugins.Popup, whose content is defined in
 * XAML.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Enums;

using Prism.Unity;
using Prism.Navigation;
using Prism.Mvvm;

using Pelnenix.VelneVel.Core.Settings.ViewModels;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Settings.Views
{
    public partial class ServiceMenuPasswordValidationPage : PopupPage
    {
        public ServiceMenuPasswordValidationPage() : base()
        {
            // Builds the XAML-declared content after the PopupPage base constructor runs.
            InitializeComponent();
        }
    }
}
