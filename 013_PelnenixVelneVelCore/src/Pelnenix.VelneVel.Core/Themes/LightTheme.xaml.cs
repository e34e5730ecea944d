/*
 * Xamarin.Forms resource dictionary filled from its companion XAML markup on construction.
 */
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Themes
{
    public partial class LightTheme : ResourceDictionary
    {
        public LightTheme()
        {
            InitializeComponent();
        }
    }
}
