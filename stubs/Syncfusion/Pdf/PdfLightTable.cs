// Stands in for Syncfusion.Pdf.Tables' PdfLightTable: header and alternating row styles over equal-width columns, continued on new pages when a page is full.
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf.Tables
{
    public enum PdfLightTableDataSourceType { RowArray }

    public class PdfLightTable
    {
        public PdfLightTableDataSourceType DataSourceType { get; set; }
        public List<PdfColumn> Columns { get; } = new List<PdfColumn>();
        public List<object[]> Rows { get; } = new List<object[]>();
        public PdfLightTableStyle Style { get; } = new PdfLightTableStyle();

        /// <summary>
        /// Returns nothing here, while Syncfusion's Draw returns a layout result; each column gets
        /// an equal share of the width from location.X to the right edge of the page's client area.
        /// </summary>
        public void Draw(PdfPage page, PointF location)
        {
            float width = (page.GetClientSize().Width - location.X) / Columns.Count;
            float y = location.Y;
            if (Style.ShowHeader)
            {
                DrawRow(ref page, ref y, location.X, width, Columns.Select(c => c.ColumnName).ToArray(), Style.HeaderStyle);
            }
            for (int i = 0; i < Rows.Count; i++)
            {
                DrawRow(ref page, ref y, location.X, width, Rows[i].Select(v => v?.ToString()).ToArray(), i % 2 == 0 ? Style.DefaultStyle : Style.AlternateStyle);
            }
        }

        private void DrawRow(ref PdfPage page, ref float y, float x, float width, string[] texts, PdfCellStyle style)
        {
            float height = texts.Max(t => PdfGraphics.TextHeight(t, style.Font));
            if (y > 0 && y + height > page.GetClientSize().Height)
            {
                page = page.Document.Pages.Add();
                y = 0;
            }
            for (int i = 0; i < Columns.Count; i++)
            {
                var cell = new RectangleF(x + i * width, y, width, height);
                string text = i < texts.Length ? texts[i] : null;
                page.Graphics.FillRectangle(style.BackgroundBrush, cell);
                page.Graphics.DrawText(n => text, style.Font, style.TextBrush, Columns[i].StringFormat, cell);
                page.Graphics.DrawLine(style.BorderPen, cell.X, y, cell.X + width, y);
                page.Graphics.DrawLine(style.BorderPen, cell.X, y + height, cell.X + width, y + height);
                page.Graphics.DrawLine(style.BorderPen, cell.X, y, cell.X, y + height);
                page.Graphics.DrawLine(style.BorderPen, cell.X + width, y, cell.X + width, y + height);
            }
            y += height;
        }
    }

    public class PdfColumn
    {
        public PdfColumn(string columnName)
        {
            ColumnName = columnName;
        }

        public string ColumnName { get; }
        public PdfStringFormat StringFormat { get; set; }
    }

    public class PdfLightTableStyle
    {
        public PdfCellStyle DefaultStyle { get; set; }
        public PdfCellStyle AlternateStyle { get; set; }
        public PdfCellStyle HeaderStyle { get; set; }
        public bool ShowHeader { get; set; }
    }

    public class PdfCellStyle
    {
        public PdfCellStyle(PdfFont font, PdfBrush fontBrush, PdfPen borderPen)
        {
            Font = font;
            TextBrush = fontBrush;
            BorderPen = borderPen;
        }

        public PdfFont Font { get; set; }
        public PdfBrush TextBrush { get; set; }
        public PdfPen BorderPen { get; set; }
        public PdfBrush BackgroundBrush { get; set; }
    }
}
