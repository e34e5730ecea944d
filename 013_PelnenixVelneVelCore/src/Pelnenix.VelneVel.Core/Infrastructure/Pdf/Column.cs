/*
 * Pairs a table column's header text with an optional string format that PDF tables can use to
 * align that column's cells.
 */
using Syncfusion.Pdf.Graphics;

namespace Pelnenix.VelneVel.Core.Infrastructure.Pdf
{
    public class Column
    {
        public Column(string headerText, PdfStringFormat alignment = null)
        {
            HeaderText = headerText;
            Alignment = alignment;
        }
        public string HeaderText { get; private set; }
        public PdfStringFormat Alignment { get; set; }
    }
}
