using System;
using BrileRia.Core.Cooktop;

namespace BrileRia.Views.Dialogs
{
    /// <summary>
    /// The dialog that shows a cooktop's zone; the platform hands in its implementation.
    /// </summary>
    public interface ICooktopDialog
    {
        /// <summary>
        /// A zone's state changed (the zone is the sender): the dialog shows it anew.
        /// </summary>
        void ViewUpdate(object sender, EventArgs e);

        /// <summary>
        /// Hides the dialog of the zone.
        /// </summary>
        void HideDialog(Zone zone);
    }
}
