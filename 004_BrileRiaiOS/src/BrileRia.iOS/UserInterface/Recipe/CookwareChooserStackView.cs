/*
 * Stack view inside a scroll view. After every layout pass it scrolls the container so the button
 * at the stored selected position sits near the middle, snapping to the top or bottom when the
 * offset falls within 20 points of either end.
 */
using Foundation;
using System;
using UIKit;

namespace BrileRia.iOS.UserInterface.Recipe
{
	/// <summary>
	/// CookwareChooserStackView.xib
	/// </summary>
	[Register ("CookwareChooserStackView")]
	public class CookwareChooserStackView : UIStackView
	{
		private int _selectedPosition;
		private nfloat maxWidth;
		private bool _comfortExtraWidth;

		public UIScrollView ContainerScrollView { get; set; }

		public int SelectedPosition
		{
			set => _selectedPosition=value;
		}

		private void ReleaseDesignerOutlets()
		{
		}

		public CookwareChooserStackView(IntPtr handle) : base(handle)
		{
			
		}

		public override void LayoutSubviews()
		{
			base.LayoutSubviews();
			
			ScrollToPositionSelected(_selectedPosition, false);
		}

		public void ScrollToPositionSelected(int selectedPosition, bool animated = true)
		{
			// Guards against the default position 0 on an empty stack, and against a position left
			// over after the buttons are rebuilt with fewer entries.
			if (selectedPosition < 0 || selectedPosition >= ArrangedSubviews.Length) return;
			var selectedButton = ArrangedSubviews[selectedPosition];
			if(selectedButton == null) return;
			var buttonCenterPos = selectedButton.Frame.GetMidY();
			var scrollViewHeight = ContainerScrollView?.Frame.Height;
			var contentSizeHeight = ContainerScrollView?.ContentSize.Height;
			const float comfort = 20;

			// Take a button with midY 300 and height 40 in a 200-high scroll view: the offset is
			// 300 - 100 + 20 = 220. With 400 of content, 220 + 200 reaches 380, so the bottom
			// branch sets the offset to 200.
			var offset = buttonCenterPos - scrollViewHeight.GetValueOrDefault() / 2 +
				selectedButton.Frame.Height / 2;
			if (offset <= comfort)
			{
				ContainerScrollView?.SetContentOffset(new CoreGraphics.CGPoint(0, 0), animated);
			} else if ((offset + scrollViewHeight >= contentSizeHeight-comfort))
			{
				ContainerScrollView?.SetContentOffset(
					new CoreGraphics.CGPoint(0, contentSizeHeight.GetValueOrDefault() - scrollViewHeight.GetValueOrDefault()), animated);
			}
			else
			{
				ContainerScrollView?.SetContentOffset(new CoreGraphics.CGPoint(0, offset), animated);
			}
		}
	}
}
