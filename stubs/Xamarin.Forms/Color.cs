// Stand-in for Xamarin.Forms.Color: RGBA doubles in 0..1, the named colors the project uses, parsing of "#hex" and names.
using System;
using System.Globalization;
using System.Reflection;

namespace Xamarin.Forms
{
    public struct Color
    {
        readonly bool _isDefault;

        public Color(double r, double g, double b, double a)
        {
            R = Clamp(r); G = Clamp(g); B = Clamp(b); A = Clamp(a); _isDefault = false;
        }

        public Color(double r, double g, double b) : this(r, g, b, 1) { }

        Color(bool isDefault) { R = G = B = A = -1; _isDefault = isDefault; }

        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }

        static double Clamp(double v) => v < 0 ? 0 : v > 1 ? 1 : v;

        public static Color FromRgba(int r, int g, int b, int a) => new Color(r / 255.0, g / 255.0, b / 255.0, a / 255.0);
        public static Color FromRgb(int r, int g, int b) => FromRgba(r, g, b, 255);

        public static Color FromHex(string hex)
        {
            hex = hex.TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(Array.ConvertAll(hex.ToCharArray(), c => new string(c, 2)));
            var v = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return hex.Length == 8
                ? FromRgba((int)(v >> 16) & 255, (int)(v >> 8) & 255, (int)v & 255, (int)(v >> 24) & 255)
                : FromRgb((int)(v >> 16) & 255, (int)(v >> 8) & 255, (int)v & 255);
        }

        // What XAML's ColorTypeConverter accepts: "#hex", "Color.Name" or "Name".
        public static Color FromString(string value)
        {
            value = value.Trim();
            if (value.StartsWith("#")) return FromHex(value);
            if (value.StartsWith("Color.")) value = value.Substring(6);
            var field = typeof(Color).GetField(value, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            // Names missing from the short list below throw here, while Xamarin.Forms defines many
            // more named colors that XAML accepts.
            if (field == null || field.FieldType != typeof(Color)) throw new FormatException("Unknown color " + value);
            return (Color)field.GetValue(null);
        }

        public override bool Equals(object obj) => obj is Color c && c._isDefault == _isDefault && c.R == R && c.G == G && c.B == B && c.A == A;
        public override int GetHashCode() => (R, G, B, A, _isDefault).GetHashCode();
        public static bool operator ==(Color a, Color b) => a.Equals(b);
        public static bool operator !=(Color a, Color b) => !a.Equals(b);
        public override string ToString() => _isDefault ? "[Color: Default]" : string.Format(CultureInfo.InvariantCulture, "[Color: A={0}, R={1}, G={2}, B={3}]", A, R, G, B);

        public static readonly Color Default = new Color(true);
        public static readonly Color Transparent = FromRgba(255, 255, 255, 0);
        public static readonly Color Black = FromRgb(0, 0, 0);
        public static readonly Color White = FromRgb(255, 255, 255);
        public static readonly Color WhiteSmoke = FromRgb(245, 245, 245);
        public static readonly Color FloralWhite = FromRgb(255, 250, 240);
        public static readonly Color Azure = FromRgb(240, 255, 255);
        public static readonly Color Gray = FromRgb(128, 128, 128);
        public static readonly Color DarkGray = FromRgb(169, 169, 169);
        public static readonly Color Red = FromRgb(255, 0, 0);
        public static readonly Color LightCoral = FromRgb(240, 128, 128);
        public static readonly Color LightSalmon = FromRgb(255, 160, 122);
        public static readonly Color Orange = FromRgb(255, 165, 0);
        public static readonly Color Yellow = FromRgb(255, 255, 0);
        public static readonly Color Green = FromRgb(0, 128, 0);
        public static readonly Color LimeGreen = FromRgb(50, 205, 50);
        public static readonly Color SpringGreen = FromRgb(0, 255, 127);
        public static readonly Color Aqua = FromRgb(0, 255, 255);
        public static readonly Color Blue = FromRgb(0, 0, 255);
        public static readonly Color Purple = FromRgb(128, 0, 128);
    }
}
