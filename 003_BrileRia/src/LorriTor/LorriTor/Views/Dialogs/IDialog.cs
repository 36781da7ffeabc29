using System;

namespace BrileRia.Views.Dialogs
{
    /// <summary>
    /// A dialog the view shows: a title, a message and one or two buttons; the platform hands in its implementation.
    /// </summary>
    public interface IDialog
    {
        /// <summary>
        /// Shows the dialog; a button pressed closes it and runs the button's action.
        /// </summary>
        void Show(string title, string message, string buttonTitle, string secondaryButtonTitle,
            Action buttonAction, Action secondaryButtonAction, bool showSecondaryButton, bool enableBackButton);

        /// <summary>
        /// Replaces the message of the dialog shown.
        /// </summary>
        void SetMessage(string message);

        /// <summary>
        /// Closes the dialog without running a button's action.
        /// </summary>
        void Close(bool animated);
    }
}
