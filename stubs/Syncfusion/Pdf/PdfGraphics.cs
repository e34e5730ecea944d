// Stands in for Syncfusion.Pdf.Graphics' PdfGraphics, page templates and the page number field: draw calls are kept and replayed on PdfSharpCore's XGraphics at Save.
using System;
using System.Collections.Generic;
using PdfSharpCore.Drawing;
using Syncfusion.Drawing;

namespace Syncfusion.Pdf.Graphics
{
    public class PdfGraphics
    {
        private readonly List<Action<XGraphics, int>> _operations = new List<Action<XGraphics, int>>();

        public void DrawLine(PdfPen pen, float x1, float y1, float x2, float y2)
        {
            var xPen = pen.XPen;
            if (xPen != null)
            {
                _operations.Add((g, n) => g.DrawLine(xPen, x1, y1, x2, y2));
            }
        }

        public void DrawString(string s, PdfFont font, PdfBrush brush, float x, float y)
        {
            DrawString(s, font, brush, new PointF(x, y));
        }

        public void DrawString(string s, PdfFont font, PdfBrush brush, PointF point)
        {
            DrawText(n => s, font, brush, null, new RectangleF(point.X, point.Y, 0, 0));
        }

        public void DrawImage(PdfImage image, float x, float y, float width, float height)
        {
            var xImage = image.XImage;
            _operations.Add((g, n) => g.DrawImage(xImage, x, y, width, height));
        }

        internal void FillRectangle(PdfBrush brush, RectangleF r)
        {
            var xBrush = brush?.XBrush;
            if (xBrush != null)
            {
                _operations.Add((g, n) => g.DrawRectangle(xBrush, r.X, r.Y, r.Width, r.Height));
            }
        }

        // Text with its line breaks, placed in the rectangle as the format says (top left when there is none).
        internal void DrawText(Func<int, string> text, PdfFont font, PdfBrush brush, PdfStringFormat format, RectangleF r)
        {
            var xFont = font.XFont;
            var xBrush = brush.XBrush;
            if (xBrush == null)
            {
                return;
            }
            var alignment = format?.Alignment ?? PdfTextAlignment.Left;
            var lineAlignment = format?.LineAlignment ?? PdfVerticalAlignment.Top;
            var xFormat = new XStringFormat
            {
                Alignment = alignment == PdfTextAlignment.Center ? XStringAlignment.Center : alignment == PdfTextAlignment.Right ? XStringAlignment.Far : XStringAlignment.Near,
                LineAlignment = XLineAlignment.Near
            };
            _operations.Add((g, n) =>
            {
                string[] lines = SplitLines(text(n));
                double lineHeight = xFont.GetHeight();
                double top = r.Y;
                if (lineAlignment == PdfVerticalAlignment.Middle)
                {
                    top += (r.Height - lines.Length * lineHeight) / 2;
                }
                else if (lineAlignment == PdfVerticalAlignment.Bottom)
                {
                    top += r.Height - lines.Length * lineHeight;
                }
                for (int i = 0; i < lines.Length; i++)
                {
                    g.DrawString(lines[i], xFont, xBrush, new XRect(r.X, top + i * lineHeight, r.Width, lineHeight), xFormat);
                }
            });
        }

        internal static float TextHeight(string text, PdfFont font)
        {
            return (float)(SplitLines(text).Length * font.XFont.GetHeight());
        }

        private static string[] SplitLines(string text)
        {
            return (text ?? string.Empty).Replace("\r", string.Empty).Split('\n');
        }

        internal void Render(XGraphics graphics, float x, float y, int pageNumber)
        {
            var state = graphics.Save();
            graphics.TranslateTransform(x, y);
            foreach (var operation in _operations)
            {
                operation(graphics, pageNumber);
            }
            graphics.Restore(state);
        }
    }

    public class PdfPageTemplateElement
    {
        public PdfPageTemplateElement(RectangleF bounds)
        {
            Bounds = bounds;
        }

        public RectangleF Bounds { get; set; }
        public PdfGraphics Graphics { get; } = new PdfGraphics();
    }

    public class PdfPageNumberField
    {
    }

    public class PdfCompositeField
    {
        private readonly PdfFont _font;
        private readonly PdfBrush _brush;
        private readonly string _text;

        /// <summary>
        /// The field list is ignored. At Save, {0} in the text is filled with the page number no
        /// matter which fields are given, and a higher placeholder such as {1} makes string.Format
        /// throw.
        /// </summary>
        public PdfCompositeField(PdfFont font, PdfBrush brush, string text, params PdfPageNumberField[] list)
        {
            _font = font;
            _brush = brush;
            _text = text;
        }

        public RectangleF Bounds { get; set; }

        public void Draw(PdfGraphics graphics, PointF location)
        {
            graphics.DrawText(n => string.Format(_text, n), _font, _brush, null,
                new RectangleF(location.X + Bounds.X, location.Y + Bounds.Y, Bounds.Width, Bounds.Height));
        }
    }
}
