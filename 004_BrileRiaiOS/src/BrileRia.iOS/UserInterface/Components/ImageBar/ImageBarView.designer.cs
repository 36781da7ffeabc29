using System;
using System.Collections.Generic;
using Foundation;
using System.CodeDom.Compiler;
using UIKit;
using BrileRia.Views.Components;

namespace BrileRia.iOS.UserInterface.Components.ImageBar
{
    [Register ("ImageBarView")]
    public class ImageBarView : CustomView, IImageBar
    {
		private static UINib Nib;

		private static readonly Dictionary<ImageBarKind, string> ActiveImages;

		private static readonly Dictionary<ImageBarKind, string> InactiveImages;		

	    private ImageBarKind _kind;

	    public Action<int> SelectedAction { get; set; }
		
	    private bool _visible;
	    private bool _orientationVertical;
		private bool _alignmentLeft;

		public void TextBottom(string text, bool bold = false)
	    {
		    OrientationVertical = false;
		    AlignmentLeft = false;
		    SetText(text, bold);
	    }

	    public bool Visible
	    {
		    set
		    {
			    _visible = value;
			    HeightConstraint.Constant = _visible ? 50 : 0;
			    StackView.Hidden = !_visible;
			    BottomLabel.Hidden = !_visible;
		    }
	    }

	    public void Select(int index)
	    {
		    for (var i = 0; i < StackView.ArrangedSubviews.Length; i++)
		    {
			    var view = StackView.ArrangedSubviews[i];
			    if (view is UIButton uiButton)
			    {
				    uiButton.Selected = i == index;
			    }
		    }
	    }

		public void Setup(ImageBarKind kind, int numberOfImages = 5, bool userInteractionEnabled = false)
		{
		    _kind = kind;
			
			// remove all child images
			ClearStackView();

			for (var i = 0; i < numberOfImages; i++)
			{
				var button = new UIButton(UIButtonType.Custom)
				{
					UserInteractionEnabled = userInteractionEnabled
				};
				button.SetImage(UIImage.FromBundle(InactiveImages[kind]), UIControlState.Normal);
				button.SetImage(UIImage.FromBundle(ActiveImages[kind]), UIControlState.Selected);
				button.TouchUpInside += (sender, args) => ImageTouched(sender as NSObject);

				StackView.AddArrangedSubview(button);
			}
		}

		private void ClearStackView()
		{
			var childViews = StackView.Subviews;
			foreach (var childView in childViews)
			{
				StackView.RemoveArrangedSubview(childView);
				childView.RemoveFromSuperview();
			}
		}

		public void SetText(string text, bool bold = false)
	    {
		    var attributedText = new UIStringAttributes
		    {
			    Font = bold ? FontPalette.PriceBell : FontPalette.LightBell,
			    ForegroundColor = ColorPalette.TertiaryGrey85,
			    KerningAdjustment = 0.25f
		    };

		    BottomLabel.AttributedText = new NSAttributedString(text, attributedText);

		    BottomLabel.Hidden = string.IsNullOrWhiteSpace(text);
	    }

	    public bool OrientationVertical
	    {
		    set
		    {
			    _orientationVertical = value;
			    StackView.Axis = value ? UILayoutConstraintAxis.Vertical : UILayoutConstraintAxis.Horizontal;
		    }
	    }

	    public bool AlignmentLeft
	    {
		    set
		    {
			    _alignmentLeft = value;

			    // deactivate everything first, so that no conflicting constraints are active together
			    LabelBottomConstraint.Active = false;
			    LabelContainerLeadingConstraint.Active = false;
			    LabelStackViewHSpaceConstraint.Active = false;
			    LabelStackViewVSpaceConstraint.Active = false;
			    LabelVerticalCenterConstraint.Active = false;
			    StackViewBottomConstraint.Active = false;
			    StackViewLeadingZeroConstraint.Active = false;
			    StackViewTrailingConstraint.Active = false;

			    if (_orientationVertical)
			    {
				    // label beside the stack view
				    LabelVerticalCenterConstraint.Active = true;
				    LabelStackViewHSpaceConstraint.Active = true;
				    StackViewBottomConstraint.Active = true;
				    LabelContainerLeadingConstraint.Active = _alignmentLeft;
				    StackViewLeadingZeroConstraint.Active = !_alignmentLeft;
				    StackViewTrailingConstraint.Active = _alignmentLeft;
			    }
			    else
			    {
				    // label below the stack view
				    LabelStackViewVSpaceConstraint.Active = true;
				    LabelBottomConstraint.Active = true;
				    LabelContainerLeadingConstraint.Active = true;
				    StackViewLeadingZeroConstraint.Active = true;
				    StackViewTrailingConstraint.Active = true;
			    }
		    }
	    }

		[Outlet]
		UILabel BottomLabel { get; set; }

		[Outlet]
		NSLayoutConstraint LabelBottomConstraint { get; set; }

		[Outlet]
		NSLayoutConstraint LabelContainerLeadingConstraint { get; set; }

		[Outlet]
		NSLayoutConstraint LabelStackViewHSpaceConstraint { get; set; }

		[Outlet]
		NSLayoutConstraint LabelStackViewVSpaceConstraint { get; set; }

		[Outlet]
		NSLayoutConstraint LabelVerticalCenterConstraint { get; set; }

		[Outlet]
		UIStackView StackView { get; set; }

		[Outlet]
		NSLayoutConstraint StackViewBottomConstraint { get; set; }

		[Outlet]
		NSLayoutConstraint StackViewLeadingZeroConstraint { get; set; }

		[Outlet]
		NSLayoutConstraint StackViewTrailingConstraint { get; set; }

		private void ReleaseDesignerOutlets()
		{
			if (BottomLabel != null) {
				BottomLabel.Dispose ();
				BottomLabel = null;
			}

			if (LabelBottomConstraint != null) {
				LabelBottomConstraint.Dispose ();
				LabelBottomConstraint = null;
			}

			if (LabelContainerLeadingConstraint != null) {
				LabelContainerLeadingConstraint.Dispose ();
				LabelContainerLeadingConstraint = null;
			}

			if (LabelStackViewHSpaceConstraint != null) {
				LabelStackViewHSpaceConstraint.Dispose ();
				LabelStackViewHSpaceConstraint = null;
			}

			if (LabelStackViewVSpaceConstraint != null) {
				LabelStackViewVSpaceConstraint.Dispose ();
				LabelStackViewVSpaceConstraint = null;
			}

			if (LabelVerticalCenterConstraint != null) {
				LabelVerticalCenterConstraint.Dispose ();
				LabelVerticalCenterConstraint = null;
			}

			if (StackView != null) {
				StackView.Dispose ();
				StackView = null;
			}

			if (StackViewBottomConstraint != null) {
				StackViewBottomConstraint.Dispose ();
				StackViewBottomConstraint = null;
			}

			if (StackViewLeadingZeroConstraint != null) {
				StackViewLeadingZeroConstraint.Dispose ();
				StackViewLeadingZeroConstraint = null;
			}

			if (StackViewTrailingConstraint != null) {
				StackViewTrailingConstraint.Dispose ();
				StackViewTrailingConstraint = null;
			}
		}

		static ImageBarView()
		{
			ActiveImages = new Dictionary<ImageBarKind, string>
			{
				{ImageBarKind.Time, "Images/ic_timer_inverted_active.pdf"},
				{ImageBarKind.Heat, "Images/ic_heat_inverted_active.pdf"},
				{ImageBarKind.ProteinsFish, "Images/ic_proteins_fish_inverted_active.pdf"},
				{ImageBarKind.ProteinsBeef, "Images/ic_proteins_beef_inverted_active.pdf"},
				{ImageBarKind.ProteinsLamb, "Images/ic_proteins_lamb_inverted_active.pdf"},
				{ImageBarKind.ProteinsVegetarian, "Images/ic_proteins_vegetarian_inverted_active.pdf"},
				{ImageBarKind.ProteinsLowFat, "Images/ic_proteins_low_fat_inverted_active.pdf"},
				{ImageBarKind.PastaType, "Images/ic_pasta_type_short_inverted_active.pdf"},
				{ImageBarKind.PotatoType, "Images/ic_potato_type_inverted_active.pdf"},
				{ImageBarKind.RiceType, "Images/ic_rice_inverted_active.pdf"},
				{ImageBarKind.Temperature, "Images/ic_temperature_inverted_active.pdf"}
			};
			InactiveImages = new Dictionary<ImageBarKind, string>
			{
				{ImageBarKind.Time, "Images/ic_timer_inverted_inactive.pdf"},
				{ImageBarKind.Heat, "Images/ic_heat_inverted_inactive.pdf"},
				{ImageBarKind.ProteinsFish, "Images/ic_proteins_fish_inverted_inactive.pdf"},
				{ImageBarKind.ProteinsBeef, "Images/ic_proteins_beef_inverted_inactive.pdf"},
				{ImageBarKind.ProteinsLamb, "Images/ic_proteins_lamb_inverted_inactive.pdf"},
				{ImageBarKind.ProteinsVegetarian, "Images/ic_proteins_vegetarian_inverted_inactive.pdf"},
				{ImageBarKind.ProteinsLowFat, "Images/ic_proteins_low_fat_inverted_inactive.pdf"},
				{ImageBarKind.PastaType, "Images/ic_pasta_type_short_inverted_inactive.pdf"},
				{ImageBarKind.PotatoType, "Images/ic_potato_type_inverted_inactive.pdf"},
				{ImageBarKind.RiceType, "Images/ic_rice_inverted_inactive.pdf"},
				{ImageBarKind.Temperature, "Images/ic_temperature_inverted_inactive.pdf"}
			};
		}

		private void ImageTouched(NSObject sender)
	    {
		    var index = Array.IndexOf(StackView.ArrangedSubviews, sender as UIView);
		    if (index < 0) return;

		    SelectedAction?.Invoke(index);
	    }
    }
}
