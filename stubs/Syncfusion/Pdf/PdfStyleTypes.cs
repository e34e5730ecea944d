// Stands in for Syncfusion.Pdf.Graphics' fonts, brushes, pens, colours, string formats and images, each turned into its PdfSharpCore counterpart.
using System.IO;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace Syncfusion.Pdf.Graphics
{
    public struct PdfColor
    {
        internal XColor XColor;

        public static implicit operator PdfColor(Syncfusion.Drawing.Color color)
        {
            return new PdfColor { XColor = XColor.FromArgb((int)color.Argb) };
        }
    }

    public enum PdfFontFamily { Helvetica, Courier, TimesRoman, Symbol, ZapfDingbats }

    public enum PdfFontStyle { Regular = 0, Bold = 1, Italic = 2, Underline = 4 }

    public abstract class PdfFont
    {
        internal abstract XFont XFont { get; }
    }

    public class PdfStandardFont : PdfFont
    {
        private readonly PdfFontFamily _family;
        private readonly float _size;
        private readonly PdfFontStyle _style;
        private XFont _xFont;

        public PdfStandardFont(PdfFontFamily fontFamily, float size, PdfFontStyle style = PdfFontStyle.Regular)
        {
            _family = fontFamily;
            _size = size;
            _style = style;
        }

        internal override XFont XFont
        {
            get
            {
                if (_xFont == null)
                {
                    StandardFontResolver.Install();
                    // Built on first use and kept; the style is cast straight to PdfSharpCore's
                    // XFontStyle, whose Regular, Bold, Italic and Underline flags have the same
                    // values.
                    _xFont = new XFont(_family.ToString(), _size, (XFontStyle)_style, new XPdfFontOptions(PdfFontEncoding.Unicode));
                }
                return _xFont;
            }
        }
    }

    public abstract class PdfBrush
    {
        // null for a transparent brush: nothing is drawn.
        internal abstract XBrush XBrush { get; }
    }

    public class PdfSolidBrush : PdfBrush
    {
        public PdfSolidBrush(PdfColor color)
        {
            Color = color;
        }

        public PdfColor Color { get; set; }
        internal override XBrush XBrush => Color.XColor.A == 0 ? null : new XSolidBrush(Color.XColor);
    }

    public class PdfPen
    {
        public PdfPen(PdfColor color, float width = 1)
        {
            Color = color;
            Width = width;
        }

        public PdfColor Color { get; set; }
        public float Width { get; set; }
        // null for a transparent pen: nothing is drawn.
        internal XPen XPen => Color.XColor.A == 0 ? null : new XPen(Color.XColor, Width);
    }

    /// <summary>
    /// Justify, which Syncfusion's PdfTextAlignment also has, is absent here.
    /// </summary>
    public enum PdfTextAlignment { Left, Center, Right }

    public enum PdfVerticalAlignment { Top, Middle, Bottom }

    public class PdfStringFormat
    {
        public PdfTextAlignment Alignment { get; set; }
        public PdfVerticalAlignment LineAlignment { get; set; }
    }

    public abstract class PdfImage
    {
        internal XImage XImage { get; set; }
        public int Width => XImage.PixelWidth;
        public int Height => XImage.PixelHeight;
    }

    public class PdfBitmap : PdfImage
    {
        public PdfBitmap(Stream stream)
        {
            var bytes = new MemoryStream();
            stream.CopyTo(bytes);
            XImage = XImage.FromStream(() => new MemoryStream(bytes.ToArray()));
        }
    }
}
