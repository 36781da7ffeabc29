/*
 * Cooktop layer for per-zone text, where DrawZoneTime writes a zone's countdown string in a
 * horizontally centered box relative to the zone center.
 */
using System;
using CoreGraphics;
using Foundation;
using BrileRia.Core.Cooktop;
using BrileRia.Messages;
using BrileRia.Resources;
using BrileRia.Resources.Strings;
using BrileRia.Utils;
using UIKit;

namespace BrileRia.iOS.UserInterface.CooktopManager.CooktopDrawing
{
    public class TextLayer : CooktopDrawingLayer
    {
        [Preserve(Conditional = true)]
        public TextLayer(IntPtr handle) : base(handle)
        {
        }

        [Preserve(Conditional = true)]
        [Export("initWithLayer:")]
        public TextLayer(CoreAnimation.CALayer l) : base(l)
        {
        }

        protected override void OnDrawZone(CGContext ctx, Zone zone, nfloat x, nfloat y, nfloat radius)
        {
        }

        private void DrawText(CGContext ctx, Zone zone, nfloat x, nfloat y, nfloat radius, PortableColor color)
        {
        }

        /// <summary>
        /// Requires Cooktop to be set, since ZonesInfo is read without a null check. x is nudged
        /// right by one point before positioning.
        /// </summary>
        private void DrawZoneTime(CGContext ctx, Zone zone, nfloat x, nfloat y, nfloat radius)
        {
            x += 1;
            var zoneIndex = (int)zone;

            ctx.Save();
            ctx.TranslateCTM(x, y);
            ctx.ScaleCTM(1, -1);

            var text1 = new NSAttributedString(
                Cooktop.ZonesInfo[zoneIndex].CountDown,
                font: UIFont.FromName(AppTheme.FontMedium, (float)radius * 0.27f),
                foregroundColor: ColorPalette.WhiteText.ToUI(),
                paragraphStyle: new NSMutableParagraphStyle
                {
                    Alignment = UITextAlignment.Center
                }
            );

            // The two vertical flips cancel, so the string is drawn upright in the resulting
            // translated space.
            ctx.TranslateCTM(0, -y);
            ctx.ScaleCTM(1, -1);

            // The box is 1.24·radius wide, centered horizontally on the origin, and 0.54·radius
            // tall starting at 0.26·radius along y. For example, radius 50 gives x −31, y 13,
            // width 62 and height 27, with a 13.5-point font.
            text1.DrawString(
                new CGRect(
                    -radius * 0.62f,
                    radius * 0.26f,
                    2 * radius * 0.62f,
                    radius * 0.54f)
                );

            ctx.Restore();
        }
    }
}
