/*
 * Collection view cell for the start entry, which the view controller registers only when
 * ApiLanguage.IsNotEnglish() returns true. Its nib binds a private background image view and a
 * title label.
 */
using CoreGraphics;
using Foundation;
using BrileRia.iOS.UserInterface.Base;
using BrileRia.iOS.UserInterface.Components.UIHelperClasses;
using UIKit;

namespace BrileRia.iOS.UserInterface.Main.RecipeCollection
{
    [Register("RecipeCollectionStartViewCell")]
    public partial class RecipeCollectionStartViewCell : UICollectionViewCell
    {

		static RecipeCollectionStartViewCell()
		{
		}

        #region Interface Builder
        [Outlet]
        private UIKit.UIImageView ImageBackground { get; set; }


        [Outlet]
        private UIKit.UILabel LabelTitle { get; set; }

        private void ReleaseDesignerOutlets()
        {
		}
		#endregion
    }
}
