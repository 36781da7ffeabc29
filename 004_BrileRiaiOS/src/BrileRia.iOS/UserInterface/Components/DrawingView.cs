/*
 * Marks the view for redraw on every layout, so size changes repaint it.
 */
using System;
using UIKit;

namespace BrileRia.iOS.UserInterface.Components
{
	public class DrawingView : UIView
	{
		public DrawingView(IntPtr handle) : base(handle) { }

		public override void LayoutSubviews()
		{
			base.LayoutSubviews();

			SetNeedsDisplay();
		}
	}
}
