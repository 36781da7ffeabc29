using System;
using Xamarin.Forms;

namespace BrileRia.Views.Dialogs
{
    public static class DialogService
    {
        public static void Close(IDialog dialog)
        {
            // Use with caution. Permatodisplays should not be a reason for the plugin to close dialogs.
            dialog?.Close(false);
        }

        /// <summary>
        /// Shows a message with one or two buttons in the platform's dialog and returns it.
        /// </summary>
        public static IDialog ShowMessage(string title, string message, string buttonTitle, string secondaryButtonTitle,
            Action buttonAction, Action secondaryButtonAction, bool showSecondaryButton, bool enableBackButton)
        {
            var dialog = DependencyService.Get<IDialog>();
            dialog?.Show(title, message, buttonTitle, secondaryButtonTitle, buttonAction, secondaryButtonAction, showSecondaryButton, enableBackButton);
            return dialog;
        }
    }
}
