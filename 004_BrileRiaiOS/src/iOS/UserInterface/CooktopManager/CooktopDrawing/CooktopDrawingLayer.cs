/*
 * Base layer for drawing a cooktop's six zones. DrawInContext skips drawing when no cooktop is
 * set. Otherwise it computes each zone's center and radius from the layer frame and hands them to
 * OnDrawZone, which subclasses override to paint their own content. Setting Cooktop or
 * ZonesSelectable schedules a redraw.
 */
using System;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using BrileRia.Core.Cooktop;

namespace BrileRia.iOS.UserInterface.CooktopManager.CooktopDrawing
{
    public class CooktopDrawingLayer : CALayer
    {
        private BaseCooktop _cooktop;
        
        public BaseCooktop Cooktop
        {
            protected get => _cooktop;
            set
            {
                _cooktop = value;
                SetNeedsDisplay();
            }
        }

        private bool _zonesSelectable;

        public bool ZonesSelectable
        {
            set
            {
                _zonesSelectable = value;
                SetNeedsDisplay();
            }
        }
        
        [Preserve(Conditional = true)]
        public CooktopDrawingLayer(IntPtr handle) : base(handle)
        {
        }

        [Preserve(Conditional = true)]
        public CooktopDrawingLayer(CALayer l) : base(l)
        {
            Initialize();
        }

        public CooktopDrawingLayer()
        {
            Initialize();
        }

        protected void Initialize()
        {
        }

        protected virtual void OnDrawZone(CGContext ctx, Zone zone, nfloat x, nfloat y, nfloat radius)
        {
        }

        public override void DrawInContext(CGContext ctx)
        {
            if (_cooktop == null)
            {
                return;
            }

            // Black1600 cooktops use a ratio of 1 and every other type uses 1.12. The ratio goes
            // to CooktopView.CalculateZone along with the frame.
            var ratio = _cooktop.Type == CooktopType.Black1600 ? 1 : 1.12;
            var zones = new[]
            {
                Zone.TopLeft,
                Zone.TopRight,
                Zone.CenterLeft,
                Zone.CenterRight,
                Zone.BottomLeft,
                Zone.BottomRight
            };

            // Each zone is drawn once per pass, top row first. Zone positions come from the
            // layer's Frame, so the frame must be set before drawing.
            foreach (var zone in zones)
            {
                CooktopView.CalculateZone(Frame, ratio, zone, out nfloat x, out nfloat y, out nfloat radius);
                OnDrawZone(ctx, zone, x, y, radius);
            }
        }

        private void UpdateZoneSelection()
        {
        }
    }
}
