/*
 * Collection view cell whose nib binds a single private text label outlet, exposed to the
 * Objective-C runtime under the name RecipeCollectionTextViewCell.
 */
using CoreGraphics;
using Foundation;
using BrileRia.iOS.UserInterface.Base;
using BrileRia.iOS.UserInterface.Components.UIHelperClasses;
using UIKit;

namespace BrileRia.iOS.UserInterface.Main.RecipeCollection
{
    [Register("RecipeCollectionTextViewCell")]
    public partial class RecipeCollectionTextViewCell : UICollectionViewCell
    {

		static RecipeCollectionTextViewCell()
		{
		}

        #region Interface Builder
		[Outlet]
		private UILabel TextLabel { get; set; }
		private void ReleaseDesignerOutlets()
        {
		}
		#endregion
    }
}
