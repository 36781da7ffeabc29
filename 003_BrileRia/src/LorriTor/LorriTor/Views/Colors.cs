/*
 * Central palette of static read-only colors for the views, each built once during type
 * initialization. Each one is parsed from a six-digit hex string or built from RGBA values with a
 * fractional alpha. Entries with the same value are separate fields, so changing one does not
 * change the other.
 */
using BrileRia.Utils;

namespace BrileRia.Views
{
    public static class Colors
    {
        /// <summary>
        /// Hex entries give six digits and no alpha part, unlike the FromRgba entries.
        /// </summary>
        public static readonly PortableColor Amber = PortableColor.FromHexString("#FFB000");
        public static readonly PortableColor SuperLightGray = PortableColor.FromHexString("#F1F1F1");
        public static readonly PortableColor LightGray = PortableColor.FromHexString("#ececec");
        public static readonly PortableColor DarkGray = PortableColor.FromHexString("#C8C8C8");
        public static readonly PortableColor SuperDarkGray = PortableColor.FromHexString("#A0A0A0");
        /// <summary>
        /// Full white channels at 0.5 alpha; the other FromRgba entries also pair 0–255 channels
        /// with an alpha fraction.
        /// </summary>
        public static readonly PortableColor WhiteTransparent50 = PortableColor.FromRgba(255, 255, 255, 0.5f);

        public static readonly PortableColor BackgroundStart = PortableColor.FromHexString("#FFFFFF");
        public static readonly PortableColor BackgroundEnd = PortableColor.FromHexString("#D3D3D3");
        /// <summary>
        /// A float angle in degrees, not a color, kept beside the background start and end colors.
        /// </summary>
        public static readonly float BackgroundRotationDegree = 225.0f;
        /// <summary>
        /// Same hex value as SuperLightGray, but defined as a separate field.
        /// </summary>
        public static readonly PortableColor Background = PortableColor.FromHexString("#F1F1F1");

        /// <summary>
        /// Secondary button shades: ffffff active, eeeeee pressed, cccccc selected, and d2d2d2
        /// inactive, which lies between pressed and selected.
        /// </summary>
        public static readonly PortableColor Button2ndActive = PortableColor.FromHexString("#ffffff");
        public static readonly PortableColor Button2ndPressed = PortableColor.FromHexString("#eeeeee");
        public static readonly PortableColor Button2ndSelected = PortableColor.FromHexString("#cccccc");
        public static readonly PortableColor Button2ndInactive = PortableColor.FromHexString("#d2d2d2");

        public static readonly PortableColor Black = PortableColor.FromHexString("#000000");
        public static readonly PortableColor BlackTransparent20 = PortableColor.FromRgba(0, 0, 0, 0.2f);
        public static readonly PortableColor BlackTransparent45 = PortableColor.FromRgba(0, 0, 0, 0.45f);
        /// <summary>
        /// Black at 0.3 alpha, which lies between BlackTransparent20 and BlackTransparent45.
        /// </summary>
        public static readonly PortableColor Shadow = PortableColor.FromRgba(0, 0, 0, 0.3f);

        /// <summary>
        /// A second family spelled Grey with its own values, separate from the Gray entries above.
        /// </summary>
        public static readonly PortableColor SuperSuperLightGrey = PortableColor.FromHexString("#f7f7f7");
        public static readonly PortableColor SuperLightGrey = PortableColor.FromHexString("#e9e9e9");
        public static readonly PortableColor LightGrey = PortableColor.FromHexString("#A1A1A1");
        public static readonly PortableColor Grey = PortableColor.FromHexString("#646464");
        public static readonly PortableColor DarkGrey = PortableColor.FromHexString("#464646");
        public static readonly PortableColor DarkerGrey = PortableColor.FromHexString("#282828");
        public static readonly PortableColor Graphite = PortableColor.FromHexString("#202020");

        public static readonly PortableColor White = PortableColor.FromHexString("#FFFFFF");
        public static readonly PortableColor Orange = PortableColor.FromHexString("#F19E3C");
        public static readonly PortableColor Red = PortableColor.FromHexString("#EB001E");
        /// <summary>
        /// Same channels as Red, because #EB001E is 235, 0, 30, but at 0.3 alpha.
        /// </summary>
        public static readonly PortableColor RedTransparentTile = PortableColor.FromRgba(235, 0, 30, 0.3f);
        /// <summary>
        /// Its channels are half of Red's, rounded down (235/2 gives 117 and 30/2 gives 15), at 0.9
        /// alpha.
        /// </summary>
        public static readonly PortableColor DarkRed = PortableColor.FromRgba(117, 0, 15, 0.9f);
        public static readonly PortableColor Green = PortableColor.FromHexString("#55B22D");
        public static readonly PortableColor LeafGreen = PortableColor.FromHexString("#71FC5B");
        public static readonly PortableColor FilterGreen = PortableColor.FromHexString("#95C11F");
        public static readonly PortableColor DarkGreen = PortableColor.FromHexString("#2A590F");
        public static readonly PortableColor Blue = PortableColor.FromHexString("#2d4b96");
        public static readonly PortableColor BluetoothBlue = PortableColor.FromHexString("#2149BE");
        public static readonly PortableColor CooktopBlue = PortableColor.FromHexString("#0083FF");

        public static readonly PortableColor TextDark = PortableColor.FromHexString("#2b2b2b");
        public static readonly PortableColor TextGray = PortableColor.FromHexString("#848484");
        /// <summary>
        /// Same hex value as LightGray, but defined as a separate field.
        /// </summary>
        public static readonly PortableColor TextLight = PortableColor.FromHexString("#ececec");
    }
}
