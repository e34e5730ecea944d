/*
 * Code-behind for an edit page that checks its four numeric entries on every text change (whole
 * numbers for article number and block size, decimals for both tolerances) and saves its bound
 * view model when the page disappears.
 */
using Pelnenix.VelneVel.Core.Base;
using Pelnenix.VelneVel.Core.Measurements.ViewModels;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    public partial class EditApplicationPage
    {
        public EditApplicationPage() {
            InitializeComponent();
        }

        private void ArticleNumber_OnTextChanged(object sender, TextChangedEventArgs e) {
            // The validator gets the entry itself together with both its old and new text.
            NumericalEntryValidator.ValidateInt(ArticleNumber, e.OldTextValue, e.NewTextValue);
        }

        private void BlockSize_OnTextChanged(object sender, TextChangedEventArgs e) {
            NumericalEntryValidator.ValidateInt(BlockSize, e.OldTextValue, e.NewTextValue);
        }

        private void ToleranceTop_OnTextChanged(object sender, TextChangedEventArgs e) {
            NumericalEntryValidator.ValidateDouble(ToleranceTop, e.OldTextValue, e.NewTextValue);
        }

        private void ToleranceBottom_OnTextChanged(object sender, TextChangedEventArgs e) {
            NumericalEntryValidator.ValidateDouble(ToleranceBottom, e.OldTextValue, e.NewTextValue);
        }

        protected override void OnDisappearing() {
            // Saving happens only when the binding context is an EditApplicationPageViewModel; a
            // null or different context skips the save.
            if (BindingContext is EditApplicationPageViewModel viewModel)
                viewModel.Save();
            base.OnDisappearing();
        }
    }
}
