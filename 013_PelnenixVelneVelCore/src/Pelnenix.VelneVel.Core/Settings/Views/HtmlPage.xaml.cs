/*
 * Code-behind for a page with build-time compiled XAML; the constructor only loads the markup.
 */
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Settings.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HtmlPage
    {
        public HtmlPage()
        {
            InitializeComponent();
        }
    }
}
