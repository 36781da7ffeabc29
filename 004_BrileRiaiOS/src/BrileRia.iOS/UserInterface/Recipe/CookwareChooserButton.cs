/*
 * Shows one cookware item whose image is looked up by matching its Tag against a synced cookware
 * id. A selected flag makes layout animate the button toward 1.25 scale with a shadow.
 */
using CoreAnimation;
using Foundation;
using BrileRia.Services;
using SDWebImage;
using UIKit;
using static BrileRia.Services.GlobalSettings;

namespace BrileRia.iOS.UserInterface.Recipe
{
	/// <summary>
	/// The button to click for a cookware item in the cookware chooser on the recipe screens.
	/// </summary>
	public class CookwareChooserButton : UIButton
	{
		private bool _selectedButton;

		/// <summary>
		/// Write-only; the flag is read only in LayoutSubviews, so a change shows after the next
		/// layout pass.
		/// </summary>
		public bool SelectedButton
		{
			set => _selectedButton = value;
		}

		public override void LayoutSubviews()
		{
			base.LayoutSubviews();
			
			Layer.ShadowOpacity = 0.0f;

			if (_selectedButton)
			Animate(0.2, 0, UIViewAnimationOptions.CurveEaseInOut,
				() =>
				{
					this.Layer.Transform = CATransform3D.MakeScale(1.25f, 1.25f, 0.0f);
					this.Layer.ShadowOpacity = 0.5f;
				}, () => this.Layer.Transform = CATransform3D.MakeScale(1.25f, 1.25f, 0.0f));

			Layer.Transform = CATransform3D.MakeScale(1.0f, 1.0f, 0.0f);

			Layer.ShadowOffset = new CoreGraphics.CGSize(0, 10);
			Layer.ShadowColor = UIColor.Black.CGColor;
			Layer.ShadowRadius = 5.0f;
		}

		public void SetImage()
		{
			// Tag must hold the id of an entry in SyncedCookwares.
			SetImage(UIImage.FromBundle(URIImageService.GetCookwarePath(SyncedCookwares.Find(c => c.Id == (int)Tag))),
				UIControlState.Normal);
		}

		public CookwareChooserButton()
		{
		}
	}
}
