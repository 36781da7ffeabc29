/*
 * Shows a localized feedback form and sends the entered name, email and message through
 * MessageCenter when the send button is tapped. ViewDidLoad fills the labels, wires the button and
 * subscribes to keyboard show and hide notifications. The keyboard handlers move the form's bottom
 * constraint and scroll view so the fields stay above the keyboard. Dispose undoes the button and
 * keyboard subscriptions and unregisters from the default Messenger. HandleIsSending swaps the
 * send button for a spinner while a send is in progress.
 */
using System;
using Foundation;
using GalaSoft.MvvmLight.Messaging;
using BrileRia.Messages;
using UIKit;

namespace BrileRia.iOS.UserInterface.Feedback
{
    [Register("FeedbackViewController")]
    public class FeedbackViewController : UIViewController
    {
        /// <summary>
        /// Tokens returned by ObserveWillShow and ObserveWillHide, kept so Dispose can release them
        /// and stop keyboard callbacks reaching a disposed controller.
        /// </summary>
        private NSObject _keyboardWillShowObserver;
        private NSObject _keyboardWillHideObserver;

        #region Overrides

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            TitleLabel.Text = NSBundle.MainBundle.GetLocalizedString("Feedback:title");
            MessageLabel.Text = NSBundle.MainBundle.GetLocalizedString("Feedback:message_label");
            NameLabel.Text = NSBundle.MainBundle.GetLocalizedString("Feedback:name_label");
            // Both auxiliary labels use the same localized key, so they always show the same text.
            NameAuxLabel.Text = NSBundle.MainBundle.GetLocalizedString("Feedback:aux_label");
            EmailLabel.Text = NSBundle.MainBundle.GetLocalizedString("Feedback:email_label");
            EmailAuxLabel.Text = NSBundle.MainBundle.GetLocalizedString("Feedback:aux_label");

            SendButton.SetTitle(NSBundle.MainBundle.GetLocalizedString("Feedback:submit"), UIControlState.Normal);

            // Paired with the unsubscribe in Dispose.
            SendButton.TouchUpInside += OnSendButtonClicked;

            _keyboardWillShowObserver = UIKeyboard.Notifications.ObserveWillShow(HandleKeyboardWillShow);
            _keyboardWillHideObserver = UIKeyboard.Notifications.ObserveWillHide(HandleKeyboardWillHide);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            SendButton.TouchUpInside -= OnSendButtonClicked;

            // Removes every registration this instance holds on the default Messenger, whatever
            // message type it was registered for.
            Messenger.Default.Unregister(this);

            // Null-conditional because the observers are only set once ViewDidLoad has run.
            // Setting them to null afterwards makes a repeated Dispose skip them.
            _keyboardWillShowObserver?.Dispose();
            _keyboardWillShowObserver = null;
            _keyboardWillHideObserver?.Dispose();
            _keyboardWillHideObserver = null;

            base.Dispose(disposing);
        }

        #region Private Methods
        private void OnSendButtonClicked(object sender, EventArgs e)
        {
            // Sends the raw text of the three fields, which may be empty. No validation or
            // trimming happens here.
            MessageCenter.Instance.Send(new SendFeedbackMessage(NameTextField.Text, EmailTextField.Text, MessageTextView.Text));
        }

        /// <summary>
        /// While e is true, the spinner runs and the send button is hidden, so it cannot be tapped
        /// again. When e is false, the button comes back.
        /// </summary>
        private void HandleIsSending(object sender, bool e)
        {
            if (e)
            {
                ActivityIndicator.StartAnimating();
                SendButton.Hidden = true;
            }
            else
            {
                ActivityIndicator.StopAnimating();
                SendButton.Hidden = false;
            }
        }
        #endregion

        #region Outlets
        [Outlet]
        UIActivityIndicatorView ActivityIndicator { get; set; }

        [Outlet]
        NSLayoutConstraint ContainerBottomConstraint { get; set; }

        [Outlet]
        UILabel EmailAuxLabel { get; set; }

        [Outlet]
        UILabel EmailLabel { get; set; }

        [Outlet]
        UITextField EmailTextField { get; set; }

        [Outlet]
        UIScrollView FormContainerScrollView { get; set; }

        [Outlet]
        UILabel MessageLabel { get; set; }

        [Outlet]
        UITextView MessageTextView { get; set; }

        [Outlet]
        UILabel NameAuxLabel { get; set; }

        [Outlet]
        UILabel NameLabel { get; set; }

        [Outlet]
        UITextField NameTextField { get; set; }

        [Outlet]
        UIButton SendButton { get; set; }

        [Outlet]
        UILabel TitleLabel { get; set; }
        #endregion

        /// <summary>
        /// Disposes each designer outlet and clears its reference. The null checks let it run when
        /// outlets were never connected or were already released.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if(ActivityIndicator != null)
            {
                ActivityIndicator.Dispose();
                ActivityIndicator = null;
            }

            if (ContainerBottomConstraint != null) 
            {
                ContainerBottomConstraint.Dispose();
                ContainerBottomConstraint = null;
            }

            if (EmailAuxLabel != null) 
            {
                EmailAuxLabel.Dispose ();
                EmailAuxLabel = null;
            }

            if (EmailLabel != null) 
            {
                EmailLabel.Dispose ();
                EmailLabel = null;
            }

            if (EmailTextField != null) 
            {
                EmailTextField.Dispose ();
                EmailTextField = null;
            }

            if (FormContainerScrollView != null) 
            {
                FormContainerScrollView.Dispose ();
                FormContainerScrollView = null;
            }

            if (MessageLabel != null) 
            {
                MessageLabel.Dispose ();
                MessageLabel = null;
            }

            if (MessageTextView != null) 
            {
                MessageTextView.Dispose ();
                MessageTextView = null;
            }

            if (NameAuxLabel != null) 
            {
                NameAuxLabel.Dispose ();
                NameAuxLabel = null;
            }

            if (NameLabel != null) 
            {
                NameLabel.Dispose ();
                NameLabel = null;
            }

            if (NameTextField != null) 
            {
                NameTextField.Dispose ();
                NameTextField = null;
            }

            if (SendButton != null) 
            {
                SendButton.Dispose ();
                SendButton = null;
            }

            if (TitleLabel != null) 
            {
                TitleLabel.Dispose ();
                TitleLabel = null;
            }
        }

        private void ResetFormContainerInset()
        {
            // Clears every inset, including the 25-point bottom inset set when the keyboard shows.
            FormContainerScrollView.ContentInset = new UIEdgeInsets(0, 0, 0, 0);
        }

        private void HandleKeyboardWillShow(object sender, UIKeyboardEventArgs args)
        {
            // The container's bottom constraint takes the keyboard's final height, so a 300-point
            // keyboard lifts the form 300 points.
            ContainerBottomConstraint.Constant = args.FrameEnd.Height;

            // Animating LayoutIfNeeded applies the new constant over 0.1 seconds. View is
            // null-checked before the layout call.
            UIView.Animate(0.1, () =>
            {
                View?.LayoutIfNeeded();
            });

            // Scrolls to the bottom of the content plus 8 points. For example, with content 900
            // high in a 600-high frame, the offset is 900 - 600 + 8 = 308.
            FormContainerScrollView.SetContentOffset(new CoreGraphics.CGPoint(0, FormContainerScrollView.ContentSize.Height - FormContainerScrollView.Frame.Height + 8), true);
            // The 25-point bottom inset leaves room below the last field. The hide handler does
            // not reset it.
            FormContainerScrollView.ContentInset = new UIEdgeInsets(0, 0, 25, 0);
        }

        private void HandleKeyboardWillHide(object sender, UIKeyboardEventArgs args)
        {
            // Restores a fixed 24-point bottom gap rather than any earlier constant value.
            ContainerBottomConstraint.Constant = 24;

            UIView.Animate(0.1, () =>
            {
                View?.LayoutIfNeeded();
            });
        }
    }
}
