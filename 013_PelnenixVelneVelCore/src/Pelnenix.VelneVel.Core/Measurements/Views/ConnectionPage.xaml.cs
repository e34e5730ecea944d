/*
 * Xamarin.Forms page whose only behaviour is loading its markup-defined content.
 */
using Pelnenix.VelneVel.Core.Measurements.ViewModels;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    public partial class ConnectionPage : ContentPage
    {
        public ConnectionPage()
        {
            // Builds the page's controls from markup; named elements are unset before this.
            InitializeComponent();
        }
    }
}
