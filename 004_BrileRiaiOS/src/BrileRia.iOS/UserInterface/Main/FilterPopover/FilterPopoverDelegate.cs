/*
 * Popover presentation delegate for the filter popover; UIKit calls its DidDismissPopover override
 * once the popover has been dismissed.
 */
using UIKit;

namespace BrileRia.iOS.UserInterface.Main.FilterPopover
{
    public class FilterPopoverDelegate : UIPopoverPresentationControllerDelegate
    {
	    public FilterPopoverDelegate(FilterPopoverViewController vc):base()
        {
        }
 
        public override void DidDismissPopover(UIPopoverPresentationController popoverPresentationController)
        {
        }
    }
}
