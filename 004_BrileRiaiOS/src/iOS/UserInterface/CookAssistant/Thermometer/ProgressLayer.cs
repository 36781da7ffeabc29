/*
 * Draws a thermometer's progress as a round-capped arc on a CoreAnimation layer. Each public
 * setter stores its value and calls SetNeedsDisplay, so the actual drawing happens later in
 * DrawInContext. DrawInContext first turns the stored percent into an angle, then adds and paints
 * the arc. Clone copies the stored state when CoreAnimation copies the layer through
 * initWithLayer:, so the copy draws the same arc.
 */
using System;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using GalaSoft.MvvmLight;

namespace BrileRia.iOS.UserInterface.CookAssistant.Thermometer
{
    public class ProgressLayer : ThermometerLayer
    {
        private const double ProgressGapAngle = 0.02617993877991494;
        /// <summary>
        /// Radians per percent. For example, 50 percent gives about 2.356 and 100 percent gives
        /// about 4.712, which matches the 3/2·π start angle used in DrawProgress.
        /// </summary>
        private const double AnglePerPercent = 0.047123889803846894;

        private CGColor _segment1Color, _segment2Color;
        private nfloat _progressAngle, _progressAngleGap;
        private nfloat _progressPercent;
        private bool _useGap;

        /// <summary>
        /// Exported to Objective-C under this name. Setting it only marks the layer for redraw, and
        /// the arc angle is recomputed from it on the next draw.
        /// </summary>
        [Export("ProgressPercent")]
        public nfloat ProgressPercent

        {
            set
            {
                _progressPercent = value;
                SetNeedsDisplay();
            }
        }

        public CGColor Segment1Color

        {
            set
            {
                _segment1Color = value;
                SetNeedsDisplay();
            }
        }

        public CGColor Segment2Color

        {
            set
            {
                _segment2Color = value;
                SetNeedsDisplay();
            }
        }

        public bool UseGap
        {
            set
            {
                _useGap = value;
                SetNeedsDisplay();
            }
        }

        [Preserve(Conditional = true)]
        public ProgressLayer(IntPtr handle) : base(handle)
        {
        }

        [Preserve(Conditional = true)]
        [Export("initWithLayer:")]
        public ProgressLayer(CALayer l) : base(l)
        {

        }

        public override void Clone(CALayer other)
        {
            base.Clone(other);

            if (other is ProgressLayer progressLayer)
            {
                CopyProperties(progressLayer);
            }
        }

        /// <summary>
        /// The angle fields are not copied because DrawInContext recomputes them from the copied
        /// percent before drawing.
        /// </summary>
        private void CopyProperties(ProgressLayer other)
        {
            _progressPercent = other._progressPercent;
            _segment1Color = other._segment1Color;
            _segment2Color = other._segment2Color;
            _useGap = other._useGap;
        }

        public override void DrawInContext(CGContext ctx)
        {
            // Must run before DrawProgress, which reads both computed angles.
            CalculateAngles();
            DrawProgress(ctx);
        }

        private void CalculateAngles()
        {
            _progressAngle = (nfloat)((float)_progressPercent * AnglePerPercent);
            _progressAngleGap = (nfloat)(ProgressGapAngle);
        }

        private void DrawProgress(CGContext ctx)
        {
            ctx.SetLineCap(CGLineCap.Round);
            ctx.SetFillColor(_segment1Color);
            ctx.SetStrokeColor(_segment2Color);


            // With the gap, the arc stops short of 3/2·π by the gap angle. The arc is skipped
            // entirely while the progress angle is not larger than the gap, which means below
            // about 0.56 percent.
            if (_useGap)
            {
                if (_progressAngle > ProgressGapAngle)
                {
                    ctx.AddArc(
                        (float)ArcWidth,
                        (float)ArcHeight,
                        ProgressRadius,
                        3.0f / 2 * (nfloat)Math.PI - _progressAngle,
                        (nfloat)(3.0 / 2 * Math.PI - _progressAngleGap),
                        true

                    );

                    // FillStroke fills the region the arc path encloses with Segment1Color and
                    // strokes the arc itself with Segment2Color.
                    ctx.DrawPath(CGPathDrawingMode.FillStroke);
                }
            }
            else
            {
                ctx.AddArc(
                    (float)ArcWidth,
                    (float)ArcHeight,
                    ProgressRadius,
                    3.0f / 2 * (nfloat)Math.PI - _progressAngle,
                    3.0f / 2 * (nfloat)Math.PI,
                    true
                );

                ctx.DrawPath(CGPathDrawingMode.FillStroke);
            }
        }
    }
}
