/*
 * Code-behind for a block-editing XAML page: three entries are checked as whole numbers on each
 * text change, and leaving the page saves through its view model.
 */
using Pelnenix.VelneVel.Core.Base;
using Pelnenix.VelneVel.Core.Measurements.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditBlockPage : ContentPage
    {

        public EditBlockPage()
        {
            InitializeComponent();
        }

        private void LotNumber_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            NumericalEntryValidator.ValidateInt(this.LotNumber, e.OldTextValue, e.NewTextValue);
        }

        private void LotSize_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            NumericalEntryValidator.ValidateInt(this.LotSize, e.OldTextValue, e.NewTextValue);
        }

        private void MissionNumber_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            NumericalEntryValidator.ValidateInt(this.MissionNumber, e.OldTextValue, e.NewTextValue);
        }

        protected  override void OnDisappearing()
        {
            // Saving is skipped when the binding context is null or is not an
            // EditBlockPageViewModel, so no error is raised in that case.
            if (this.BindingContext is EditBlockPageViewModel vm)
            {
                vm.Save();
            }

            // Save runs before the base handler each time the page disappears.
            base.OnDisappearing();
        }

        

    }
}
