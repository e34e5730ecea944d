/*
 * Resource dictionary whose constructor loads the entries defined in its XAML file.
 */
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Themes
{
    public partial class DarkTheme : ResourceDictionary
    {
        public DarkTheme()
        {
            InitializeComponent();
        }
    }
}
