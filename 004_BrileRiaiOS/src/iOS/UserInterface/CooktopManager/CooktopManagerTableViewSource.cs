/*
 * Table view source for the cooktop manager screen, holding a getter-only view model property and
 * overriding row selection.
 */
using Foundation;
using BrileRia.ViewModel.CooktopManagerVM;
using UIKit;

namespace BrileRia.iOS.UserInterface.CooktopManager
{
    public class CooktopManagerTableViewSource : UITableViewSource
    {
        private CooktopManagerViewModel _viewModel
        {
            get;
        }

        public CooktopManagerTableViewSource()
        {
            
        }

        public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
        }
    }
}
