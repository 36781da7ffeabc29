/*
 * Holds a color as integer red, green and blue plus a float alpha, built directly, copied from
 * another color with a new alpha, or parsed from hex.
 */
namespace BrileRia.Utils
{
    /// <summary>
    /// Portable color.
    /// Alpha value in range  is [0..1].
    /// </summary>
    public class PortableColor
    {
        public int Red { get; set; }
        public int Green { get; set; }
        public int Blue { get; set; }
        public float Alpha { get; set; }

        public PortableColor(int red, int green, int blue, float alpha = 1.0f)
        {
            this.Red = red;
            this.Green = green;
            this.Blue = blue;
            this.Alpha = alpha;
        }

        public PortableColor(PortableColor color, float alpha)
        {
            this.Red = color.Red;
            this.Green = color.Green;
            this.Blue = color.Blue;
            this.Alpha = alpha;
        }

        /// <summary>
        /// The color of a hex string "#RRGGBB" (or "#AARRGGBB").
        /// </summary>
        public static PortableColor FromHexString(string hex)
        {
            // Non-hex text throws FormatException, and "#80FF0000" parses to 0x80FF0000.
            var argb = System.Convert.ToUInt32(hex.TrimStart('#'), 16);
            // Alpha comes from the top byte only when there are more than six digits: 0x80 gives
            // 128/255 ≈ 0.50, while "#FF0000" gives 1.
            var alpha = hex.TrimStart('#').Length > 6 ? ((argb >> 24) & 0xFF) / 255f : 1.0f;
            return new PortableColor((int)((argb >> 16) & 0xFF), (int)((argb >> 8) & 0xFF), (int)(argb & 0xFF), alpha);
        }

        public static PortableColor FromRgba(int red, int green, int blue, float alpha) => new PortableColor(red, green, blue, alpha);
    }
}
