/*
 * Xamarin.Forms content view whose whole layout comes from its compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Measurements.Views
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class StatisticsPage : ContentView
  {
    public StatisticsPage()
    {
      // Builds the XAML-declared controls, so any code touching them must come after this.
      this.InitializeComponent();
    }
  }
}
