/*
 * Code-behind of a XAML content view: its constructor only loads the compiled markup, and it has
 * no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FinalEvaluationProcessStatisticsPage : ContentView
    {
        public FinalEvaluationProcessStatisticsPage()
        {
            InitializeComponent();
        }
    }
}
