/*
 * Loads this Xamarin.Forms page from its compiled XAML; any exception during loading is logged and
 * swallowed, so construction still completes.
 */
using System;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NormalizationPage : ContentPage
    {
        public NormalizationPage()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // After a caught failure the page is still returned, possibly without the controls
                // its XAML declares.
                LogManager.TrackError(ex);
            }
        }
    }
}
