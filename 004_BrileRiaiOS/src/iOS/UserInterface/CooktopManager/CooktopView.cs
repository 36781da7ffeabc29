/*
 * Sizes and lays out a cooktop picture with a drawing overlay inside this custom view, and turns
 * taps on the picture into zone events. On each layout pass the cooktop type chooses the image and
 * a width-to-height ratio. Both subviews are then fitted into the frame and the width constraint
 * is updated. Cooktop must be assigned before the first layout, because sizing and hit testing
 * both read it. Enabling ZonesSelectable attaches one tap recognizer; its taps are matched against
 * zone squares from CalculateZone and raised through ZoneClicked.
 */
using System;
using Firebase.Analytics;
using Foundation;
using GalaSoft.MvvmLight.Messaging;
using BrileRia.Core.Cooktop;
using BrileRia.Core.Network;
using BrileRia.iOS.UserInterface.CooktopManager.CooktopDrawing;
using BrileRia.iOS.UserInterface.Footer;
using BrileRia.Messages;
using BrileRia.Resources;
using LorriTorHobController;
using UIKit;

namespace BrileRia.iOS.UserInterface.CooktopManager
{
    /// <summary>
    /// Registers the class with the Objective-C runtime under this name, so a nib or storyboard can
    /// create it.
    /// </summary>
    [Register("CooktopView")]
    public class CooktopView : Components.CustomView, IPresenter
    {
        /// <summary>
        /// Caps the cooktop width at 80% of this view's width; see CalculateWidthHeight.
        /// </summary>
        private const double MaxWidthHeightRatio = 0.8;
        private static UINib Nib;

        /// <summary>
        /// Created at most once by SetupZoneClickHandler and attached to CooktopImage.
        /// </summary>
        private UITapGestureRecognizer _gestureRecognizer;

        [Outlet(Name = "CooktopDrawingView")] private CooktopDrawingView CooktopDrawingView { set; get; }

        [Outlet(Name = "CooktopImage")] private UIImageView CooktopImage { set; get; }

        [Outlet(Name = "CooktopImageHeightConstraint")] 
        private NSLayoutConstraint CooktopImageHeightConstraint { set; get; }

        [Outlet(Name = "CooktopImageWidthConstraint")] 
        private NSLayoutConstraint CooktopImageWidthConstraint { set; get; }
        
        /// <summary>
        /// Setter only: it uses just the first item of the given constraint and centers
        /// ContainerView horizontally on it, so the passed constraint itself is never added.
        /// </summary>
        public NSLayoutConstraint ConstraintToAlignWith { 
            set
            {
                // Remove the old constraint
                if (_alignmentConstraint != null)
                {
                    // The previous alignment is deactivated and removed first, so repeated
                    // assignments leave a single centering constraint.
                    _alignmentConstraint.Active = false;
                    RemoveConstraint(_alignmentConstraint);
                }

                // Set and apply the new constraints
                _alignmentConstraint = NSLayoutConstraint.Create(ContainerView, NSLayoutAttribute.CenterX, NSLayoutRelation.Equal, value.FirstItem, NSLayoutAttribute.CenterX, 1, 0);
                AddConstraint(_alignmentConstraint);
                _alignmentConstraint.Active = true;
            }
        }
        
        private NSLayoutConstraint _alignmentConstraint;

        private BaseCooktop _cooktop;

        private EventHandler<Zone> _zoneClicked;

        /// <summary>
        /// Treats cooktopSizeRatio as a column count. The frame width is split into cells of
        /// width/ratio, and the zone's cell index gives a column (index mod ratio) and a row (floor
        /// of index / ratio). The center sits half a cell into that cell, and the radius is 35% of
        /// the cell. Example: ratio 1, width 300, TopLeft gives index 0, so x = y = 150 and radius
        /// = 105.
        /// </summary>
        public static void CalculateZone(CoreGraphics.CGRect frame, double cooktopSizeRatio, Zone zone, out nfloat x, out nfloat y, out nfloat radius)
        {
            var cooktopWidth = frame.Width;
            // Zones not listed for the ratio, and any ratio other than 1 or 1.12, keep index 0 and
            // map to the first cell.
            int cellIndex = 0;

            switch (cooktopSizeRatio)
            {
                case 1:
                    switch (zone)
                    {
                        case Zone.TopLeft:
                            cellIndex = 0;
                            break;
                        case Zone.TopRight:
                            cellIndex = 1;
                            break;
                        case Zone.BottomLeft:
                            cellIndex = 2;
                            break;
                        case Zone.BottomRight:
                            cellIndex = 3;
                            break;
                    }

                    break;

                // Switching on a double matches only the exact constants 1 and 1.12 that this
                // class passes.
                case 1.12:
                    switch (zone)
                    {
                        case Zone.TopLeft:
                            cellIndex = 0;
                            break;
                        case Zone.CenterLeft:
                            cellIndex = 1;
                            break;
                        case Zone.BottomLeft:
                            cellIndex = 3;
                            break;
                        case Zone.TopRight:
                            cellIndex = 2;
                            break;
                        case Zone.CenterRight:
                            cellIndex = 5;
                            break;
                        case Zone.BottomRight:
                            cellIndex = 8;
                            break;
                    }
                    break;
            }

            var cellWidth = cooktopWidth / (nfloat)cooktopSizeRatio;
            var cellXIndex = cellIndex % (nfloat)cooktopSizeRatio;
            var cellYIndex = (float)Math.Floor(cellIndex / cooktopSizeRatio);
            var cellRadius = cellWidth / 2;

            x = cellWidth * cellXIndex + cellRadius;
            y = cellWidth * cellYIndex + cellRadius;
            radius = cellWidth * 0.35f;
        }

        public BaseCooktop Cooktop
        {
            set
            {
                _cooktop = value;
                // Forwarded so the drawing overlay renders the same cooktop this view sizes and
                // hit-tests.
                CooktopDrawingView.Cooktop = value;
            }
        }

        public bool ZonesSelectable
        {
            set
            {
                CooktopDrawingView.ZonesSelectable = value;

                // Setting false only forwards to the drawing view; an already attached recognizer
                // stays, and taps still reach CheckTapOnZone.
                if (value)
                {
                    SetupZoneClickHandler();
                }
            }
        }

        /// <summary>
        /// Custom accessors store handlers in _zoneClicked, which CheckTapOnZone invokes with
        /// CooktopImage as the sender.
        /// </summary>
        public event EventHandler<Zone> ZoneClicked
        {
            add
            {
                _zoneClicked += value;
            }

            remove
            {
                _zoneClicked -= value;
            }
        }

        public override void LayoutSubviews()
        {
            base.LayoutSubviews();

            // Resizing runs on every layout pass, so frame changes such as rotation re-fit the
            // cooktop.
            UpdateCooktopViewSize();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                ReleaseDesignerOutlets();
                // Nib is static, so disposing one instance disposes the nib object shared by all
                // instances.
                Nib?.Dispose();
            }
        }

        private void SetupZoneClickHandler()
        {
            // The guard keeps repeated ZonesSelectable = true from stacking recognizers.
            if (_gestureRecognizer == null)
            {
                // The tap location is taken in the recognizer's own view, CooktopImage, while zone
                // geometry comes from this view's Frame.
                _gestureRecognizer = new UITapGestureRecognizer(g => CheckTapOnZone(
                    g.LocationInView(g.View)))
                {
                    Enabled = true,
                };

                CooktopImage.AddGestureRecognizer(_gestureRecognizer);
            }
        }

        /// <summary>
        /// In a landscape frame the full height is used and the width follows from the ratio, then
        /// capped at 80% of the frame width with the height rederived. Otherwise the width is 80%
        /// of the frame width. Example: frame 400×300 with ratio 1.12 gives width 336, which is
        /// over the 320 cap, so the width becomes 320 and the height about 285.7.
        /// </summary>
        private void CalculateWidthHeight(double ratio, out double width, out double height)
        {
            if (Frame.Width > Frame.Height)
            {
                height = Frame.Height;
                width = ratio * height;

                if (width > Frame.Width * MaxWidthHeightRatio)
                {
                    width = Frame.Width * MaxWidthHeightRatio;
                    height = width * (1 / ratio);
                }
            }
            else
            {
                width = Frame.Width * MaxWidthHeightRatio;
                height = width * (1 / ratio);
            }
        }

        private void UpdateCooktopViewSize()
        {
            // Black1600 uses a square ratio of 1 and a ring image drawn 13% larger than the
            // overlay; other types use ratio 1.12, with image and overlay the same size.
            if (_cooktop.Type == CooktopType.Black1600)
            {
                CooktopImage.Image = UIImage.FromBundle("Common/Images/Cooktop Manager/CooktopRing");


                CalculateWidthHeight(1, out double width, out double height);

                CooktopDrawingView.Frame = new CoreGraphics.CGRect(0, 0, width, height);
                CooktopImage.Frame = new CoreGraphics.CGRect(0, 0, width * 1.13, height * 1.13);

                // Only the width constraint is updated here; the height constraint outlet is left
                // untouched.
                CooktopImageWidthConstraint.Constant = (float)width * 1.13f;
            }
            else
            {
                CooktopImage.Image = UIImage.FromBundle("Common/Images/Cooktop Manager/Cooktop");

                CalculateWidthHeight(1.12, out double width, out double height);

                CooktopDrawingView.Frame = new CoreGraphics.CGRect(0, 0, width, height);
                CooktopImage.Frame = new CoreGraphics.CGRect(0, 0, width, height);

                CooktopImageWidthConstraint.Constant = (float)width;
            }



        }

        private void CheckTapOnZone(CoreGraphics.CGPoint point)
        {
            // Must match the ratio chosen in UpdateCooktopViewSize so hit zones line up with the
            // drawn layout.
            var ratio = _cooktop.Type == CooktopType.Black1600 ? 1 : 1.12;

            // Each index from 0 to count-1 is cast to Zone, so the loop visits the enum values in
            // numeric order.
            for (var i = 0; i < Enum.GetValues(typeof(Zone)).Length; i++)
            {
                var zone = (Zone)i;

                // For Black1600 the scan stops at TopRight, so only zones whose values come before
                // it are tested.
                if (_cooktop.Type == CooktopType.Black1600 && zone == Zone.TopRight)
                {
                    break;
                }

                CalculateZone(Frame, ratio, zone, out nfloat x, out nfloat y, out nfloat radius);

                // The hit test uses a square around each circle, so points just outside the
                // circle's edge still count. Overlapping squares raise one event per matching
                // zone.
                if (point.X <= x + radius && point.X >= x - radius)
                {
                    if (point.Y <= y + radius && point.Y >= y - radius)
                    {
                        _zoneClicked?.Invoke(CooktopImage, zone);
                    }
                }
            }
        }

        private void HandleCooktopMessage(CooktopMessage obj)
        {
        }

        private void ReleaseDesignerOutlets()
        {

        }

        private void SetupView()
        {
        }
    }
}
