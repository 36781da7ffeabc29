/*
 * Draws the text block inside a circular thermometer dial: a large upper line, a horizontal rule,
 * a smaller lower line and an info image. Each public setter stores its value and calls
 * SetNeedsDisplay, so the change is painted on the next DrawInContext. That pass first recomputes
 * every size and position from the base layer's arc geometry. It then draws in a fixed order,
 * because the rule and the lower text are placed relative to the upper text's Y. Clone copies the
 * text state so a layer copied from this one draws the same content.
 */
using System;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using UIKit;
using CoreText;
using BrileRia.Core.CookAssistant;

namespace BrileRia.iOS.UserInterface.CookAssistant.Thermometer
{
	public class TextLayer : ThermometerLayer
	{
		private nfloat _fontSizeUpper;
		private nfloat _fontSizeLower;
		private nfloat _upperTextY;

		private nfloat _progressRadiusInner;
		private nfloat _progressRadiusOuter;

		private nfloat _paddingHeight;
		private nfloat _lineHeight;
		private nfloat _infoX;
		private nfloat _infoY;
		private nfloat _infoRadius;

		private const double UpperTextProgressThicknessFontRatio = 1.5;
		private const double LowerTextUpperTextFontRatio = 0.75;
		private const double LinePaddingProgressThicknessRatio = 0.4;
		private const double LineHeightPaddingRatio = 0.25;

		private const string UpperTextFontName = "Gotham-Bold";
		private const string LowerTextFontName = "Gotham-Book";

		private readonly CGImage InfoImage;

		private ThermometerUpperText _upperTextKind = ThermometerUpperText.ActualTemp;
		private string _upperText = "19°C";
		private TimeSpan? _upperTextTimeClock = null;
		private string _lowerText = "Target: 36°C";
		private nfloat _colonColorAlpha = 1.0F;
		private UIColor _color = UIColor.White;

		public ThermometerUpperText UpperTextKind { set { _upperTextKind = value; SetNeedsDisplay(); } }
		public string UpperText { set { _upperText = value; SetNeedsDisplay(); } }
		public TimeSpan? UpperTextTimeClock { set { _upperTextTimeClock = value; SetNeedsDisplay(); } }
		public string LowerText { set { _lowerText = value; SetNeedsDisplay(); } }
		/// <summary>
		/// Export exposes this setter to Objective-C key-value access under this key. When no clock
		/// time is set, 0.65 is subtracted, so 1.0 becomes 0.35. The clock field is checked at
		/// assignment time, so UpperTextTimeClock must be set before this property for the check to
		/// see it.
		/// </summary>
		[Export("ColonColorAlpha")]
		public nfloat ColonColorAlpha
		{
			set
			{
				_colonColorAlpha = value;

				// Stop blinking and keep colon darker
				if (_upperTextTimeClock == null)
					_colonColorAlpha -= 0.65F;

				SetNeedsDisplay();
			}
		}
		public UIColor Color { set { _color = value; SetNeedsDisplay(); } }

		public TextLayer(IntPtr handle) : base(handle) { }

		[Export("initWithLayer:")]
		public TextLayer(CALayer l) : base(l) { }

		/// <summary>
		/// Without copying these fields, a layer built from another one would draw the default
		/// "19°C" and "Target: 36°C" text.
		/// </summary>
		public override void Clone(CALayer other)
		{
			base.Clone(other);

			if (other is TextLayer textLayer)
				CopyProperties(textLayer);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				InfoImage?.Dispose();
				_color.Dispose();
			}

			base.Dispose(disposing);
		}

		private void CopyProperties(TextLayer other)
		{
			_upperTextKind = other._upperTextKind;
			_upperText = other._upperText;
			_upperTextTimeClock = other._upperTextTimeClock;
			_lowerText = other._lowerText;
			_colonColorAlpha = other._colonColorAlpha;
			_color = other._color;
		}

		public override void DrawInContext(CGContext ctx)
		{
			base.DrawInContext(ctx);

			CalculateValues();
			DrawWhiteRect(ctx);
			DrawUpperText(ctx);
			DrawLine(ctx);
			DrawLowerText(ctx);
			DrawInformationIcon(ctx);
		}

		/// <summary>
		/// Example: with InnerArcThickness 20 and InnerArcRadius 100, the upper font is 30, the
		/// lower font 22.5, the padding 8, the rule width 2 and the outer radius 120. Upper Y
		/// becomes CenterY − √(100² − 30²) − 4 ≈ CenterY − 99.4.
		/// </summary>
		private void CalculateValues()
		{
			// Font sizes
			_fontSizeUpper = Convert.ToNFloat(UpperTextProgressThicknessFontRatio) * InnerArcThickness;
			_fontSizeLower = Convert.ToNFloat(LowerTextUpperTextFontRatio) * _fontSizeUpper;

			// Up/Down circle progress size
			_progressRadiusInner = InnerArcRadius;
			_progressRadiusOuter = _progressRadiusInner + InnerArcThickness;

			// Heights
			_paddingHeight = Convert.ToNFloat(LinePaddingProgressThicknessRatio) * InnerArcThickness;
			_lineHeight = Convert.ToNFloat(LineHeightPaddingRatio) * _paddingHeight; // Bottom overline thickness

			// Position on the upper part of the visible dial
			_upperTextY = CenterY - (Convert.ToNFloat(Math.Sqrt(_progressRadiusInner * _progressRadiusInner - (_fontSizeUpper * _fontSizeUpper)))) - _paddingHeight / 2;

			// Information position + radius
			_infoX = (CenterX + _progressRadiusInner * Convert.ToNFloat(Math.Cos(EndAngle)) - CenterX) / 2 + CenterX - _paddingHeight / 2;
			_infoY = (CenterY + _progressRadiusInner * Convert.ToNFloat(Math.Sin(EndAngle)) - CenterY) / 2 + CenterY - _paddingHeight;
			// The image is drawn in a square whose side is half the image's pixel height.
			_infoRadius = (nfloat)InfoImage.Height / 2;
		}

		private void DrawUpperText(CGContext ctx)
		{
			// Label and ActualTemp draw the same stored string, while TimerOrClock ignores it.
			// Kinds not listed here draw nothing.
			switch (_upperTextKind)
			{
				case ThermometerUpperText.Label:
				case ThermometerUpperText.ActualTemp:
					var timer = new NSAttributedString(_upperText, UIFont.FromName(UpperTextFontName, _fontSizeUpper), _color);
					DrawTextCenteredAt(ctx, _upperTextY, timer);
					break;

				case ThermometerUpperText.TimerOrClock:
					DrawUpperTextTimeClock(ctx);
					break;
			}
		}

		private void DrawUpperTextTimeClock(CGContext ctx)
		{
			// Nothing is drawn for TimerOrClock while no time is set.
			if (!_upperTextTimeClock.HasValue)
				return;

			// Only the Minutes and Seconds components are used, so hours are dropped: 1:05:07
			// renders the digits 05 and 07.
			var minutes = _upperTextTimeClock.Value.Minutes.ToString().PadLeft(2, '0');
			var seconds = _upperTextTimeClock.Value.Seconds.ToString().PadLeft(2, '0');
			var colon = new NSAttributedString(":", UIFont.FromName(UpperTextFontName, _fontSizeUpper), _color.ColorWithAlpha(_colonColorAlpha));
			var timer = new NSAttributedString($"{minutes}{seconds}", UIFont.FromName(UpperTextFontName, _fontSizeUpper), _color);
			var colonSize = colon.Size;
			var timerSize = timer.Size;
			var totalWidth = colonSize.Width + timerSize.Width;
			// Example: with a digit width of 100 and a colon width of 10, the padding is 45 and
			// the total is 110. The digits start at CenterX − 77.5 and the colon at CenterX −
			// 22.5, drawn over the digit string. Both are raised by two thirds of the text height.
			var colonPadding = (timerSize.Width - colonSize.Width) / 2; // Padding between both parts, pretend that they are straight in center

			// Draw both - ideally we could keep straight in the center with forcing the ink (pixels) to be in the middle,
			// but then the font alignment mustn't work
			timer.DrawString(new CGPoint((CenterX - (totalWidth + colonPadding) / 2), (_upperTextY - 2 * timerSize.Height / 3)));
			colon.DrawString(new CGPoint((CenterX - (totalWidth + colonPadding) / 2) + timerSize.Width - colonPadding, (_upperTextY - 2 * timerSize.Height / 3)));
		}

		private void DrawLine(CGContext ctx)
		{
			ctx.SetStrokeColor(_color.CGColor);
			ctx.SetLineWidth(_lineHeight);

			ctx.SetLineJoin(CGLineJoin.Round);

			// The rule sits one padding below the upper text's font-size band and extends 1.5
			// outer radii on each side of the center.
			ctx.MoveTo(CenterX - 1.5F * _progressRadiusOuter, _upperTextY + _fontSizeUpper + _paddingHeight);
			ctx.AddLineToPoint(CenterX + 1.5F * _progressRadiusOuter, _upperTextY + _fontSizeUpper + _paddingHeight);

			ctx.StrokePath();
		}

		private void DrawLowerText(CGContext ctx)
		{
			var timer = new NSAttributedString(_lowerText, UIFont.FromName(LowerTextFontName, _fontSizeLower), _color);

			// The lower text starts one more padding below the rule's Y.
			DrawTextCenteredAt(ctx, _upperTextY + _fontSizeUpper + 2 * _paddingHeight, timer);
		}

		private void DrawInformationIcon(CGContext ctx)
		{
			ctx.DrawImage(new CGRect(_infoX, _infoY, _infoRadius, _infoRadius), InfoImage);
		}

		private void DrawTextCenteredAt(CGContext ctx, nfloat y, NSAttributedString text)
		{
			// The text is centered on CenterX using its measured width.
			text.DrawString(new CGPoint(CenterX - text.Size.Width / 2, y));
		}
	}
}
