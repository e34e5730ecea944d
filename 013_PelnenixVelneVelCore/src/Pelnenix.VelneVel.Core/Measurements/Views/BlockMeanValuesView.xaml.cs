/*
 * Builds a chart page from its XAML; the parameterless constructor also adds custom trackball and
 * zoom behaviors to Chart, while the themed constructor only installs the given resources before
 * loading.
 */
using Pelnenix.VelneVel.Core.Measurements.ViewModels;
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BlockMeanValuesView
    {
        public BlockMeanValuesView()
        {
            // Runs before the behavior setup below, which uses Chart.
            InitializeComponent();
            CustomTrackballBehavior trackball = new CustomTrackballBehavior();            
            Chart.ChartBehaviors.Add(trackball);
            
            Chart.ChartBehaviors.Add(new CustomZoomBehavior());            
        }

        public BlockMeanValuesView(Xamarin.Forms.ResourceDictionary theme)
        {
            // Set before InitializeComponent so resource lookups made while the XAML loads find
            // the theme's entries.
            Resources = theme;
            InitializeComponent();
        }
    }
}
