/*
 * Holds the dial geometry shared by the thermometer layers. Each draw reads the frame, places the
 * center half a height down plus a further 6% of the height, and sizes the inner arc from the
 * frame's smaller side. Subclasses call base.DrawInContext first and then read the protected
 * fields.
 */
using System;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using UIKit;
using CoreText;

namespace BrileRia.iOS.UserInterface.CookAssistant.Thermometer
{
	public class ThermometerLayer : CALayer
	{
		private const double CenterYShift = 0.06;
		public const int MainMargin = 0;
		public const double ArcRadiusFactor = 0.62;
		public const double InnerArcThicknessRatio = 0.05;
		public const double DeadAngle = 0.7853981633974483;             // Convert.ToDouble(45 / 180.0 * Math.PI)
		public const double ArcMargin = 2;
		public const double StartAngle = 2.356194490192345;             // Convert.ToDouble((180 - 45) / 180.0 * Math.PI)
		public const double EndAngle = 0.7853981633974483;
		public const double PaddingToTemperatureArcRatio = 0.3;
		protected nfloat CenterX, CenterY;
		protected nfloat Width;
		protected nfloat Height;
		protected nfloat InnerArcRadius;
		protected nfloat InnerArcThickness;

		public ThermometerLayer(IntPtr handle) : base(handle) { }

		public ThermometerLayer(CALayer l) : base(l) { }

		public ThermometerLayer()
		{
			Initialize();
		}

		public override void DrawInContext(CGContext ctx)
		{
			Width = Frame.Size.Width;
			Height = Frame.Size.Height;
			CenterX = Frame.Size.Width / 2;
			// For a 300×400 frame, the center is at (150, 200 + 24 = 224).
			CenterY = Frame.Size.Height / 2 + Convert.ToNFloat(CenterYShift * Height);

			CalculateCommonValues();
		}

		protected void Initialize()
		{
			
		}

		protected void CalculateCommonValues()
		{
			// Both use half the smaller side. For 300×400 that is 150, giving a radius of 0.62 ×
			// 150 = 93 and a thickness of 0.05 × 150 = 7.5.
			InnerArcRadius = Convert.ToNFloat(ArcRadiusFactor) * NMath.Min(Width, Height) / 2;
			InnerArcThickness = Convert.ToNFloat(InnerArcThicknessRatio) * NMath.Min(Width, Height) / 2;
		}

		protected void DrawWhiteRect(CGContext ctx)
		{
			ctx.FillRect(new CGRect(0, 0, Width, Height));
		}
	}
}
