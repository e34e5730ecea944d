// Stands in for Syncfusion.Pdf.Grid's PdfGrid: fixed-width columns, cells with font, alignment, padding and borders, drawn as rectangles and text.
using System;
using System.Collections.Generic;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf.Grid
{
    public class PdfGrid
    {
        public PdfGrid()
        {
            Rows = new PdfGridRowCollection(this);
        }

        public PdfGridColumnCollection Columns { get; } = new PdfGridColumnCollection();
        public PdfGridRowCollection Rows { get; }

        /// <summary>
        /// Unlike the library's grid, rows are never split onto further pages and nothing is
        /// returned, so rows below the page bottom are drawn off the page, and cell text is always
        /// black.
        /// </summary>
        public void Draw(PdfPage page, PointF location)
        {
            var textBrush = new PdfSolidBrush(Color.Black);
            float y = location.Y;
            foreach (var row in Rows)
            {
                float height = 0;
                foreach (var cell in row.Cells)
                {
                    var padding = cell.Style.CellPadding;
                    height = Math.Max(height, PdfGraphics.TextHeight(cell.Value?.ToString(), cell.Style.Font) + padding.Top + padding.Bottom);
                }
                float x = location.X;
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    var style = row.Cells[i].Style;
                    var padding = style.CellPadding;
                    float width = Columns[i].Width;
                    var text = row.Cells[i].Value?.ToString();
                    page.Graphics.DrawText(n => text, style.Font, textBrush, style.StringFormat,
                        new RectangleF(x + padding.Left, y + padding.Top, width - padding.Left - padding.Right, height - padding.Top - padding.Bottom));
                    page.Graphics.DrawLine(style.Borders.Left, x, y, x, y + height);
                    page.Graphics.DrawLine(style.Borders.Top, x, y, x + width, y);
                    page.Graphics.DrawLine(style.Borders.Right, x + width, y, x + width, y + height);
                    page.Graphics.DrawLine(style.Borders.Bottom, x, y + height, x + width, y + height);
                    x += width;
                }
                y += height;
            }
        }
    }

    public class PdfGridColumn
    {
        /// <summary>
        /// Starts at 0 and is used as set; the library spreads columns with no width set over the
        /// page width, and this stub does not.
        /// </summary>
        public float Width { get; set; }
    }

    public class PdfGridColumnCollection : List<PdfGridColumn>
    {
        public void Add(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Add(new PdfGridColumn());
            }
        }
    }

    public class PdfGridRow
    {
        public List<PdfGridCell> Cells { get; } = new List<PdfGridCell>();
    }

    public class PdfGridRowCollection : List<PdfGridRow>
    {
        private readonly PdfGrid _grid;

        internal PdfGridRowCollection(PdfGrid grid)
        {
            _grid = grid;
        }

        public PdfGridRow Add()
        {
            var row = new PdfGridRow();
            for (int i = 0; i < _grid.Columns.Count; i++)
            {
                row.Cells.Add(new PdfGridCell());
            }
            Add(row);
            return row;
        }
    }

    public class PdfGridCell
    {
        public object Value { get; set; }
        public PdfGridCellStyle Style { get; set; } = new PdfGridCellStyle();
    }

    public class PdfGridCellStyle
    {
        public PdfBorders Borders { get; set; } = new PdfBorders();
        public PdfFont Font { get; set; }
        public PdfStringFormat StringFormat { get; set; }
        public PdfPaddings CellPadding { get; set; } = new PdfPaddings(0, 0, 0, 0);
    }

    public class PdfBorders
    {
        public PdfPen Left { get; set; } = new PdfPen(Color.Black);
        public PdfPen Right { get; set; } = new PdfPen(Color.Black);
        public PdfPen Top { get; set; } = new PdfPen(Color.Black);
        public PdfPen Bottom { get; set; } = new PdfPen(Color.Black);

        public PdfPen All
        {
            set { Left = Right = Top = Bottom = value; }
        }
    }

    public class PdfPaddings
    {
        public PdfPaddings(float left, float right, float top, float bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public float Left { get; set; }
        public float Right { get; set; }
        public float Top { get; set; }
        public float Bottom { get; set; }
    }
}
