/*
 * Popup page whose text entry takes focus the first time the page appears and has each text change
 * checked by a double validator.
 */
using System;
using Pelnenix.VelneVel.Core.Base;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AskForStandardPage : PopupPage
    {
        public AskForStandardPage()
        {
            InitializeComponent();
            Appearing += OnPageAppearing;
        }

        private void OnPageAppearing(object sender, EventArgs e)
        {
            StandardValueEntry.Focus();
            // Unsubscribing here makes the focus call run only on the first appearance, not when
            // the popup reappears.
            Appearing -= OnPageAppearing;
        }

        private void StandardValueEntry_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // The old and new text are both passed to the validator along with the entry.
            NumericalEntryValidator.ValidateDouble(StandardValueEntry, e.OldTextValue, e.NewTextValue);
        }
    }
}
