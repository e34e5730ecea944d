// Stands in for Syncfusion.Drawing (Color, PointF, RectangleF, SizeF) as the PDF export uses it.
namespace Syncfusion.Drawing
{
    /// <summary>
    /// Only these named colours exist here; Syncfusion's Color also has FromArgb and A, R, G, B
    /// members, so no other colour can be built.
    /// </summary>
    public struct Color
    {
        internal readonly uint Argb;
        private Color(uint argb) { Argb = argb; }

        public static Color Transparent => new Color(0x00FFFFFF);
        public static Color Black => new Color(0xFF000000);
        public static Color White => new Color(0xFFFFFFFF);
        public static Color DarkGray => new Color(0xFFA9A9A9);
        public static Color Orange => new Color(0xFFFFA500);
        public static Color AliceBlue => new Color(0xFFF0F8FF);
        public static Color Beige => new Color(0xFFF5F5DC);
        public static Color Aqua => new Color(0xFF00FFFF);
        public static Color WhiteSmoke => new Color(0xFFF5F5F5);
        public static Color Aquamarine => new Color(0xFF7FFFD4);
        public static Color Azure => new Color(0xFFF0FFFF);
        public static Color BlanchedAlmond => new Color(0xFFFFEBCD);
        public static Color Bisque => new Color(0xFFFFE4C4);
        public static Color YellowGreen => new Color(0xFF9ACD32);
        public static Color Indigo => new Color(0xFF4B0082);
    }

    public struct PointF
    {
        public PointF(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
    }

    public struct SizeF
    {
        public SizeF(float width, float height) { Width = width; Height = height; }
        public float Width { get; set; }
        public float Height { get; set; }
    }

    public struct RectangleF
    {
        public RectangleF(float x, float y, float width, float height) { X = x; Y = y; Width = width; Height = height; }
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
    }
}
