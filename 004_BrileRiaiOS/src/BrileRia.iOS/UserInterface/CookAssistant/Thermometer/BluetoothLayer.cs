/*
 * Draws a reception indicator made of three concentric arc bars that share a common start angle
 * and are rotated by a fixed offset around the layer centre. Each draw first paints all three bars
 * faintly in the active or inactive colour. When Bluetooth is active, it then overlays bars
 * cumulatively up to the current reception level, at an alpha taken from AnimatableReception.
 * Every setter calls SetNeedsDisplay, and Clone copies the drawing state so that layer copies
 * created through initWithLayer: draw the same way.
 */
using System;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using BrileRia.Core.CookAssistant;
using UIKit;

namespace BrileRia.iOS.UserInterface.CookAssistant.Thermometer
{
	public class BluetoothLayer : ThermometerLayer
	{
		private const double ReceptionAngle = 0.5235987755982988;
		private const double ReceptionAngleCut = 1.6580627893946132;
		private const double ReceptionThicknessRatio = 0.1111111111111111;
		private const double ReceptionPaddingRatio = 2;
		private const double ReceptionRectEdgeRadiusRatio = 0.7;
		private const double ReceptionRadiusRatio = 0.5;
		private const double BluetoothRadiusRatio = 0.75;
		private const double BluetoothAngle = 1.0471975511965976;

		private readonly CGImage ImageLight;
		private readonly CGImage ImageDark;

		/// <summary>
		/// Decides how many of the three bars are overlaid at full colour once Bluetooth is active.
		/// </summary>
		private ThermometerBluetoothReception _currentReception;
		private nfloat _animatableReception;
		private bool _bluetoothActive = false;
		private bool _visibility = true;
		private CGColor _receptionInactiveColor;
		private CGColor _receptionColor;

		public ThermometerBluetoothReception CurrentReception { set { _currentReception = value; SetNeedsDisplay(); } }

		/// <summary>
		/// Exported under this key so Core Animation can animate it; the value becomes the alpha of
		/// the overlaid bars, so 0 hides them and 1 shows them fully.
		/// </summary>
		[Export("AnimatableReception")]
		public nfloat AnimatableReception { set { _animatableReception = value; SetNeedsDisplay(); } }

		public bool BluetoothActive { set { _bluetoothActive = value; SetNeedsDisplay(); } }

		public bool Visibility { set { _visibility = value; SetNeedsDisplay(); } }

		public CGColor ReceptionInactiveColor { set { _receptionInactiveColor = value; SetNeedsDisplay(); } }
		public CGColor ReceptionColor { set { _receptionColor = value; SetNeedsDisplay(); } }

		public BluetoothLayer(IntPtr handle) : base(handle) { }

		/// <summary>
		/// Colours assigned through the setters are disposed together with this layer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing)
			{
				ImageDark?.Dispose();
				ImageLight?.Dispose();
				_receptionInactiveColor?.Dispose();
				_receptionColor?.Dispose();
			}
		}

		[Export("initWithLayer:")]
		public BluetoothLayer(CALayer l) : base(l) { }

		/// <summary>
		/// Only another BluetoothLayer carries these fields; for any other layer, only the base
		/// state is copied.
		/// </summary>
		public override void Clone(CALayer other)
		{
			base.Clone(other);

			if (other is BluetoothLayer bluetoothLayer)
				CopyProperties(bluetoothLayer);
		}

		private void CopyProperties(BluetoothLayer other)
		{
			_currentReception = other._currentReception;
			_animatableReception = other._animatableReception;
			_bluetoothActive = other._bluetoothActive;
			_receptionInactiveColor = other._receptionInactiveColor;
			_receptionColor = other._receptionColor;
		}

		public override void DrawInContext(CGContext ctx)
		{
			base.DrawInContext(ctx);

			if (!_bluetoothActive)
				DrawImage(ctx);

			DrawReception(ctx);
		}

		private void DrawImage(CGContext ctx)
		{
		}

		private void DrawReception(CGContext ctx)
		{
			var centerPoint = new CGPoint(CenterX, CenterY);
			// Sizes scale with the smaller side. For a 200-point square: thickness 0.111·0.5·100 ≈
			// 5.56, padding ≈ 11.11, outer radius 50, and top = 50 − 16.67 − 22.22 ≈ 11.11. This
			// gives bars spanning 11.11–16.67, 27.78–33.33 and 44.44–50.
			var receptionThickness = Convert.ToNFloat(ReceptionThicknessRatio * ReceptionRadiusRatio) * NMath.Min(Width, Height) / 2;
			var receptionPadding = Convert.ToNFloat(ReceptionPaddingRatio) * receptionThickness;
			var receptionRadius = Convert.ToNFloat(ReceptionRadiusRatio) * NMath.Min(Width, Height) / 2;
			var receptionColor = _bluetoothActive ? _receptionColor : _receptionInactiveColor;
			var receptionAngle = Convert.ToNFloat(ReceptionAngle);
			var receptionAngleCut = Convert.ToNFloat(ReceptionAngleCut);
			var receptionTop = receptionRadius - 3 * receptionThickness - 2 * receptionPadding;
			// Together with the sweep of π − cut used in DrawReceptionRect, this centres every bar
			// on −π/2 before rotation.
			var startAngle = receptionAngleCut / 2 - Convert.ToNFloat(Math.PI);

			ctx.SetFillColor(receptionColor);
			ctx.SetStrokeColor(receptionColor);
			ctx.SetAlpha(0.1F);
			DrawReceptionRect(ctx, centerPoint, receptionTop + receptionThickness, receptionTop, startAngle, -receptionAngle);
			DrawReceptionRect(ctx, centerPoint, receptionTop + receptionPadding + 2 * receptionThickness, receptionTop + receptionPadding + receptionThickness, startAngle, -receptionAngle);
			DrawReceptionRect(ctx, centerPoint, receptionRadius, receptionRadius - receptionThickness, startAngle, -receptionAngle);

			// An inactive layer shows only the faint bars in the inactive colour.
			if (!_bluetoothActive)
				return;

			ctx.SetAlpha(_animatableReception);
			// Levels are cumulative: High lights all three bars, Medium lights the inner two, and
			// Low lights only the innermost.
			var receptionHigh = _currentReception == ThermometerBluetoothReception.High;
			var receptionMedium = receptionHigh || _currentReception == ThermometerBluetoothReception.Medium;
			var receptionLow = receptionHigh || receptionMedium || _currentReception == ThermometerBluetoothReception.Low;

			if (receptionLow)
				DrawReceptionRect(ctx, centerPoint, receptionTop + receptionThickness, receptionTop, startAngle, -receptionAngle);

			if (receptionMedium)
				DrawReceptionRect(ctx, centerPoint, receptionTop + receptionPadding + 2 * receptionThickness, receptionTop + receptionPadding + receptionThickness, startAngle, -receptionAngle);

			if (receptionHigh)
				DrawReceptionRect(ctx, centerPoint, receptionRadius, receptionRadius - receptionThickness, startAngle, -receptionAngle);
		}

		/// <summary>
		/// Fills and strokes an annular sector between radii centerRadius and rectTop;
		/// SaveState/RestoreState keep the translation and rotation from leaking into the next bar.
		/// </summary>
		private void DrawReceptionRect(CGContext ctx, CGPoint center, nfloat centerRadius, nfloat rectTop, nfloat startAngle, nfloat rotateAngle)
		{
			ctx.SaveState();

			ctx.TranslateCTM(center.X, center.Y);
			ctx.RotateCTM(rotateAngle);

			var receptionWidth = Convert.ToNFloat(Math.PI - ReceptionAngleCut);
			ctx.AddArc(0, 0, centerRadius, startAngle, startAngle + receptionWidth, false);
			ctx.AddArc(0, 0, rectTop, startAngle + receptionWidth, startAngle, true);
			ctx.ClosePath();

			ctx.SetLineJoin(CGLineJoin.Round);
			// The width is a fixed value that does not scale with the layer, and the round join
			// softens the sector corners.
			ctx.SetLineWidth(Convert.ToNFloat(ReceptionRectEdgeRadiusRatio));
			ctx.DrawPath(CGPathDrawingMode.FillStroke);

			ctx.RestoreState();
		}
	}
}
