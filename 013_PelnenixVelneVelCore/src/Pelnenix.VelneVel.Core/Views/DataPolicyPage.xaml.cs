/*
 * Code-behind for a page whose XAML is compiled at build time; the constructor only builds that
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataPolicyPage : ContentPage
    {
        public DataPolicyPage()
        {
            InitializeComponent();
        }
    }
}
