/*
 * Code-behind for a XAML-defined content view that adds no logic beyond loading its compiled
 * markup.
 */
using Pelnenix.VelneVel.Tools.Contract;
using Prism.Unity;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinalEvaluationStatisticsPage : ContentView
    {
        public FinalEvaluationStatisticsPage()
        {
            // Creates the controls declared in the markup.
            InitializeComponent();
        }
    }
}
