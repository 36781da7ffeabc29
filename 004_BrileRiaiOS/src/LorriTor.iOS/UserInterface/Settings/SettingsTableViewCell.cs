/*
 * Table cell for the settings list, exposing a title, a setting label, an icon, and a center
 * button with its own label as designer outlets.
 */
using System.CodeDom.Compiler;
using Foundation;
using GalaSoft.MvvmLight.Helpers;
using BrileRia.ViewModel;
using UIKit;

namespace BrileRia.iOS.UserInterface.Settings
{
    [Register("SettingsTableViewCell")]
    public class SettingsTableViewCell : UITableViewCell
    {
        /// <summary>
        /// Empty static constructor; unlike MenuTableViewCell, this type defines no reuse key or
        /// nib of its own.
        /// </summary>
        static SettingsTableViewCell()
        {
        }

        #region Outlets

        [Outlet]
        UIButton CenterButton { get; set; }


        [Outlet]
        UILabel CenterButtonLabel { get; set; }


        [Outlet]
        UIImageView IconImageView { get; set; }


        [Outlet]
        UILabel SettingLabel { get; set; }


        [Outlet]
        UILabel TitleLabel { get; set; }

        #endregion

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        void ReleaseDesignerOutlets ()
        {
            // Outlets are released one at a time, each disposed and then nulled, so calling this
            // again, or with some outlets unconnected, does nothing for those.
            if (CenterButton != null)
            {
                CenterButton.Dispose ();
                CenterButton = null;
            }

            if (CenterButtonLabel != null)
            {
                CenterButtonLabel.Dispose ();
                CenterButtonLabel = null;
            }

            if (IconImageView != null)
            {
                IconImageView.Dispose ();
                IconImageView = null;
            }

            if (SettingLabel != null)
            {
                SettingLabel.Dispose ();
                SettingLabel = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose ();
                TitleLabel = null;
            }
        }
    }
}
