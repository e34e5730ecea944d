/*
 * Holds the fonts, grid cell styles, borders, paddings and string formats used to lay out the
 * exported PDF reports, all built from Syncfusion PDF types. GetDefaultStyle is the only factory.
 * It creates each style object, then overrides colours and alignments in later passes, and finally
 * copies the results into a new PdfStyles instance. Every call builds new objects, so a caller
 * that changes a returned style changes only its own set. Properties the factory does not assign
 * keep their default null.
 */
using Syncfusion.Drawing;
using Syncfusion.Pdf.Grid;
using Syncfusion.Pdf.Graphics;

namespace Pelnenix.VelneVel.Core.Infrastructure.Pdf
{
    public class PdfStyles
    {
        public PdfFont Title { get; set; }
        public PdfFont Subtitle { get; set; }
        public PdfFont BodyBookFont { get; set; }
        public PdfFont BodyFont { get; set; }
        public PdfFont BodyLightFontFooter { get; set; }
        public PdfFont HeaderFont { get; set; }

        public PdfGridCellStyle GridHeaderStyle { get; set; }
        public PdfGridCellStyle GridGroupHeaderStyle { get; set; }
        public PdfGridCellStyle GridGroupCellStyle { get; set; }
        public PdfGridCellStyle GridGroupCellStyle1 { get; set; }
        public PdfGridCellStyle GridGroupCellStyle2 { get; set; }
        public PdfGridCellStyle GridTopHeaderStyle { get; set; }
        public PdfGridCellStyle GridCellStyle { get; set; }
        public PdfGridCellStyle GridCellDecimalStyle { get; set; }
        public PdfGridCellStyle GridCellStyleMiddle { get; set; }
        public PdfGridCellStyle GridCellStyleRight { get; set; }
        /// <summary>
        /// Plain colour value rather than a brush; the factory sets it to the near-white RGB
        /// 250,250,250.
        /// </summary>
        public Color GridCellBackgoundColour { get; set; }

        /// <summary>
        /// The factory makes the outer set width 2 in dark grey 68,68,68 and the inner set width 1
        /// in grey 102,102,102.
        /// </summary>
        public PdfBorders BorderOuter { get; set; }
        public PdfBorders BorderInner { get; set; }

        public PdfPaddings GridCellPaddings { get; set; }
        public PdfPaddings GridHeaderPaddings { get; set; }

        /// <summary>
        /// From the factory, the first format is left-aligned and the second horizontally centred;
        /// both are vertically centred.
        /// </summary>
        public PdfStringFormat FirstGridTableStringFormat { get; set; }
        public PdfStringFormat SecondGridTableStringFormat { get; set; }
        public PdfFont GridTableFont { get; set; }
        public PdfFont GridTableFontBold { get; set; }

        /// <summary>
        /// The factory gives this a PdfUnitConvertor with default settings, shared by everyone who
        /// holds this style set.
        /// </summary>
        public PdfUnitConvertor UnitCov { get; set; }

        /// <summary>
        /// All text fonts are Helvetica standard fonts from size 9 to 13, and most cell styles use
        /// grey 102,102,102 border pens. Brushes and formats set in the object initializers are
        /// only starting values, because the regions further down replace several of them before
        /// the objects are returned.
        /// </summary>
        public static PdfStyles GetDefaultStyle()
        {
            // Title and header font share size 13; only the title is bold.
            var title = new PdfStandardFont(Syncfusion.Pdf.Graphics.PdfFontFamily.Helvetica, 13f, Syncfusion.Pdf.Graphics.PdfFontStyle.Bold);

            var subTitle = new PdfStandardFont(Syncfusion.Pdf.Graphics.PdfFontFamily.Helvetica, 12f);

            var bodyBookFont = new PdfStandardFont(Syncfusion.Pdf.Graphics.PdfFontFamily.Helvetica, 11f, Syncfusion.Pdf.Graphics.PdfFontStyle.Bold);

            var bodyFont = new PdfStandardFont(Syncfusion.Pdf.Graphics.PdfFontFamily.Helvetica, 11f);

            var bodyLightFontFooter = new PdfStandardFont(Syncfusion.Pdf.Graphics.PdfFontFamily.Helvetica, 9f);

            var headerFont = new PdfStandardFont(Syncfusion.Pdf.Graphics.PdfFontFamily.Helvetica, 13f);

            var unitCov = new PdfUnitConvertor();

            // These white brushes are starting values; the background is replaced with dark slate
            // blue below.
            var cellStyle = new PdfGridCellStyle
            {
                Borders = { All = PdfPens.White },
                BackgroundBrush = PdfBrushes.White,
                TextBrush = PdfBrushes.White
            };

            // The background is changed to light steel blue further down, so the final header
            // style is black text on light steel blue with grey borders.
            var headerStyle = new PdfGridCellStyle
            {
                Borders = { All = new PdfPen(Color.FromArgb(102, 102, 102)) },
                BackgroundBrush = PdfBrushes.White,
                TextBrush = PdfBrushes.Black
            };
            var detailCellStyle = new PdfGridCellStyle
            {
                Borders = { All = new PdfPen(Color.FromArgb(102, 102, 102)) },
                BackgroundBrush = PdfBrushes.White,
                TextBrush = PdfBrushes.Black
            };

            // No border is set for the top header. Its white text on cadet blue is assigned again
            // below with equivalent solid brushes.
            var topHeaderStyle = new PdfGridCellStyle
            {
                TextBrush = PdfBrushes.White,
                BackgroundBrush = PdfBrushes.CadetBlue,
            };

            var groupHeaderStyleStl = new PdfGridCellStyle
            {
                Borders = { All = new PdfPen(Color.FromArgb(102, 102, 102)) },
                BackgroundBrush = PdfBrushes.White,
                TextBrush = PdfBrushes.Black
            };

            // The three group cell styles differ only in horizontal alignment: left, right and
            // centre. Each alignment is later replaced by a format that also centres the text
            // vertically.
            var groupCellStyle = new PdfGridCellStyle
            {
                Borders = { All = new PdfPen(Color.FromArgb(102, 102, 102)) },
                BackgroundBrush = new PdfSolidBrush(Color.White),
                StringFormat = new PdfStringFormat(PdfTextAlignment.Left),
                TextBrush = PdfBrushes.Black
            };

            var groupCellStyle1 = new PdfGridCellStyle
            {
                Borders = { All = new PdfPen(Color.FromArgb(102, 102, 102)) },
                BackgroundBrush = new PdfSolidBrush(Color.White),
                StringFormat = new PdfStringFormat(PdfTextAlignment.Right),
                TextBrush = new PdfSolidBrush(Color.Black)
            };

            var groupCellStyle2 = new PdfGridCellStyle
            {
                Borders = { All = new PdfPen(Color.FromArgb(102, 102, 102)) },
                BackgroundBrush = new PdfSolidBrush(Color.White),
                StringFormat = new PdfStringFormat(PdfTextAlignment.Center),
                TextBrush = new PdfSolidBrush(Color.Black)
            };

            #region Hintergrundfarben

            //UeberschriftA1:A4
            cellStyle.BackgroundBrush = PdfBrushes.DarkSlateBlue;

            //Ueberschrift B1:F1
            headerStyle.BackgroundBrush = PdfBrushes.LightSteelBlue;

            //DetailB2:F4
            detailCellStyle.BackgroundBrush = new PdfSolidBrush(Color.White);
            //TopHeaderB1:F1
            topHeaderStyle.BackgroundBrush = new PdfSolidBrush(Color.CadetBlue);
            //GroupeHeaderB1:F1
            groupHeaderStyleStl.BackgroundBrush = new PdfSolidBrush(Color.White);

            #endregion

            #region Textfarbe

            //Ueberschrift A1:A4
            cellStyle.TextBrush = PdfBrushes.White;
            //Ueberschrift B1:F1
            headerStyle.TextBrush = new PdfSolidBrush(Color.Black);
            //TopHeaderB1:F1
            topHeaderStyle.TextBrush = new PdfSolidBrush(Color.White);
            //DetailB2:F4
            detailCellStyle.TextBrush = new PdfSolidBrush(Color.Black);
            //GroupeHeaderB1:F1
            groupHeaderStyleStl.TextBrush = new PdfSolidBrush(Color.Black);
            //GroupCellStyleA5:A78,B5:B78,A160:A216,B160:B216
            groupCellStyle.TextBrush = new PdfSolidBrush(Color.Black);
            //GroupCellStyleC5:C78,C160:C216
            groupCellStyle1.TextBrush = new PdfSolidBrush(Color.Black);
            //GroupCellStyleD5:D78,D160:D216,E5:E78,E160:E216,F5:F78,F160:F216
            groupCellStyle2.TextBrush = new PdfSolidBrush(Color.Black);

            #endregion

            #region Stringformat

            //GroupCellStyleA5:A78,B5:B78,A160:A216,B160:B216
            groupCellStyle.StringFormat = new PdfStringFormat(PdfTextAlignment.Left, PdfVerticalAlignment.Middle);
            //GroupCellStyleC5:C78,C160:C216
            groupCellStyle1.StringFormat = new PdfStringFormat(PdfTextAlignment.Right, PdfVerticalAlignment.Middle);
            //GroupCellStyleD5:D78,D160:D216,E5:E78,E160:E216,F5:F78,F160:F216
            groupCellStyle2.StringFormat = new PdfStringFormat(PdfTextAlignment.Center, PdfVerticalAlignment.Middle);
        
        #endregion

        #region Linienbreite

        // Outer border: all four sides width 2 in dark grey 68,68,68, heavier and darker than the
        // inner border built next.
        PdfBorders bo = new PdfBorders();
            bo.Left.Width = 2;
            bo.Right.Width = 2;
            bo.Top.Width = 2;
            bo.Bottom.Width = 2;
            bo.Left.Color = new PdfColor(68, 68, 68);
            bo.Right.Color = new PdfColor(68, 68, 68);
            bo.Top.Color = new PdfColor(68, 68, 68);
            bo.Bottom.Color = new PdfColor(68, 68, 68);

            // Inner border: all four sides width 1, coloured below with the same grey 102,102,102
            // as the cell style pens.
            PdfBorders bi = new PdfBorders();
            bi.Left.Width = 1;
            bi.Right.Width = 1;
            bi.Top.Width = 1;
            bi.Bottom.Width = 1;
            //for Thin Lines
            bi.Left.Color = new PdfColor(102, 102, 102);
            bi.Right.Color = new PdfColor(102, 102, 102);
            bi.Top.Color = new PdfColor(102, 102, 102);
            bi.Bottom.Color = new PdfColor(102, 102, 102);

            #endregion END Layout/Styling

            // Both formats start as left and middle, and the initializer then overrides only the
            // horizontal part. This one stays left, the next becomes centred, and vertical middle
            // is kept in both.
            var firstGridTableStringFormat = new PdfStringFormat(PdfTextAlignment.Left, PdfVerticalAlignment.Middle)
            {
                Alignment = PdfTextAlignment.Left,
            };

            var secondGridTableStringFormat = new PdfStringFormat(PdfTextAlignment.Left, PdfVerticalAlignment.Middle)
            {
                Alignment = PdfTextAlignment.Center,
            };

            // Regular and bold size-11 Helvetica for table cells; the report code uses the bold
            // one for headings.
            var gridTableFont = new PdfStandardFont(PdfFontFamily.Helvetica, 11f);
            var gridTableFontBold = new PdfStandardFont(PdfFontFamily.Helvetica, 11f, PdfFontStyle.Bold);

            // Style
            PdfPaddings gridCellPaddings = new PdfPaddings
            {
                Bottom = (float)(((float)(2)) + 2 * 0.2),
                Top = (float)(((float)(2)) + 2 * 0.2),
                Left = 2,
                Right = 4
            };
            // The cell paddings above come to 2 + 2 × 0.2 = 2.4 at top and bottom. These header
            // paddings come to 2 + 2 × 0.8 = 3.6, with the same left 2 and right 4, so header
            // cells get more vertical space.
            PdfPaddings gridHeaderPaddings = new PdfPaddings
            {
                Bottom = (float)(((float)(2)) + 2 * 0.8),
                Top = (float)(((float)(2)) + 2 * 0.8),
                Left = 2,
                Right = 4
            };
            // Only the values assigned here reach the result; GridCellDecimalStyle,
            // GridCellStyleMiddle and GridCellStyleRight stay null.
            return new PdfStyles()
            {
                Title = title,
                Subtitle = subTitle,
                BodyBookFont = bodyBookFont,
                BodyFont = bodyFont,
                BodyLightFontFooter = bodyLightFontFooter,
                HeaderFont = headerFont,
                GridHeaderStyle = headerStyle,
                GridGroupHeaderStyle = groupHeaderStyleStl,
                GridGroupCellStyle = groupCellStyle,
                GridGroupCellStyle1 = groupCellStyle1,
                GridGroupCellStyle2 = groupCellStyle2,
                GridTopHeaderStyle = topHeaderStyle,
                GridCellStyle = detailCellStyle,
                GridCellBackgoundColour = Color.FromArgb(250, 250, 250),

                BorderOuter = bo,
                BorderInner = bi,

                GridCellPaddings = gridCellPaddings,
                GridHeaderPaddings = gridHeaderPaddings,

                UnitCov = unitCov,
                GridTableFont = gridTableFont,
                FirstGridTableStringFormat = firstGridTableStringFormat,
                SecondGridTableStringFormat = secondGridTableStringFormat,
                GridTableFontBold = gridTableFontBold
            };
        }
    }
}
