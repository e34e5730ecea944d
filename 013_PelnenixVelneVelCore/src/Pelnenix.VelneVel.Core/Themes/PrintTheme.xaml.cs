/*
 * Resource dictionary code-behind; InitializeComponent fills it from the paired XAML definitions.
 */
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Themes
{
    public partial class PrintTheme : ResourceDictionary
    {
        public PrintTheme()
        {
            InitializeComponent();
        }
    }
}
