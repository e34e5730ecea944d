/*
 * A Xamarin.Forms page whose constructor builds its layout, passing any build failure to the
 * caller.
 */
using System;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Measurements.Views {

    public partial class EditCalibrationPage : ContentPage {

        public EditCalibrationPage()
        {
            try
            {
                // Loads the page's XAML layout, which must happen before any named control is
                // used.
                InitializeComponent();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void ListView_OnItemTapped(object sender, ItemTappedEventArgs e) { }
    }
}
