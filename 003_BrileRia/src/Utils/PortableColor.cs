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
    }
}
