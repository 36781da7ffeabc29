/*
 * Draws the message-alert icon on each cooktop zone that has messages and has been connected, at
 * 0.7 of the zone radius. The image is loaded in the initWithLayer: constructor. When drawn, it is
 * mirrored vertically about the zone center before being placed.
 */
using System;
using CoreGraphics;
using Foundation;
using BrileRia.Core.Cooktop;
using BrileRia.Resources.Strings;
using BrileRia.Utils;
using UIKit;

namespace BrileRia.iOS.UserInterface.CooktopManager.CooktopDrawing
{
    public class ZoneLayer : CooktopDrawingLayer
    {
        private readonly CGImage ImageMessageAlert;

        [Preserve(Conditional = true)]
        public ZoneLayer(IntPtr handle) : base(handle)
        {
        }

        [Preserve(Conditional = true)]
        [Export("initWithLayer:")]
        public ZoneLayer(CoreAnimation.CALayer l) : base(l)
        {
            ImageMessageAlert = UIImage.FromBundle("Common/Images/Cooktop Manager/messageAlert")?.CGImage;
        }

        protected override void OnDrawZone(CGContext ctx, Zone zone, nfloat x, nfloat y, nfloat radius)
        {
            var zoneIndex = (int)zone;
            var messagesToDisplay = Cooktop.GetMessagesByZone(zone);
            var zoneInfo = Cooktop.ZonesInfo[zoneIndex];
            
            // Zones with messages that were never connected get no icon from this layer.
            // ImageLayer already draws its own alert for any zone that has messages.
            if (messagesToDisplay.Count > 0 && zoneInfo.HasBeenConnected)
            {
                DrawImage(ctx, x, y, radius * 0.70f, ImageMessageAlert);
            }
        }

        /// <summary>
        /// The radius argument is used as the side length of a square around (x, y). Scaling by (1,
        /// −1) between the two translations flips the image vertically about that center.
        /// </summary>
        private void DrawImage(CGContext ctx, nfloat x, nfloat y, nfloat radius, CGImage image)
        {
            if (image != null)
            {
                ctx.TranslateCTM(x, y);
                ctx.ScaleCTM(1, -1);
                ctx.TranslateCTM(-x, -y);
                ctx.DrawImage(new CGRect(x - radius / 2, y - radius / 2, radius, radius), image);
            }
        }
    }
}
