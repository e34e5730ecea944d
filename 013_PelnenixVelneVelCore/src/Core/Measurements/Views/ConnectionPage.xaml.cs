using Pelnenix.VelneVel.Core.Measurements.ViewModels;
using Pelnenix.VelneVel.UIData.Models;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    public partial class ConnectionPage : ContentPage
    {
        public ConnectionPage()
        {
            InitializeComponent();
        }
    }
}
