/*
 * Builds a PDF with Syncfusion by adding pages and drawing onto the newest one: a logo header, a
 * footer with link text and page numbers, grids, light tables, images and titles. The constructor
 * adds one page at once, so every drawing method has a last page to target, and PageBreak moves
 * all later drawing to a fresh page. Fonts, pens, brushes, string formats, logo and footer texts
 * come from a PdfStyles object built by GetDefaultStyle. PdfText carries a grid cell's shortened
 * text plus optional font and alignment overrides that fall back to the styles.
 * GetDocumentAsStream saves and then closes the document, so it belongs at the end of the call
 * sequence.
 */
using Pelnenix.VelneVel.DataModel.Impl.Settings;
using Syncfusion.Drawing;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf.Tables;
using System;
using System.Collections.Generic;
using System.Linq;
using PdfTextAlignment = Syncfusion.Pdf.Graphics.PdfTextAlignment;
using PdfVerticalAlignment = Syncfusion.Pdf.Graphics.PdfVerticalAlignment;
using Pelnenix.VelneVel.Core.Properties;

namespace Pelnenix.VelneVel.Core.Infrastructure.Pdf
{
    public class CreatePDfTemplate
    {
        /// <summary>
        /// Shared by every drawing method; all fallback fonts, pens, brushes and formats are read
        /// from here.
        /// </summary>
        private readonly PdfStyles _styles;
        private readonly PdfDocument _pdfDocument;

        /// <summary>
        /// Always the most recently added page, for example index 0 right after construction and
        /// index 1 after one PageBreak, so drawing never goes back to earlier pages.
        /// </summary>
        private PdfPage ActualPage => _pdfDocument.Pages[_pdfDocument.PageCount - 1];

        public CreatePDfTemplate(PdfStyles styles)
        {
            _styles = styles;
            _pdfDocument = new PdfDocument();
            // Guarantees at least one page before any caller uses ActualPage; without it the index
            // above would be -1.
            PageBreak();
        }

        public void PageBreak()
        {
            _pdfDocument.Pages.Add();
        }

        public System.IO.MemoryStream GetDocumentAsStream()
        {
            var memoryStream = new System.IO.MemoryStream();
            // Save must come before Close, because Close(true) releases the document and nothing
            // can be written afterwards; the caller owns the returned stream.
            _pdfDocument.Save(memoryStream);
            _pdfDocument.Close(true);
            return memoryStream;
        }

        private float GetPageWidth()
        {
            // Client size is the drawable width inside the page margins, used for header width,
            // footer width and grid column widths.
            return ActualPage.GetClientSize().Width;
        }

        public void AddPdfFooter()
        {
            // The footer is a 50-unit-high strip as wide as the current page's client area, set on
            // the document template so it repeats on every page.
            var footerTemplate = new PdfPageTemplateElement(new RectangleF(0, 0, GetPageWidth(), 50));
            _pdfDocument.Template.Bottom = footerTemplate;

            var number = new PdfPageNumberField();

            // web site and support links ->  bottom/right text (line above)
            footerTemplate.Graphics.DrawLine(_styles.PelnenixFooterPen, 0, 35, 515, 35);
            // The link text sits at y 38, just below the line drawn at y 35, starting 145 units
            // from the left.
            footerTemplate.Graphics.DrawString($"{_styles.WebSiteLink}       {_styles.SupportLink} ", _styles.PelnenixFooterLinkFont, _styles.PelnenixFooterFontBrush, 145f, 38);

            // "1/1"  -> page number (center bottom)
            var compositeField = new PdfCompositeField(_styles.PelnenixFooterNumberFont, _styles.PelnenixFooterFontBrush, "{0}", number)
            {
                Bounds = footerTemplate.Bounds
            };

            // The composite field formats "{0}" with the page number field, so each page prints
            // its own number, placed at x 257 and y 15 inside the footer strip.
            compositeField.Draw(footerTemplate.Graphics, new PointF(257, 15));
        }

        public void AddPdfHeader(ExportSettings exportSettings)
        {
            // The header strip is 60 units tall; the logo is scaled to fit inside it and the page
            // width while keeping its aspect ratio.
            const float maxHeight = 60;
            var bounds = new RectangleF(0, 0, ActualPage.GetClientSize().Width, maxHeight);
            float pageWidth = bounds.Width;
            var headerTemplate = new PdfPageTemplateElement(bounds);
            _pdfDocument.Template.Top = headerTemplate;

            var image = new PdfBitmap(new System.IO.MemoryStream(GetLogo(exportSettings)));
            float realHeight = image.Height;
            float realWidth = image.Width;
            float realRatio = realWidth / realHeight;
            // Example: a 200x120 logo has ratio 1.667, so it becomes 100x60. A 1200x60 logo passes
            // this check but has ratio 20, so on a 515-wide page the next step shrinks it to
            // 515x25.75.
            if (realHeight > maxHeight)
            {
                realWidth = maxHeight * realRatio;
                realHeight = maxHeight;
            }
            if (realWidth > pageWidth)
            {
                realHeight = pageWidth * 1 / realRatio;
                realWidth = pageWidth;

            }
            float x = 0;
            // Centers the logo vertically in the strip, for example (60 - 25.75) / 2 = 17.125.
            float y = (maxHeight - realHeight) / 2;
            // With no settings, or a position matching neither the center nor the right resource
            // text, x stays 0 and the logo is left-aligned.
            if (exportSettings != null)
            {
                if (exportSettings.LogoPosition == Resources.logo_alignment_center)
                {
                    x = (pageWidth - realWidth) / 2;
                }
                else if (exportSettings.LogoPosition == Resources.logo_alignment_right)
                {
                    x = pageWidth - realWidth;
                }
            }
            headerTemplate.Graphics.DrawImage(image, x, y, realWidth, realHeight);
        }

        /// <summary>
        /// Uses the export settings' logo when settings and their logo are both present, otherwise
        /// the default logo from the styles.
        /// </summary>
        private byte[] GetLogo(ExportSettings exportSettings)
        {
            byte[] result;
            if (exportSettings != null && exportSettings.Logo != null)
            {
                result = exportSettings.Logo;
            }
            else
            {
                result = _styles.Logo;
            }
            return result;
        }

        /// <summary>
        /// The first row sets the column count, so rows must not be empty (First throws otherwise).
        /// Each column gets an equal share of the page width, for example 515 * 0.5 / 4 = 64.375.
        /// </summary>
        public void AddGridTable(IList<IList<PdfText>> rows, int xPosition, int yPosition, float percentageOfWidth = 1)
        {
            PdfGrid grid = new PdfGrid();
            IList<PdfText> columns = rows.First();
            grid.Columns.Add(columns.Count);
            float firstColumnWidth = GetPageWidth() * percentageOfWidth / columns.Count;
            for (int i = 0; i < columns.Count; i++)
            {
                grid.Columns[i].Width = firstColumnWidth;
            }

            // Template for a grid row
            // first col
            PdfGridCellStyle styleStart = new PdfGridCellStyle();
            styleStart.Borders.All = _styles.GridTableDefaultBorderPen;
            styleStart.Borders.Right = _styles.GridTableFirstRowBorderPen;
            styleStart.Borders.Bottom = _styles.GridTableFirstColumnBorderPen;

            // other cols
            PdfGridCellStyle style = new PdfGridCellStyle();
            style.Borders.All = _styles.GridTableDefaultBorderPen;
            style.Borders.Bottom = _styles.GridTableFirstRowBorderPen;

            foreach (var row in rows)
            {
                var gridRow = grid.Rows.Add();
                for (int i = 0; i < row.Count; ++i)
                {
                    PdfText element = row[i];
                    PdfGridCell cell = gridRow.Cells[i];
                    cell.Value = element.Text;
                    // Every non-first cell gets its own style that shares only the Borders object,
                    // so a per-cell font or alignment does not spread to other cells.
                    var localStyle = i == 0 ? styleStart : new PdfGridCellStyle { Borders = style.Borders };
                    // A PdfText without a font or alignment falls back to the grid font and the
                    // centered grid format.
                    localStyle.Font = element.Font ?? _styles.GridTableFont;
                    localStyle.StringFormat = element.Alignment ?? _styles.SecondGridTableStringFormat;
                    cell.Style = localStyle;
                    // Adds 5 units of left padding to every cell.
                    cell.Style.CellPadding = new PdfPaddings(5, 0, 0, 0);
                }
                // After the first row both styles are rebuilt without the thick bottom border, so
                // only the header row is underlined while the first column keeps its thick right
                // border on every row.
                styleStart = new PdfGridCellStyle();
                styleStart.Borders.All = _styles.GridTableDefaultBorderPen;
                styleStart.Borders.Right = _styles.GridTableFirstRowBorderPen;

                style = new PdfGridCellStyle();
                style.Borders.All = _styles.GridTableDefaultBorderPen;
            }

            // Draws at the caller's coordinates on the last page.
            grid.Draw(ActualPage, new PointF(xPosition, yPosition));
        }

        public void AddLightTable(IList<Column> columns, IList<object[]> rows, int xPosition, int yPosition, float percentageOfWidth = 1)
        {
            PdfLightTable lightTable = new PdfLightTable();
            // RowArray means each object[] row is matched to the columns by position.
            lightTable.DataSourceType = PdfLightTableDataSourceType.RowArray;
            for (int i = 0; i < columns.Count; i++)
            {
                Column column = columns[i];
                lightTable.Columns.Add(new PdfColumn(column.HeaderText));
                // A column with no alignment falls back to the centered light table format.
                lightTable.Columns[i].StringFormat = column.Alignment ?? _styles.LightTableStringFormat;
            }

            for (int i = 0; i < rows.Count; i++)
            {
                object[] row = rows[i];
                lightTable.Rows.Add(row);
            }

            // Header, default and alternate rows share font, brush and a transparent pen and
            // differ only in background: white header, dark gray default rows, transparent
            // alternate rows.
            lightTable.Style.AlternateStyle = new PdfCellStyle(_styles.LightTableFont, _styles.LightTableFontBrush, _styles.LightTableCellStylePen);
            lightTable.Style.AlternateStyle.BackgroundBrush = _styles.LightTableAlternateCellStyleBackgroundBrush;
            lightTable.Style.DefaultStyle = new PdfCellStyle(_styles.LightTableFont, _styles.LightTableFontBrush, _styles.LightTableCellStylePen);
            lightTable.Style.DefaultStyle.BackgroundBrush = _styles.LightTableDefaultCellStyleBackgroundBrush;
            lightTable.Style.HeaderStyle = new PdfCellStyle(_styles.LightTableFont, _styles.LightTableFontBrush, _styles.LightTableCellStylePen);
            lightTable.Style.HeaderStyle.BackgroundBrush = _styles.LightTableHeaderCellStyleBackgroundBrush;
            lightTable.Style.ShowHeader = true;
            // A drawing failure is written to the console and not rethrown, so the caller carries
            // on.
            try
            {
                lightTable.Draw(ActualPage, new PointF(xPosition, yPosition));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Nothing is drawn for a null image.
        /// </summary>
        public void AddImageRightCorner(byte[] byteArrayImage)
        {
            if (byteArrayImage != null)
            {
                var pdfImage = new PdfBitmap(new System.IO.MemoryStream(byteArrayImage));
                // Portrait images are drawn at one eighth size at x 375, others at one sixth size
                // at x 325, both at y 50; for example 1200x600 becomes 200x100 at x 325.
                if (pdfImage.Height > pdfImage.Width)
                {
                    ActualPage.Graphics.DrawImage(pdfImage, 375, 50, (pdfImage.Width / 8), (pdfImage.Height / 8));
                }
                else
                {
                    ActualPage.Graphics.DrawImage(pdfImage, 325, 50, (pdfImage.Width / 6), (pdfImage.Height / 6));
                }
            }
        }

        public void AddHistogramControl(Func<int, int, System.IO.Stream> getStreamFromControl)
        {
            // The callback is asked for a 1350-wide, 2575-high image, which is then drawn into a
            // fixed 515x270 box at y 365 without keeping its aspect ratio.
            int imageHeight = 2575;
            int imageWidth = 1350;

            //First, save the image as a stream from the SfImageEditor.
            using (System.IO.Stream ImageEditorStream = getStreamFromControl.Invoke(imageWidth, imageHeight))
            {
                //Create a PdfBitmap instance from stream instance and then draw the image to page.
                PdfBitmap editorImage = new PdfBitmap(ImageEditorStream);
                ActualPage.Graphics.DrawImage(editorImage, 0, 365, 515, 270);
            }
        }

        public void DrawHistogram(PdfImage image)
        {
            // Uses the same fixed box as AddHistogramControl, so either method places the
            // histogram in the same spot.
            ActualPage.Graphics.DrawImage(image, 0, 365, 515, 270);
        }

        public void AddTitle(string title, int xPosition, int yPosition)
        {
            // Draws in the bold 20-point title font at the caller's position on the last page.
            ActualPage.Graphics.DrawString(title, _styles.TitleFont, _styles.TitleBrush, new PointF(xPosition, yPosition));
        }
    }

    /// <summary>
    /// Only GetDefaultStyle creates instances, since the constructor is private, and the private
    /// setters allow only the class's own methods to set the properties.
    /// </summary>
    public class PdfStyles
    {
        public PdfFont TitleFont { get; private set; }
        public byte[] Logo { get; private set; }
        public string WebSiteLink { get; private set; }
        public string SupportLink { get; private set; }
        public PdfFont LightTableFont { get; private set; }
        public PdfFont PelnenixFooterNumberFont { get; private set; }
        public PdfFont GridTableFont { get; private set; }
        public PdfFont GridTableFontBold { get; private set; }
        public PdfFont PelnenixFooterLinkFont { get; private set; }
        public PdfSolidBrush LightTableFontBrush { get; private set; }
        public PdfSolidBrush PelnenixFooterFontBrush { get; private set; }
        public PdfSolidBrush TitleBrush { get; private set; }
        public PdfPen PelnenixFooterPen { get; private set; }
        public PdfPen GridTableFirstRowBorderPen { get; private set; }
        public PdfPen GridTableFirstColumnBorderPen { get; private set; }
        public PdfPen LightTableCellStylePen { get; private set; }
        public PdfPen GridTableDefaultBorderPen { get; private set; }
        public PdfStringFormat LightTableStringFormat { get; private set; }
        public PdfStringFormat SecondGridTableStringFormat { get; private set; }
        public PdfStringFormat FirstGridTableStringFormat { get; private set; }
        public PdfSolidBrush LightTableHeaderCellStyleBackgroundBrush { get; private set; }
        public PdfSolidBrush LightTableDefaultCellStyleBackgroundBrush { get; private set; }
        public PdfSolidBrush LightTableAlternateCellStyleBackgroundBrush { get; private set; }

        private PdfStyles()
        {
        }

        /// <summary>
        /// Each Add step sets a separate group of properties, so their order does not change the
        /// result.
        /// </summary>
        public static PdfStyles GetDefaultStyle()
        {
            var defaultPdfStyles = new PdfStyles();

            defaultPdfStyles.AddBrush();
            defaultPdfStyles.AddFonts();
            defaultPdfStyles.AddPens();
            defaultPdfStyles.AddStringFormat();
            defaultPdfStyles.AddLogo();
            defaultPdfStyles.AddSupportLink();
            defaultPdfStyles.AddWebSiteLink();

            return defaultPdfStyles;
        }

        private void AddBrush()
        {
            PelnenixFooterFontBrush = new PdfSolidBrush(Color.Black);
            TitleBrush = new PdfSolidBrush(Color.Black);
            LightTableFontBrush = new PdfSolidBrush(Color.Black);
            LightTableAlternateCellStyleBackgroundBrush = new PdfSolidBrush(Color.Transparent);
            LightTableDefaultCellStyleBackgroundBrush = new PdfSolidBrush(Color.DarkGray);
            LightTableHeaderCellStyleBackgroundBrush = new PdfSolidBrush(Color.White);
        }

        /// <summary>
        /// Public, unlike the other setup steps, so the logo can be set again on an existing
        /// instance.
        /// </summary>
        public void AddLogo()
        {
            Logo = Resources.PelnenixLogoBar;
        }

        private void AddWebSiteLink()
        {
            WebSiteLink = "measuring-devices.example";
        }

        private void AddSupportLink()
        {
            SupportLink = "support@measuring-devices.example";
        }

        private void AddPens()
        {
            PelnenixFooterPen = new PdfPen(Color.Orange, 1);
            // The 5-unit dark gray pens draw the grid's header underline and first-column divider;
            // the transparent pens below hide all other borders.
            GridTableFirstRowBorderPen = new PdfPen(Color.DarkGray, 5);
            GridTableFirstColumnBorderPen = new PdfPen(Color.DarkGray, 5);
            GridTableDefaultBorderPen = new PdfPen(Color.Transparent);
            LightTableCellStylePen = new PdfPen(Color.Transparent);
        }

        private void AddFonts()
        {
            TitleFont = new PdfStandardFont(PdfFontFamily.Helvetica, 20, PdfFontStyle.Bold);
            PelnenixFooterNumberFont = new PdfStandardFont(PdfFontFamily.Helvetica, 10);
            GridTableFont = new PdfStandardFont(PdfFontFamily.Helvetica, 10);
            LightTableFont = new PdfStandardFont(PdfFontFamily.Helvetica, 10);
            GridTableFontBold = new PdfStandardFont(PdfFontFamily.Helvetica, 10, PdfFontStyle.Bold);
            PelnenixFooterLinkFont = new PdfStandardFont(PdfFontFamily.Helvetica, 9, PdfFontStyle.Bold);
        }

        /// <summary>
        /// The centered format is the grid's fallback alignment; the left-aligned format is kept
        /// for callers passing it through PdfText.
        /// </summary>
        private void AddStringFormat()
        {
            SecondGridTableStringFormat = new PdfStringFormat();
            SecondGridTableStringFormat.Alignment = PdfTextAlignment.Center;
            SecondGridTableStringFormat.LineAlignment = PdfVerticalAlignment.Middle;

            LightTableStringFormat = new PdfStringFormat();
            LightTableStringFormat.Alignment = PdfTextAlignment.Center;
            LightTableStringFormat.LineAlignment = PdfVerticalAlignment.Middle;

            FirstGridTableStringFormat = new PdfStringFormat();
            FirstGridTableStringFormat.LineAlignment = PdfVerticalAlignment.Middle;
            FirstGridTableStringFormat.Alignment = PdfTextAlignment.Left;
        }

        private void AddBrush1()
        {
            PelnenixFooterFontBrush = new PdfSolidBrush(Color.AliceBlue);
            TitleBrush = new PdfSolidBrush(Color.Beige);
            LightTableFontBrush = new PdfSolidBrush(Color.Aqua);
            LightTableAlternateCellStyleBackgroundBrush = new PdfSolidBrush(Color.WhiteSmoke);
            LightTableDefaultCellStyleBackgroundBrush = new PdfSolidBrush(Color.Aquamarine);
            LightTableHeaderCellStyleBackgroundBrush = new PdfSolidBrush(Color.Azure);
        }

        public void AddLogo1()
        {
            Logo = Resources.PelnenixLogo;
        }

        private void AddWebSiteLink1()
        {
            WebSiteLink = "wikipedia.org";
        }

        private void AddSupportLink1()
        {
            SupportLink = "support@google.com";
        }

        private void AddPens1()
        {
            PelnenixFooterPen = new PdfPen(Color.AliceBlue, 1);
            GridTableFirstRowBorderPen = new PdfPen(Color.BlanchedAlmond, 5);
            GridTableFirstColumnBorderPen = new PdfPen(Color.Bisque, 5);
            GridTableDefaultBorderPen = new PdfPen(Color.YellowGreen);
            LightTableCellStylePen = new PdfPen(Color.Indigo);
        }

        private void AddFonts1()
        {
            TitleFont = new PdfStandardFont(PdfFontFamily.TimesRoman, 20, PdfFontStyle.Italic);
            PelnenixFooterNumberFont = new PdfStandardFont(PdfFontFamily.Symbol, 10);
            GridTableFont = new PdfStandardFont(PdfFontFamily.Courier, 13);
            LightTableFont = new PdfStandardFont(PdfFontFamily.ZapfDingbats, 4);
            GridTableFontBold = new PdfStandardFont(PdfFontFamily.Courier, 10, PdfFontStyle.Bold);
            PelnenixFooterLinkFont = new PdfStandardFont(PdfFontFamily.Helvetica, 9, PdfFontStyle.Underline);
        }

        private void AddStringFormat1()
        {
            SecondGridTableStringFormat = new PdfStringFormat();
            SecondGridTableStringFormat.Alignment = PdfTextAlignment.Right;
            SecondGridTableStringFormat.LineAlignment = PdfVerticalAlignment.Top;

            LightTableStringFormat = new PdfStringFormat();
            LightTableStringFormat.Alignment = PdfTextAlignment.Left;
            LightTableStringFormat.LineAlignment = PdfVerticalAlignment.Bottom;

            FirstGridTableStringFormat = new PdfStringFormat();
            FirstGridTableStringFormat.LineAlignment = PdfVerticalAlignment.Top;
        }
    }

    /// <summary>
    /// Holds one grid cell's text with an optional font and alignment; AddGridTable falls back to
    /// the styles when either is null.
    /// </summary>
    public class PdfText
    {
        public PdfText(string text)
        {
            Text = text;

            // Text longer than 26 characters is cut to its first 22 plus "...", so a 30-character
            // string becomes 25 characters; null text stays null. Setting Text directly skips this
            // shortening.
            if (Text?.Length > 26)
            {
                Text = Text.Substring(0, 22) + "...";
            }
        }

        /// <summary>
        /// Chains to the text constructor, so shortening happens before the font and alignment are
        /// stored.
        /// </summary>
        public PdfText(string text, PdfFont font, PdfStringFormat alignment) : this(text)
        {
            Font = font;
            Alignment = alignment;
        }

        public string Text { get; set; }
        public PdfFont Font { get; set; }
        public PdfStringFormat Alignment { get; set; }
        public int Width { get; set; }
    }
}
