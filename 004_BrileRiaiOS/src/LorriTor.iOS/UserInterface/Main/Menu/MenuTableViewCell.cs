/*
 * Table cell for a menu entry, with an icon and a title outlet loaded from a nib of the same name.
 */
using System.CodeDom.Compiler;
using Foundation;
using GalaSoft.MvvmLight.Helpers;
using BrileRia.Model;
using BrileRia.ViewModel;
using UIKit;

namespace BrileRia.iOS.UserInterface.Main.Menu
{
    [Register("MenuTableViewCell")]
    public class MenuTableViewCell : UITableViewCell
    {
        /// <summary>
        /// Reuse identifier; MenuViewController registers Nib under this key, so the key and the
        /// nib must describe the same cell.
        /// </summary>
        public static readonly NSString Key = new NSString("MenuTableViewCell");
        public static readonly UINib Nib;

        /// <summary>
        /// Runs once for the type before first use, loading the nib from the main bundle so every
        /// registration shares one UINib.
        /// </summary>
        static MenuTableViewCell()
        {
            Nib = UINib.FromName("MenuTableViewCell", NSBundle.MainBundle);
        }

        #region Outlets

        [Outlet]
        UIImageView IconImageView { get; set; }


        [Outlet]
        UILabel TitleLabel { get; set; }

        #endregion

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        void ReleaseDesignerOutlets ()
        {
            // Each outlet is disposed and then set to null, so a repeated call skips it.
            if (IconImageView != null)
            {
                IconImageView.Dispose ();
                IconImageView = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose ();
                TitleLabel = null;
            }
        }
    }
}
