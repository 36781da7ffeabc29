/*
 * Settings screen controller, registered for storyboard use, with one table view outlet connected
 * from Interface Builder.
 */
using Foundation;
using UIKit;

namespace BrileRia.iOS.UserInterface.Settings
{
    [Register("SettingsViewController")]
    public class SettingsViewController : UIViewController
    {
        [Outlet]
        private UITableView SettingsTableView { get; set; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReleaseDesignerOutlets()
        {
        }
    }
}
