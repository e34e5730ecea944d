// Stands in for Syncfusion.Pdf's PdfDocument and PdfPage: A4 pages with 40 pt margins and header/footer templates, saved through PdfSharpCore.
using System.Collections.Generic;
using System.IO;
using PdfSharpCore;
using PdfSharpCore.Drawing;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf
{
    public class PdfDocument
    {
        /// <summary>
        /// Every page is fixed at A4 portrait with 40 pt margins, and there are no page settings to
        /// change them, as the library allows.
        /// </summary>
        internal const float PageWidth = 595, PageHeight = 842, Margin = 40;

        public PdfDocument()
        {
            Pages = new PdfPageCollection(this);
        }

        public PdfPageCollection Pages { get; }
        public int PageCount => Pages.Count;
        public PdfDocumentTemplate Template { get; } = new PdfDocumentTemplate();

        internal float TopHeight => Template.Top?.Bounds.Height ?? 0;
        internal float BottomHeight => Template.Bottom?.Bounds.Height ?? 0;

        public void Save(Stream stream)
        {
            using (var document = new PdfSharpCore.Pdf.PdfDocument())
            {
                for (int i = 0; i < Pages.Count; i++)
                {
                    var page = document.AddPage();
                    page.Size = PageSize.A4;
                    using (var graphics = XGraphics.FromPdfPage(page))
                    {
                        Template.Top?.Graphics.Render(graphics, Margin, Margin, i + 1);
                        Template.Bottom?.Graphics.Render(graphics, Margin, PageHeight - Margin - BottomHeight, i + 1);
                        Pages[i].Graphics.Render(graphics, Margin, Margin + TopHeight, i + 1);
                    }
                }
                document.Save(stream, false);
            }
        }

        /// <summary>
        /// Empty in this stub: unlike the library's Close, it releases nothing, and the document
        /// can still be saved afterwards.
        /// </summary>
        public void Close(bool completely)
        {
        }
    }

    public class PdfDocumentTemplate
    {
        public PdfPageTemplateElement Top { get; set; }
        public PdfPageTemplateElement Bottom { get; set; }
    }

    public class PdfPageCollection
    {
        private readonly PdfDocument _document;
        private readonly List<PdfPage> _pages = new List<PdfPage>();

        internal PdfPageCollection(PdfDocument document)
        {
            _document = document;
        }

        internal int Count => _pages.Count;
        public PdfPage this[int index] => _pages[index];

        public PdfPage Add()
        {
            var page = new PdfPage(_document);
            _pages.Add(page);
            return page;
        }
    }

    public class PdfPage
    {
        internal PdfPage(PdfDocument document)
        {
            Document = document;
        }

        internal PdfDocument Document { get; }
        public PdfGraphics Graphics { get; } = new PdfGraphics();

        public SizeF GetClientSize()
        {
            return new SizeF(PdfDocument.PageWidth - 2 * PdfDocument.Margin,
                PdfDocument.PageHeight - 2 * PdfDocument.Margin - Document.TopHeight - Document.BottomHeight);
        }
    }
}
