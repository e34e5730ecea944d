// Stands in for the PDF standard fonts that Syncfusion.Pdf has built in: maps them onto DejaVu TrueType files under /usr/share/fonts (Debian: fonts-dejavu-core).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharpCore.Fonts;

namespace Syncfusion.Pdf.Graphics
{
    internal class StandardFontResolver : IFontResolver
    {
        private const string FontFolder = "/usr/share/fonts";
        private static readonly object Gate = new object();
        private static bool _installed;
        private readonly Dictionary<string, string> _files = Directory.Exists(FontFolder)
            ? Directory.EnumerateFiles(FontFolder, "DejaVu*.ttf", SearchOption.AllDirectories).GroupBy(Path.GetFileName).ToDictionary(f => f.Key, f => f.First())
            : new Dictionary<string, string>();

        internal static void Install()
        {
            lock (Gate)
            {
                if (!_installed)
                {
                    GlobalFontSettings.FontResolver = new StandardFontResolver();
                    _installed = true;
                }
            }
        }

        public string DefaultFontName => "Helvetica";

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            string face = familyName == "Courier" ? "DejaVuSansMono" : familyName == "TimesRoman" ? "DejaVuSerif" : "DejaVuSans";
            string suffix = (isBold ? "Bold" : "") + (isItalic ? (face == "DejaVuSerif" ? "Italic" : "Oblique") : "");
            string file = suffix.Length > 0 ? $"{face}-{suffix}.ttf" : $"{face}.ttf";
            if (_files.ContainsKey(file))
            {
                return new FontResolverInfo(file);
            }
            // fonts-dejavu-core has the regular and bold faces only; the others are simulated.
            if (isBold && _files.ContainsKey($"{face}-Bold.ttf"))
            {
                return new FontResolverInfo($"{face}-Bold.ttf", false, isItalic);
            }
            return new FontResolverInfo($"{face}.ttf", isBold, isItalic);
        }

        public byte[] GetFont(string faceName)
        {
            if (!_files.TryGetValue(faceName, out string path))
            {
                // A missing file throws here, while Syncfusion draws its standard fonts from data
                // built into the library and needs no font file.
                throw new FileNotFoundException($"{faceName} is not under {FontFolder}; install the Debian package fonts-dejavu-core.");
            }
            return File.ReadAllBytes(path);
        }
    }
}
