using System.IO;
using System.Runtime.CompilerServices;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.UIData.Measurements;
using Syncfusion.SfChart.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    /// <summary>
    /// This view is used by the <see cref="SessionMeasurementDetailsPage"/> and shows a histogram of the <see cref="SessionHistogramViewModel"/>'s measurements values.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistogramView
	{
		// Is needed for internal ressource handling
		public HistogramView ()
		{
			InitializeComponent ();
		}


        /// <summary>
        /// Used to show a histogram image on the measurement details page when no context is set.
        ///
        /// The specified ressource directory should hold color constants like "FiChartBackgroundColor"
        /// and "FiAxisTitleColor".
        /// </summary>
        /// <param name="theme">The specific ressource directory.</param>
        public HistogramView(ResourceDictionary theme)
        {
            Resources = theme;
            InitializeComponent();
        }
        /// <summary>
        /// Loads the histogram in form of a <see cref="SfChart"/> and returns it optically like an image.
        /// </summary>
        /// <param name="heightRequest">Requested height of the chart.</param>
        /// <param name="widthRequest">Requested width of the chart.</param>
        /// <returns>A stream including the image data.</returns>
        public Stream GetHistogram(int heightRequest, int widthRequest)
        {
            var hcrtl = HistogramPNG;
            hcrtl.HeightRequest = heightRequest;
            hcrtl.WidthRequest = widthRequest;
            return HistogramPNG.GetStream();
        }

        /// <summary>
        /// Loads the histogram in form of a <see cref="SfChart"/>.
        /// </summary>
        /// <returns>The histogram <see cref="SfChart"/>.</returns>
        public SfChart GetChart()
        {
            return HistogramPNG;
        }
	}
}
