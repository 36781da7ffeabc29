/*
 * Collection view cell for the welcome entry, which the view controller registers under the
 * welcome cell ID. Its nib binds a background image view, a title label and width and height
 * layout constraints as private outlets.
 */
using CoreGraphics;
using Foundation;
using BrileRia.iOS.UserInterface.Base;
using BrileRia.iOS.UserInterface.Components.UIHelperClasses;
using UIKit;

namespace BrileRia.iOS.UserInterface.Main.RecipeCollection
{
    [Register("RecipeCollectionWelcomeViewCell")]
    public partial class RecipeCollectionWelcomeViewCell : UICollectionViewCell
    {

		static RecipeCollectionWelcomeViewCell()
		{
		}

        #region Interface Builder
        [Outlet]
        private UIKit.UIImageView BackgroundImageView { get; set; }


        [Outlet]
        private UIKit.NSLayoutConstraint HeightConstraint { get; set; }


        [Outlet]
        private UIKit.UILabel TitleLabel { get; set; }


        [Outlet]
        private UIKit.NSLayoutConstraint WidthConstraint { get; set; }

        private void ReleaseDesignerOutlets()
        {
		}
		#endregion
    }
}
