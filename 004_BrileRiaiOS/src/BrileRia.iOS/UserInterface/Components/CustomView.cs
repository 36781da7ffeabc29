using System;
using UIKit;
using Foundation;

namespace BrileRia.iOS.UserInterface.Components
{
	/// <summary>
	/// Base class for custom view. inheritant classes only have to load their Nib, aka the Xib with the name equeal to the Classname
	/// </summary>
	public class CustomView : UIView
	{
		public CustomView(IntPtr handle) : base(handle) { /* Intentionall Empty */ }

		/// <summary>
		/// Set the top, bottom, left and right anchors of this view to that of the given parent, forcing it to be the same size as the parent frame
		/// </summary>
		/// <param name="parent">Parent.</param>
		protected void AddFullSizeToParent(UIView parent)
		{
			parent.AddConstraints(NSLayoutConstraint.FromVisualFormat("V:|[v]|", NSLayoutFormatOptions.AlignAllCenterX, "v", this));
			parent.AddConstraints(NSLayoutConstraint.FromVisualFormat("H:|[v]|", NSLayoutFormatOptions.AlignAllCenterY, "v", this));
		}
	}
}
