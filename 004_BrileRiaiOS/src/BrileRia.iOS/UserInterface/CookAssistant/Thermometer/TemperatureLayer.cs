/*
 * Draws a temperature dial made of dashes, a unit label and a ring of numbers, all derived from
 * the current unit's range and the current temperature. CalculcateAngles turns the unit's range
 * and the layer size into start and dash angles, radii and font sizes. DrawDashes, DrawUnitLabel
 * and DrawDegreeLabels then read those cached values, so it runs at the start of every draw and
 * again when the unit changes. During an animation, DrawInContext reads the in-flight current
 * temperature from the presentation layer. Clone copies the drawing state into layer copies
 * created through initWithLayer:.
 */
using System;
using System.Collections.Generic;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using BrileRia.Core.CookAssistant;
using BrileRia.Storage.Settings;
using ObjCRuntime;
using UIKit;

namespace BrileRia.iOS.UserInterface.CookAssistant.Thermometer
{
	public class TemperatureLayer : ThermometerLayer
	{
		private const double ArcThicknessRatio = 0.5;
		private const double ArcThicknessLargeDashRatio = 1.5;
		private const double AngleOffset = 0.3490658503988659;      // Convert.ToDouble(20 / 180.0 * Math.PI)
		private const double UnitAngleOffset = 0.08726646259971647; // Convert.ToDouble(5 / 180.0 * Math.PI)

		/// <summary>
		/// Degrees represented by one dash for each unit.
		/// </summary>
		private readonly Dictionary<TemperatureUnit.Unit, int> DashStep = new Dictionary<TemperatureUnit.Unit, int> {
			{ TemperatureUnit.Unit.Celsius, 5 },
			{ TemperatureUnit.Unit.Fahrenheit, 10 },
		};

		private readonly Dictionary<TemperatureUnit.Unit, string> UnitLabels = new Dictionary<TemperatureUnit.Unit, string> {
			{ TemperatureUnit.Unit.Celsius, "Temperature.Unit.Celsius".Translated().ToLower() },
			{ TemperatureUnit.Unit.Fahrenheit, "Temperature.Unit.Fahrenheit".Translated().ToLower() },
		};

		/// <summary>
		/// A dash is drawn large and numbered only when its degree value exactly equals an entry
		/// here.
		/// </summary>
		private readonly Dictionary<TemperatureUnit.Unit, int[]> LargeDashes = new Dictionary<TemperatureUnit.Unit, int[]> {
			{ TemperatureUnit.Unit.Celsius, new[] { 0, 40, 100, 160, 220, 250 } },
			{ TemperatureUnit.Unit.Fahrenheit, new[] { 32, 86, 212, 320, 428, 482 } },
		};

		/// <summary>
		/// Even values are drawn at all three anchors; odd values are drawn only at the first.
		/// </summary>
		private readonly List<LabelAnchor> DegreeLabelAnchors = new List<LabelAnchor> { LabelAnchor.RightMiddle, LabelAnchor.RightBottom, LabelAnchor.CenterBottom };
		private enum LabelAnchor
		{
			RightMiddle,
			RightBottom,
			CenterBottom,
		}

		private const string UnitFontName = "Gotham-Medium";
		private const string DegreeLabelFontName = "Gotham-Medium";

		private nfloat _startAngle;
		private nfloat _dashAngle;
		private nfloat _dashDrawAngle;
		private nfloat _radius;
		private nfloat _radiusLargeDash;
		private nfloat _radiusDegreeLabel;
		private nfloat _thickness;
		private nfloat _thicknessLargeDash;
		private int _dashCount;
		private nfloat _fontSize;
		private nfloat _degreeLabelFontSize;
		private nfloat _degreeLabelAngle;
		private nfloat _currentTemperature = 0;
		private nfloat _targetTemperature = 0;
		private UIColor _color = UIColor.White;
		private UIColor _currentTemperatureColor = UIColor.White;
		private UIColor _targetTemperatureColor = UIColor.White;

		private const double DrawAngleRatio = 2.25;
		private const double FontSizeRatio = 0.8;
		private const double FontSizeDegreeLabelRatio = 1.05;
		private const double DegreeLabelRadiusRatio = 1.075;

		private TemperatureUnit.Unit _currentUnit = TemperatureUnit.Unit.Celsius;

		/// <summary>
		/// Exported so Core Animation can animate it by key path.
		/// </summary>
		[Export("CurrentTemperature")]
		public nfloat CurrentTemperature { set { _currentTemperature = value; SetNeedsDisplay(); } }
		[Export("TargetTemperature")]
		public nfloat TargetTemperature { set { _targetTemperature = value; SetNeedsDisplay(); } }
		public UIColor Color { set { _color = value; SetNeedsDisplay(); } }
		public UIColor CurrentTemperatureColor { set { _currentTemperatureColor = value; SetNeedsDisplay(); } }
		public UIColor TargetTemperatureColor { set { _targetTemperatureColor = value; SetNeedsDisplay(); } }
		/// <summary>
		/// Recalculates immediately because the dash count and dash angle depend on the unit.
		/// </summary>
		public TemperatureUnit.Unit CurrentUnit { set { _currentUnit = value; CalculcateAngles(); SetNeedsDisplay(); } }

		public TemperatureLayer(IntPtr handle) : base(handle) { }

		[Export("initWithLayer:")]
		public TemperatureLayer(CALayer l) : base(l) { }

		public override void Clone(CALayer other)
		{
			base.Clone(other);

			if (other is TemperatureLayer temperatureLayer)
				CopyProperties(temperatureLayer);
		}

		/// <summary>
		/// The presentation layer holds the value currently shown during an animation, so the
		/// dashes and labels follow it instead of jumping to the final value.
		/// </summary>
		public override void DrawInContext(CGContext ctx)
		{
			if (RespondsToSelector(new Selector("presentationLayer")))
			{
				var presentationLayer = PerformSelector(new Selector("presentationLayer"));
				if (presentationLayer is TemperatureLayer temperatureLayer)
					_currentTemperature = temperatureLayer._currentTemperature;
			}

			base.DrawInContext(ctx);
			CalculcateAngles();
			DrawDashes(ctx);
			DrawUnitLabel(ctx);
			DrawDegreeLabels(ctx);
		}

		private void CopyProperties(TemperatureLayer other)
		{
			_currentTemperature = other._currentTemperature;
			_targetTemperature = other._targetTemperature;
			_color = other._color;
			_currentTemperatureColor = other._currentTemperatureColor;
			_targetTemperatureColor = other._targetTemperatureColor;
			_currentUnit = other._currentUnit;
		}

		/// <summary>
		/// Example: a Celsius range of 250 gives ceil(250/5) = 50 dashes, and the sweep of 2π minus
		/// twice the dead and offset angles is divided by 49.
		/// </summary>
		private void CalculcateAngles()
		{
			var unitRange = TemperatureUnit.ConfigData.UnitInfo[_currentUnit].Item3;
			var circleAngle = 2 * Math.PI - 2 * DeadAngle - 2 * AngleOffset;

			_dashCount = (int)Math.Ceiling(unitRange / (double)DashStep[_currentUnit]);

			_startAngle = Convert.ToNFloat(DeadAngle + AngleOffset);
			// For Fahrenheit, the divisor is the dash count minus 3 rather than minus 1, so each
			// dash is wider.
			_dashAngle = Convert.ToNFloat(circleAngle / (_dashCount - (_currentUnit == TemperatureUnit.Unit.Fahrenheit ? 3 : 1)));
			_dashDrawAngle = _dashAngle / Convert.ToNFloat(DrawAngleRatio);
			_radius = Convert.ToNFloat(ArcRadiusFactor) * NMath.Min(Width, Height) / 2;
			_thickness = Convert.ToNFloat(InnerArcThicknessRatio) * NMath.Min(Width, Height) / 2;
			_fontSize = Convert.ToNFloat(FontSizeRatio) * _thickness;
			_degreeLabelFontSize = _fontSize * Convert.ToNFloat(FontSizeDegreeLabelRatio);

			_radiusLargeDash = _radius + Convert.ToNFloat(ArcThicknessLargeDashRatio) * _thickness;
			_radiusDegreeLabel = _radius + Convert.ToNFloat(DegreeLabelRadiusRatio) * _thickness;
			_thicknessLargeDash = Convert.ToNFloat(ArcThicknessLargeDashRatio) * _thickness;

			// The label angle advances one dash angle per step of degrees. For example, a current
			// Celsius temperature of 100 moves it 100/5 = 20 dash angles past the start.
			_degreeLabelAngle = Convert.ToNFloat(Math.PI) + (_currentTemperature == 0 ? _startAngle : _startAngle + (_currentTemperature * _dashAngle / Convert.ToNFloat(_currentUnit == TemperatureUnit.Unit.Celsius ? 5 : 10)))
				- Convert.ToNFloat(UnitAngleOffset);
		}

		private void DrawDashes(CGContext ctx)
		{
			// The small-dash line width is truncated to a whole number of points.
			var ratio = (int)(ArcThicknessRatio * _thickness);
			var range = TemperatureUnit.ConfigData.UnitInfo[_currentUnit].Item3;

			for (var i = 0; i < _dashCount; i++)
			{
				// Position comes from the reversed index, so i = 0 sits at the far end of the
				// sweep.
				var invertI = _dashCount - i - 1;
				var angle = _startAngle + invertI * _dashAngle;

				// The final Fahrenheit dash is pulled back by two thirds of a dash angle.
				if (_currentUnit == TemperatureUnit.Unit.Fahrenheit && i == _dashCount - 1)
					angle -= _dashAngle / 3 * 2;

				angle %= Convert.ToNFloat(2 * Math.PI);

				var arcIsPastMaximum = angle > (270 / 360.0 * Math.PI);
				// Both branches compare against the degree value range − i·step. With a Celsius
				// range of 250 and a current temperature of 100, dash i = 30 gives 250 − 150 = 100
				// ≤ 100 and is drawn at alpha 0.2.
				var arcIsPastCurrentTemperature = _currentUnit == TemperatureUnit.Unit.Celsius ? (range - i * DashStep[_currentUnit]) <= _currentTemperature
					: (range + 32 - i * DashStep[_currentUnit]) <= _currentTemperature + 32;

				var color = (arcIsPastCurrentTemperature) ? _color.ColorWithAlpha(0.2f).CGColor : _color.CGColor;

				// Dashes whose wrapped angle exceeds 270/360·π radians get alpha 0.7.
				if (arcIsPastMaximum)
					color = new CGColor(color, 0.7f);

				// Example: a Celsius invertI of 8 gives 40, a large dash; a Fahrenheit invertI of
				// 18 gives 180 + 32 = 212.
				var dashDegree = invertI * DashStep[_currentUnit] + (_currentUnit == TemperatureUnit.Unit.Fahrenheit ? 32 : 0);
				if (Array.IndexOf(LargeDashes[_currentUnit], dashDegree) > -1)
				{
					ctx.SetStrokeColor(color);
					ctx.SetLineWidth(_thicknessLargeDash);
					// The large dash is stroked midway between the normal and the large radius,
					// using the large thickness.
					ctx.AddArc(CenterX, CenterY, (_radius + _radiusLargeDash) / 2, angle + _dashDrawAngle,
						angle + _dashAngle - _dashDrawAngle, false);
					ctx.StrokePath();

					var degree = new NSAttributedString(dashDegree.ToString(), UIFont.FromName(DegreeLabelFontName, _degreeLabelFontSize), UIColor.FromCGColor(color));
					var lineHeight = degree.Size.Height / 1.25F;
					var textBounds = degree.Size;

					ctx.SaveState();
					// The number is drawn around the centre, rotated a quarter turn back from the
					// dash angle.
					ctx.TranslateCTM(CenterX + textBounds.Width / 2, CenterY - textBounds.Height / 2);
					ctx.RotateCTM(angle - Convert.ToNFloat(Math.PI) / 2);
					degree.DrawString(new CGPoint(-textBounds.Width / 2, -lineHeight / 2));
					ctx.RestoreState();
				}
				else
				{
					ctx.SetStrokeColor(color);
					ctx.SetLineWidth(ratio);
					ctx.AddArc(CenterX, CenterY, _radius, angle + _dashDrawAngle,
						angle + _dashAngle - _dashDrawAngle, false);
					ctx.StrokePath();
				}
			}
		}

		/// <summary>
		/// Centres the unit name horizontally, just inside the top of the dial, in white at alpha
		/// 0.2.
		/// </summary>
		private void DrawUnitLabel(CGContext ctx)
		{
			var text = new NSAttributedString(UnitLabels[_currentUnit], UIFont.FromName(UnitFontName, _fontSize),
				UIColor.White.ColorWithAlpha(0.2f));
			var lineHeight = text.Size.Height / 1.25;
			var textBounds = text.Size;
			var x = new CGPoint(CenterX - textBounds.Width / 2, (CenterY - _radius - _thickness) + 2 * _fontSize - lineHeight / 2);

			text.DrawString(x);
		}

		private void DrawDegreeLabels(CGContext ctx)
		{
			// Draw colorized numbers in the middle of the dial
			var minDrawRange = TemperatureUnit.ConfigData.MinTemperature;
			// The range is shifted by 32 for Fahrenheit before being converted into the current
			// unit.
			var maxDrawRange = TemperatureUnit.ConfigData.UnitInfo[_currentUnit].Item3;

			if (_currentUnit == TemperatureUnit.Unit.Fahrenheit)
			{
				minDrawRange += 32;
				maxDrawRange += 32;
			}

			_currentUnit.Convert(ref minDrawRange, ref maxDrawRange);

			for (nfloat i = minDrawRange; i <= maxDrawRange; i++)
			{
				// Parity decides whether this value is drawn at one anchor or at three.
				var swap = Convert.ToSingle(i) % 2 == 0;
				var angle = (_degreeLabelAngle - _startAngle - i * _dashAngle / Convert.ToNFloat(_currentUnit == TemperatureUnit.Unit.Celsius
					? 5 : 10)) % Convert.ToNFloat(Math.PI * 2);

				var swapLabelAnchors = swap ? DegreeLabelAnchors : new List<LabelAnchor> { DegreeLabelAnchors[0] };

				foreach (var labelAnchor in swapLabelAnchors)
				{
					ctx.SaveState();
					ctx.TranslateCTM(CenterX, CenterY);
					ctx.RotateCTM(angle + Convert.ToNFloat(Math.PI) / 2);

					// When the rotated angle lies between a quarter and three quarters of a turn,
					// the text is turned a further half turn.
					if (Math.Abs(angle + Convert.ToNFloat(Math.PI) / 2) > (Math.PI / 2) && Math.Abs(angle + Convert.ToNFloat(Math.PI) / 2) < 3 * (Math.PI / 2))
						ctx.RotateCTM(Convert.ToNFloat(Math.PI));

					var text = new NSAttributedString(Convert.ToInt32(i).ToString(), UIFont.FromName(DegreeLabelFontName, _degreeLabelFontSize), _color);

					var textBounds = text.Size;
					var lineHeight = text.Size.Height / 1.5;
					// CenterBottom centres the text over the label radius, RightMiddle starts it
					// at the centre line, and RightBottom ends it there, each at a different
					// fraction of the line height.
					var x = labelAnchor == LabelAnchor.CenterBottom
						? CenterX - textBounds.Width / 2 : (labelAnchor == LabelAnchor.RightMiddle)
						? CenterX : CenterX - textBounds.Width;

					var y = labelAnchor == LabelAnchor.CenterBottom
						? CenterY - _radiusDegreeLabel - lineHeight : (labelAnchor == LabelAnchor.RightMiddle)
						? CenterY - _radiusDegreeLabel - lineHeight / 2 : CenterY - _radiusDegreeLabel - lineHeight / 4;

					text.DrawString(new CGPoint(x, y));
					ctx.RestoreState();
				}
			}
		}
	}
}
