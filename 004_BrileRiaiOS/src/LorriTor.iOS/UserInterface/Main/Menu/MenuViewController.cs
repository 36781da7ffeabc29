/*
 * Menu screen that sets a dark gray background and registers the menu cell nib with its table when
 * the view loads, keeping a settable MenuHandler alongside.
 */
using Foundation;
using BrileRia.Model;
using BrileRia.Services.Resources;
using BrileRia.ViewModel;
using UIKit;

namespace BrileRia.iOS.UserInterface.Main.Menu
{
    [Register("MenuViewController")]
    public class MenuViewController : UIViewController
    {
        public MenuHandler MenuHandler { get; set; }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            View.BackgroundColor = UIColor.DarkGray;
            // Registration has to happen before the table dequeues cells with
            // MenuTableViewCell.Key, which is why it runs in ViewDidLoad once the outlet is
            // connected.
            MenuTableView.RegisterNibForCellReuse(MenuTableViewCell.Nib, MenuTableViewCell.Key);
        }

        void BindMenuTableViewCell(UITableViewCell cell, MainMenuEntry entry, Foundation.NSIndexPath indexPath)
        {
        }

        #region Outlets

        [Outlet]
        UIImageView LorriTorLogoImageView { get; set; }


        [Outlet]
        UITableView MenuTableView { get; set; }

        #endregion

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            // Both outlets are checked, disposed and nulled separately, so one that is missing
            // does not stop the other from being released.
            if (LorriTorLogoImageView != null)
            {
                LorriTorLogoImageView.Dispose();
                LorriTorLogoImageView = null;
            }
            if (MenuTableView != null)
            {
                MenuTableView.Dispose();
                MenuTableView = null;
            }
        }

    }
}
