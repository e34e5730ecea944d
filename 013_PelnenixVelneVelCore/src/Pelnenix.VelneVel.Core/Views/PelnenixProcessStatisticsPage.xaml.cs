/*
 * Code-behind for a page derived from SoftkeyContentPage, whose layout comes entirely from its
 * compiled XAML.
 */
using Pelnenix.VelneVel.Core.Base;
using Pelnenix.VelneVel.Core.Controls;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf.Parsing;

namespace Pelnenix.VelneVel.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PelnenixProcessStatisticsPage : SoftkeyContentPage
    {
        public PelnenixProcessStatisticsPage()
        {
            // Builds the page's elements from the XAML compiled at build time; named elements stay
            // null until this runs.
            InitializeComponent();
        }

    }
}
