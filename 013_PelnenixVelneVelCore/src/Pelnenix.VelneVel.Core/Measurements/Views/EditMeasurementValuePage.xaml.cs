/*
 * Shows a carousel page for editing a measurement value, and saves the edit through its view model
 * whenever the page disappears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Pelnenix.VelneVel.Core.Measurements.ViewModels;
using Pelnenix.VelneVel.Core.Properties;
using Prism.Mvvm;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    /// <summary>
    /// View zum Bearbeiten eines Messwertes.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditMeasurementValuePage : CarouselPage
    {
        /// <summary>
        /// Standardkonstruktor für die View.
        /// </summary>
        public EditMeasurementValuePage()
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            // A null binding context, or one of another type, skips saving without error.
            if (this.BindingContext is EditMeasurementValuePageViewModel ViewModel)
            {
                ViewModel.Save();
            }
            // Saving happens before the base handler runs.
            base.OnDisappearing();
        }
    }
}
