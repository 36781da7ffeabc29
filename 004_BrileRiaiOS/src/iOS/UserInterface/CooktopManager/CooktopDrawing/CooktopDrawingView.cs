/*
 * Stacks three cooktop layers (images, text and zone markers) in one view and keeps them in step.
 * The Cooktop setter gives the same cooktop to all three. SetNeedsDisplay is overridden to mark
 * those layers for redraw instead of the view itself.
 */
using CoreAnimation;
using CoreGraphics;
using Foundation;
using BrileRia.Core.Cooktop;
using BrileRia.Utils;

namespace BrileRia.iOS.UserInterface.CooktopManager.CooktopDrawing
{
    [Register("CooktopDrawingView")]
    public class CooktopDrawingView : Components.DrawingView
    {
        private readonly ImageLayer _imageLayer;
        private readonly TextLayer _textLayer;
        private readonly ZoneLayer _zoneLayer;
        
        public BaseCooktop Cooktop
        {
            set
            {
                _imageLayer.Cooktop = value;
                _textLayer.Cooktop = value;
                _zoneLayer.Cooktop = value;
                SetNeedsDisplay();
            }
        }

        /// <summary>
        /// Only the zone layer receives this flag.
        /// </summary>
        public bool ZonesSelectable
        {
            set
            {
                _zoneLayer.ZonesSelectable = value;
            }
        }

        /// <summary>
        /// Does not call the base method, so only the three layers are marked for redraw and the
        /// view's own drawing is not invalidated here.
        /// </summary>
        public override void SetNeedsDisplay()
        {
            _imageLayer.SetNeedsDisplay();
            _textLayer.SetNeedsDisplay();
            _zoneLayer.SetNeedsDisplay();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Null layers are skipped. Others are framed to the view's bounds at the origin, matching
        /// the Frame that CooktopDrawingLayer uses to place zones.
        /// </summary>
        private void AddSubsequentLayer(CALayer layer)
        {
            if (layer != null)
            {
                layer.Frame = new CGRect(0, 0, Bounds.Width, Bounds.Height);
                Layer.AddSublayer(layer);
            }
        }

        private void SetNeedsDisplayLayers()
        {
            _imageLayer.SetNeedsDisplay();
            _textLayer.SetNeedsDisplay();
            _zoneLayer.SetNeedsDisplay();
        }
    }
}
