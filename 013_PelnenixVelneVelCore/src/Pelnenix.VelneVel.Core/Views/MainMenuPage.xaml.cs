/*
 * A Xamarin.Forms content page whose constructor builds its layout from the paired XAML markup.
 */
namespace Pelnenix.VelneVel.Core.Views {
    
    
    public partial class MainMenuPage : global::Xamarin.Forms.ContentPage {
        
        public MainMenuPage() {
            this.InitializeComponent();
        }
    }
}
