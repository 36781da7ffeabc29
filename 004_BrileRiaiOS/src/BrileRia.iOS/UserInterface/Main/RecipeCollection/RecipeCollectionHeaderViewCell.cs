/*
 * Collection view cell for the header entry, which the view controller registers under the header
 * cell ID. Its nib binds a private background image view and a title label through the Register
 * name.
 */
using CoreGraphics;
using Foundation;
using BrileRia.iOS.UserInterface.Base;
using BrileRia.iOS.UserInterface.Components.UIHelperClasses;
using UIKit;

namespace BrileRia.iOS.UserInterface.Main.RecipeCollection
{
    [Register("RecipeCollectionHeaderViewCell")]
    public partial class RecipeCollectionHeaderViewCell : UICollectionViewCell
    {

		static RecipeCollectionHeaderViewCell()
		{
		}

        #region Interface Builder
        [Outlet]
        private UIKit.UIImageView ImageViewBackground { get; set; }
        [Outlet]
        private UIKit.UILabel LabelTitle { get; set; }

        private void ReleaseDesignerOutlets()
        {
		}
		#endregion
    }
}
