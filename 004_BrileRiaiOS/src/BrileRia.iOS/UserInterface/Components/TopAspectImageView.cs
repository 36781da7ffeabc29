/*
 * Shows an image scaled to the view's full width, with its height set by the image's aspect ratio
 * and pinned to the top edge. LoadImage fetches the image through SDWebImage and, once done, asks
 * for a new layout. LayoutSubviews then sizes the inner image view.
 */
using System;
using UIKit;
using Foundation;
using SDWebImage;

namespace BrileRia.iOS.UserInterface.Components
{
	[Foundation.Register("TopAspectImageView")]
	public class TopAspectImageView : UIView
	{
		private UIImageView _imageView;
		public UIImageView ImageView => _imageView;

		public TopAspectImageView(IntPtr handle) : base(handle) { /* Intentionall Empty */ }

		public void LoadImage(Uri imageUrl, Action loaded, UIImage placeholder)
		{
			// Taken before SetImage so the completion can tell whether an image was already on
			// screen.
			var existingImage = ImageView.Image;
			var url = imageUrl == null ? null : new NSUrl(imageUrl.AbsoluteUri);
			ImageView.SetImage(url, placeholder, SDWebImageOptions.HighPriority, (image, error, cacheType, loadedImageUrl) =>
			{
				// If the completion reports no URL while an image was already shown, layout and
				// the loaded callback are both skipped.
				if (loadedImageUrl == null && existingImage != null)
					return;

				SetNeedsLayout();
				loaded?.Invoke();
			});
		}

		public override void LayoutSubviews()
		{
			base.LayoutSubviews();

			var imageWidth = ImageView.IntrinsicContentSize.Width;
			var imageHeight = ImageView.IntrinsicContentSize.Height;

			// Width follows the bounds and height keeps the aspect ratio. For example, bounds
			// width 320 and an image of 640×480 give 320 / 640 × 480 = 240.
			var frame = new CoreGraphics.CGRect(Bounds.Location, new CoreGraphics.CGSize(Bounds.Width, Bounds.Width / imageWidth * imageHeight));

			ImageView.Frame = frame;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (ImageView != null)
				{
					ImageView.Dispose();
					_imageView = null;
				}
			}
			base.Dispose(disposing);
		}
	}
}
