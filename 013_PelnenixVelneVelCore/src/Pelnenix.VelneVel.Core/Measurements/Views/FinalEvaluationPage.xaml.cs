namespace Pelnenix.VelneVel.Core.Measurements.Views
{
    using CarouselView.FormsPlugin.Abstractions;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Properties;

    /// <summary>
    /// Page for final evaluation of measurement results.
    /// </summary>
    public partial class FinalEvaluationPage : ContentPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FinalEvaluationPage"/> class.
        /// </summary>
        public FinalEvaluationPage()
        {
            // Creates the controls declared in the page's XAML; any named element is usable only
            // after this call.
            this.InitializeComponent();
        }
    }
}
