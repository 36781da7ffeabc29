/*
 * Draws one icon per cooktop zone: an alert when the zone has messages, a Bluetooth icon when it
 * has never been connected, or a pot when a pot is in position. Otherwise nothing is drawn for
 * that zone. Images are loaded from the app bundle in the initWithLayer: constructor, and each
 * icon is rotated a quarter turn about the zone center.
 */
using System;
using CoreGraphics;
using Foundation;
using BrileRia.Core.Cooktop;
using BrileRia.Translations;
using UIKit;

namespace BrileRia.iOS.UserInterface.CooktopManager.CooktopDrawing
{
    public class ImageLayer : CooktopDrawingLayer
    {
        private readonly CGImage ImageBluetooth;
        private readonly CGImage ImageMessageAlert;
        private readonly CGImage ImagePot;

        [Preserve(Conditional = true)]
        public ImageLayer(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// Only this constructor loads the images. A layer built from a handle keeps them null, and
        /// DrawImage then draws nothing.
        /// </summary>
        [Preserve(Conditional = true)]
        [Export("initWithLayer:")]
        public ImageLayer(CoreAnimation.CALayer l) : base(l)
        {
            ImageBluetooth = UIImage.FromBundle("Common/Images/Cooktop Manager/bluetooth_white_track")?.CGImage;
            ImageMessageAlert = UIImage.FromBundle("Common/Images/Cooktop Manager/messageAlert")?.CGImage;
            ImagePot = UIImage.FromBundle("Common/Images/Cooktop Manager/Pot")?.CGImage;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override void OnDrawZone(CGContext ctx, Zone zone, nfloat x, nfloat y, nfloat radius)
        {
            // The base DrawInContext already returns before reaching this method when Cooktop is
            // null.
            if (Cooktop is null) return;

            var zoneIndex = (int)zone;
            var potImage = ImagePot;
            var ratio = 1.29f;
            // Icon side is the zone diameter divided by 1.6, and the pot is 1.29 times larger. For
            // example, radius 40 gives a 50-point icon and a 64.5-point pot.
            var imageSize = (radius * 2) / 1.6f;
            var potSize = imageSize * ratio;
            var messagesToDisplay = Cooktop.GetMessagesByZone(zone);
            var zoneInfo = Cooktop.ZonesInfo[zoneIndex];

            // DrawImage changes the transform, so Save and Restore keep one zone's rotation from
            // affecting the next zone.
            ctx.Save();

            if (messagesToDisplay.Count == 0)
            {
                if (zoneInfo.HasBeenConnected == false)
                {
                    DrawImage(ctx, x, y, imageSize, ImageBluetooth);
                }
                else
                {
                    if (zoneInfo.PotState == PotState.InPosition)
                    {
                        DrawImage(ctx, x, y, potSize, potImage);
                    }
                }
            }
            else
            {
                DrawImage(ctx, x, y, imageSize, ImageMessageAlert);
            }

            ctx.Restore();
        }

        /// <summary>
        /// The radius argument is used as the side length of a square centered on (x, y). The
        /// translate, rotate, translate sequence turns the image by π/2 around that center.
        /// </summary>
        private void DrawImage(CGContext ctx, nfloat x, nfloat y, nfloat radius, CGImage image)
        {
            if (image != null)
            {
                ctx.TranslateCTM(x, y);
                ctx.RotateCTM((float)Math.PI * 0.5f);
                ctx.TranslateCTM(-x, -y);
                ctx.DrawImage(new CGRect(x - radius / 2, y - radius / 2, radius, radius), image);
            }
        }
    }
}
