// Stand-in for the dialog the iOS app shows (004's DialogViewController behind IDialog): it keeps the
// title, message and buttons of the dialog shown; pressing a button closes it and runs the button's action.
using System;
using BrileRia.Views.Dialogs;

namespace BrileRia.Platform.Views
{
    public class Dialog : IDialog
    {
        private readonly object _lock = new object();
        private Action _buttonAction;
        private Action _secondaryButtonAction;

        /// <summary>
        /// Raised when a dialog is shown.
        /// </summary>
        public event EventHandler Shown;

        public bool IsOpen { get; private set; }
        public string Title { get; private set; }
        public string Message { get; private set; }
        public string ButtonTitle { get; private set; }
        public string SecondaryButtonTitle { get; private set; }

        public void Show(string title, string message, string buttonTitle, string secondaryButtonTitle,
            Action buttonAction, Action secondaryButtonAction, bool showSecondaryButton, bool enableBackButton)
        {
            lock (_lock)
            {
                (Title, Message, ButtonTitle) = (title, message, buttonTitle);
                SecondaryButtonTitle = showSecondaryButton ? secondaryButtonTitle : null;
                (_buttonAction, _secondaryButtonAction) = (buttonAction, showSecondaryButton ? secondaryButtonAction : null);
                IsOpen = true;
            }
            Shown?.Invoke(this, EventArgs.Empty);
        }

        public void SetMessage(string message)
        {
            Message = message;
        }

        public void Close(bool animated)
        {
            IsOpen = false;
        }

        /// <summary>
        /// The user presses the first button.
        /// </summary>
        public void PressButton() => Press(_buttonAction);

        /// <summary>
        /// The user presses the second button.
        /// </summary>
        public void PressSecondaryButton() => Press(_secondaryButtonAction);

        private void Press(Action action)
        {
            Close(true);
            action?.Invoke();
        }
    }
}
