/*
 * Renders a chart at the given width and height into a PDF image.
 */
using Syncfusion.SfChart.XForms;
using Syncfusion.Pdf.Graphics;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public interface IChartService
    {
        PdfImage GetChart(SfChart chart, float width, float height);
    }
}
