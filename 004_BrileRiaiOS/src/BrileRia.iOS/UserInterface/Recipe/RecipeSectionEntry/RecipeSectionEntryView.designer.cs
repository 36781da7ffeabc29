using System.CodeDom.Compiler;
using Foundation;
using BrileRia.iOS.Support;
using BrileRia.iOS.UserInterface.Components;
using UIKit;

namespace BrileRia.iOS.UserInterface.Recipe.RecipeSectionEntry
{
	/// <summary>
	/// Components/RecipeSectionEntryView.xib
	/// </summary>
	[Register ("RecipeSectionEntryView")]
	public class RecipeSectionEntryView : CustomView
	{
		private static UINib _nib;

		public enum BulletStyle
		{
			Normal, // default right aligned bullets, a width which has been set before
			Narrow, // right aligned bullets shrank till they nearly disappear
			HiddenNarrow, // bullets are hidden
			Gone // bullets are hidden and text starts at left margin
		}

		public void SetupSectionEntry(NSAttributedString text, string bulletText,
			BulletStyle style = BulletStyle.Normal)
		{
			TextLabel.AttributedText = text;
			
			// set the correct style for the bullets
			switch (style)
			{
				case BulletStyle.Normal:
					ShowBullet();
					BulletWidthConstraint.Constant = 10f;
					break;
				case BulletStyle.Narrow:
					ShowBullet();
					BulletWidthConstraint.Constant = 2f;
					break;
				case BulletStyle.HiddenNarrow:
					BulletLabel.Hidden = true;
					BulletWidthConstraint.Constant = 0f;
					BulletLabel.Text = "";
					break;
				case BulletStyle.Gone:
					BulletLabel.Hidden = true;
					BulletWidthConstraint.Constant = 0f;
					BulletTextConstraint.Constant = 0f;
					BulletLabel.Text = "";
					break;
			}

			void ShowBullet()
			{
				BulletLabel.Hidden = false;
				BulletLabel.Text = bulletText;
			}
		}

		[Outlet]
		UILabel BulletLabel { get; set; }

		[Outlet]
		NSLayoutConstraint BulletTextConstraint { get; set; }

		[Outlet]
		NSLayoutConstraint BulletWidthConstraint { get; set; }

		[Outlet]
		UILabel TextLabel { get; set; }

		[Outlet]
		NSLayoutConstraint TextLeadingConstraint { get; set; }

		private void ReleaseDesignerOutlets()
		{
			if (BulletLabel != null) {
				BulletLabel.Dispose ();
				BulletLabel = null;
			}

			if (BulletTextConstraint != null) {
				BulletTextConstraint.Dispose ();
				BulletTextConstraint = null;
			}

			if (BulletWidthConstraint != null) {
				BulletWidthConstraint.Dispose ();
				BulletWidthConstraint = null;
			}

			if (TextLabel != null) {
				TextLabel.Dispose ();
				TextLabel = null;
			}

			if (TextLeadingConstraint != null) {
				TextLeadingConstraint.Dispose ();
				TextLeadingConstraint = null;
			}
		}
	}
}
