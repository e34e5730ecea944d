/*
 * Master-detail page whose content is defined in companion XAML.
 */
namespace Pelnenix.VelneVel.Core.Views
{
    using Xamarin.Forms;

    public partial class MainMasterDetailPage : MasterDetailPage
    {
        public MainMasterDetailPage()
        {
            // Loads that XAML markup into this page.
            this.InitializeComponent();
        }
    }
}
