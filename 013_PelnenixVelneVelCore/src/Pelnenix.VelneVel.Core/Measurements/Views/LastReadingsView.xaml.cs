/*
 * Builds the last-readings chart view. Only the parameterless constructor adds the custom
 * trackball and zoom behaviors to the chart declared in XAML.
 */
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LastReadingsView : ContentView
    {
        public LastReadingsView()
        {
            InitializeComponent();
            var trackballBehavior =  new CustomTrackballBehavior();
            Chart.ChartBehaviors.Add(trackballBehavior);
            Chart.ChartBehaviors.Add(new CustomZoomBehavior());
        }

        public LastReadingsView(ResourceDictionary theme)
        {
            // This is set before InitializeComponent so that the XAML's resource references
            // resolve against the given theme.
            Resources = theme;
            InitializeComponent();
        }
    }
}
