/*
 * Code-behind for a Xamarin.Forms page whose layout comes from the XAML file named in its
 * attribute.
 */
using Pelnenix.VelneVel.Core.DataManager.ViewModels;
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Pelnenix.VelneVel.Core.DataManager.Views
{
    [XamlFilePath("DataManager/Views/BlockListPage.xaml")]
    public partial class BlockListPage: ContentPage
    {
        public BlockListPage()
        {
            // Loads the XAML markup, so elements it declares exist only after this call.
            InitializeComponent();
        }
    }
}
