/*
 * Shows the current cook instruction and its thermometer state. The shared CookAssistantVM fills
 * the static titles at load time. Its instruction view model then pushes every later change
 * through the write-only setters of this presenter: button titles and visibility, instruction text
 * and indent, image, background color, animation and cook state. Button taps, appearance events
 * and Bluetooth visibility changes flow back the other way. The registrations made in ViewDidLoad
 * are undone in Dispose. A web view plays a stored video for the instruction screen that is
 * current when the view loads.
 */
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using GalaSoft.MvvmLight.Helpers;
using HobController.HobControl;
using BrileRia.Core.Cookbook;
using BrileRia.Core.CookAssistant;
using BrileRia.Core.CookAssistant.Instruction;
using BrileRia.Core.CookAssistant.Instructions;
using BrileRia.Model.Recipe;
using BrileRia.Utils;
using BrileRia.ViewModel.CookAssistant;
using UIKit;
using WebKit;

namespace BrileRia.iOS.UserInterface.CookAssistant
{
    [Register("CookAssistantViewController")]
    public class CookAssistantViewController : UIViewController, IPresenter, IChildViewController
    {
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Taps are only forwarded. The view model decides what each button does and answers by
            // pushing new state through the setters below.
            LowerButton.TouchUpInside += LowerButtonclicked;
            UpperButton.TouchUpInside += UpperButtonclicked;

            // The fixed image height starts off so the image view keeps its own size until the
            // Image setter decides otherwise.
            InstructionImageHeightConstraint.Active = false;

            var viewModel = ViewModelLocator.SharedInstance.CookAssistantVM;
            CookwareTitleLabel.Text = viewModel.CookwareTitle;
            RecipeTitleLabel.Text = viewModel.RecipeTitle;

            // Registering as presenter lets the instruction view model drive the setters of this
            // class. Dispose clears it, so the model stops writing to a released controller.
            viewModel.InstructionViewModel.Presenter = this;

            // The handler only passes the flag on to the thermometer view. It is removed again in
            // Dispose.
            ModelLocator.Instance.ThermometerHandler.BluetoothVisibilityChanged += ThermometerHandlerBluetoothVisibilityChanged;

            // The video is built once from the instruction screen that is current at load time,
            // and later instruction changes do not replace it.
            AddWKWebView();
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);

            // The view model gets each appearance, and ViewWillDisappear below sends the matching
            // disappearance.
            ViewModelLocator.SharedInstance.CookAssistantVM.ViewWillAppear();
        }

        public override void ViewWillDisappear(bool animated)
        {
            base.ViewWillDisappear(animated);

            ViewModelLocator.SharedInstance.CookAssistantVM.ViewWillDisappear();
        }

        /// <summary>
        /// Undoes both registrations from ViewDidLoad before the base class releases the native
        /// object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            ViewModelLocator.SharedInstance.CookAssistantVM.InstructionViewModel.Presenter = null;
            ModelLocator.Instance.ThermometerHandler.BluetoothVisibilityChanged -= ThermometerHandlerBluetoothVisibilityChanged;
            base.Dispose(disposing);
        }


        private void UpperButtonclicked(object sender, EventArgs e) =>
            ViewModelLocator.SharedInstance.CookAssistantVM.UpperButtonClicked();

        private void LowerButtonclicked(object sender, EventArgs e) =>
            ViewModelLocator.SharedInstance.CookAssistantVM.LowerButtonClicked();

        public string UpperButtonTitle
        {
            set => UpperButton.SetTitle(value, UIControlState.Normal);
        }
        public string LowerButtonTitle
        {
            set => LowerButton.SetTitle(value, UIControlState.Normal);
        }

        /// <summary>
        /// Hidden is the inverse of visible, so Hidden == value means the button's state differs
        /// from the request. Only then is it flipped. For example, Hidden true with value true sets
        /// Hidden to false, while Hidden false with value true changes nothing.
        /// </summary>
        public bool UpperButtonVisible
        {
            set
            {
                if (UpperButton.Hidden == value)
                {
                    UpperButton.Hidden = !value;
                }
            }
        }
        /// <summary>
        /// This uses the same only-on-change test as UpperButtonVisible, and it calls
        /// PositionLowerButton only when the visibility really changed.
        /// </summary>
        public bool LowerButtonVisible
        {
            set
            {
                if (LowerButton.Hidden == value)
                {
                    LowerButton.Hidden = !value;
                    PositionLowerButton();
                }
            }
        }

        public string InstructionText
        {
            set => InstructionLabel.Text = value;
        }
        /// <summary>
        /// Hiding the text hides both separators and the container and turns on the zero-height
        /// constraint, so the block takes no vertical space. Showing it reverses all four.
        /// </summary>
        public bool InstructionTextVisible
        {
            set
            {
                InstructionSeparatorTop.Hidden = !value;
                InstructionSeparatorBottom.Hidden = !value;
                InstructionTextContainer.Hidden = !value;
                InstructionHeightConstraintZero.Active = !value;
            }
        }
        /// <summary>
        /// The indent depends only on whether any icon name is non-empty. Null, an empty list, or
        /// only empty strings such as ["", ""] give 20 points. A list such as ["", "hob"] gives 70,
        /// which leaves room for the icons.
        /// </summary>
        public List<string> InstructionTextIcons
        {
            set
            {
                if ((value == null) || (value.Count == 0) ||
                    ((value.Count > 0) && (value.TrueForAll(p => p == ""))))
                {
                    InstructionLeadingConstraint.Constant = 20;
                }
                else
                {
                    InstructionLeadingConstraint.Constant = 70;
                }
            }
        }

        public InstructionImage Image
        {
            set
            {
                if (value.HasImage) // Actually Image == null, stretches the others
                {
                    InstructionImage.Hidden = false;
                    InstructionImage.Image = value.Image;
                    InstructionImageHeightConstraint.Active = false;
                }
                else
                {
                    InstructionImage.Hidden = true;
                    // https://stackoverflow.com/questions/4634869/change-which-constraint-is-active-pointing-at-the-same-object
                    InstructionImageHeightConstraint.Active = true;
                    // A ViewHeight of 0 means no height was given. The space reserved is then the
                    // lower button's top constant plus its current height, for example 16 + 44 =
                    // 60 points. Any other value is used as is.
                    if (value.ViewHeight == 0)
                    {
                        InstructionImageHeightConstraint.Constant = LowerButtonTopContraint.Constant + LowerButton.Frame.Height;
                    }
                    else
                    {
                        InstructionImageHeightConstraint.Constant = value.ViewHeight;
                    }
                }
            }
        }

        public PortableColor Color
        {
            set
            {
                // Comparing with the current color first means setting the same color again starts
                // no animation. A real change fades in over 0.5 seconds.
                if (Background.BackgroundColor != value.ToUIColor())
                {
                    UIView.Animate(0.5, () =>
                    {
                        Background.BackgroundColor = value.ToUIColor();
                    });
                }
            }
        }
        public string AnimationPath
        {
            set
            {
                // The path value is not read. Any assignment only turns the thermometer view's
                // animation on.
                LoadCurrentAnimation();
            }
        }
        public bool AnimationVisible { set => CookThermometerView.Hidden = !value; }

        public object NavigationParameter
        {
            // The value is accepted and ignored.
            set
            {
            }
        }

        public bool Visible
        {
            set
            {
                // Only showing is animated: alpha is reset to 0 and then faded to 1 over 0.5
                // seconds. False leaves the view as it is.
                if (value)
                {
                    View.Alpha = 0;
                    UIView.Animate(0.5, () =>
                    {
                        View.Alpha = 1;
                    });
                }
            }
        }

        public CookInstruction.CookState CookState { set => CookThermometerView.CookState = value; }

        public bool StopButtonVisible { set => CookThermometerView.ShowStopButton = value; }

        private void PositionLowerButton()
        {
            // This does something only while the lower button is hidden.
            if (LowerButton.Hidden)
            {
                InstructionImage.BringSubviewToFront(this.View);
            }
        }
        private void ThermometerHandlerBluetoothVisibilityChanged(object sender, bool e)
        {
            CookThermometerView.BluetoothActive = e;
        }

        #region animation

        private void LoadCurrentAnimation()
        {
            CookThermometerView.ShowAnimation = true;
        }

        #endregion

        /// <summary>
        /// Loads the stored video for the current instruction screen as base64 text. It embeds that
        /// text as a data URL in an HTML page with a looping, autoplaying video element, places the
        /// web view by the screen's corner value and adds it to the container.
        /// </summary>
        private void AddWKWebView()
        {
            WKWebView webView = new WKWebView();
            var instructionScreen = ViewModelLocator.SharedInstance.CookAssistantVM.InstructionViewModel.CurrentInstructionScreen;
            // The file name passed is the icon hash string followed by ".mp4".
            string base64Code = VideoConvertManager.GetVideoFromUserDefaults(instructionScreen.CustomVideoKeyCode, instructionScreen.CustomVideo, string.Format(instructionScreen.IconHashString) + ".mp4");
            var videoHtml = @"<body style='margin 0px; padding: 0px;'><div style='position: absolute;'><div style='position: absolute; top: 0%; bottom: 0px;'><center;><video width='30%' height='20%' controls autoplay style='display:block; margin-left:auto; margin-right:auto; max-width:1200px; max-height:850px;' loop><source src='data:video/mp4;base64," + base64Code + @"'type = 'video/mp4' ></video></center></div></div></body>";
            webView.TranslatesAutoresizingMaskIntoConstraints = false;
            // In every case the width is derived from the view's height and the height from its
            // width (8/9 of it). The width factor is 14.5/16 of the height, except 18/16 in the
            // default case. Only the origin differs between cases.
            nfloat newWidth, newHeight;
            switch (instructionScreen.PositionOverCookingContainer)
            {
                case 1: // top right corner
                    newWidth = 14.5f * (View.Frame.Height / 16);
                    newHeight = 8.0f * (View.Frame.Width / 9);
                    // Right-aligned at the top: x is the view width minus the web view width, and
                    // y is 0.
                    webView.Frame = new CGRect((float)View.Frame.Width - newWidth, 0, newWidth, newHeight);
                    webView.LoadHtmlString(videoHtml, null);
                WebViewContainerView.AddSubview(webView);
                    break;
                case 2: // bottom left corner
                    newWidth = 14.5f * (View.Frame.Height / 16);
                    newHeight = 8.0f * (View.Frame.Width / 9);
                    // Left edge, below the upper area: y adds the upper button's top constant, the
                    // upper button's height and the instruction label's height.
                    webView.Frame = new CGRect(0, UpperButtonTopConstraint.Constant + UpperButton.Frame.Height + InstructionLabel.Frame.Height, newWidth, newHeight);
                    webView.LoadHtmlString(videoHtml, null);
                WebViewContainerView.AddSubview(webView);
                    break;
                case 3: // bottom right corner
                    newWidth = 14.5f * (View.Frame.Height / 16);
                    newHeight = 8.0f * (View.Frame.Width / 9);
                    // The same y as case 2, right-aligned the same way as case 1.
                    webView.Frame = new CGRect((float)View.Frame.Width - newWidth, UpperButtonTopConstraint.Constant + UpperButton.Frame.Height + InstructionLabel.Frame.Height, newWidth, newHeight);
                    webView.LoadHtmlString(videoHtml, null);
                WebViewContainerView.AddSubview(webView);
                    break;
                default:
                    // Any other value, including 0, puts the view at the left edge just under the
                    // navigation bar. Without a navigation controller, y is 0.
                    newWidth = 18.0f * (View.Frame.Height / 16);
                    newHeight = 8.0f * (View.Frame.Width / 9);
                    webView.Frame = new CGRect(0, NavigationController?.NavigationBar.Frame.Height ?? 0, newWidth, newHeight);
                    webView.LoadHtmlString(videoHtml, null);
                WebViewContainerView.AddSubview(webView);
                    break;
            }
        }

        /// <summary>
        /// Outlets are connected from the storyboard. ReleaseDesignerOutlets disposes each one.
        /// </summary>
        [Outlet]
        private UIImageView Background { get; set; }

        [Outlet]
        private ThermometerView CookThermometerView { get; set; }

        [Outlet]
        private UILabel CookwareTitleLabel { get; set; }

        [Outlet]
        private NSLayoutConstraint InstructionHeightConstraintZero { get; set; }

        [Outlet]
        private UIImageView InstructionImage { get; set; }

        [Outlet]
        private NSLayoutConstraint InstructionImageHeightConstraint { get; set; }

        [Outlet]
        private UILabel InstructionLabel { get; set; }

        [Outlet]
        private NSLayoutConstraint InstructionLeadingConstraint { get; set; }

        [Outlet]
        private UIView InstructionSeparatorBottom { get; set; }

        [Outlet]
        private UIView InstructionSeparatorTop { get; set; }

        [Outlet]
        private UIView InstructionTextContainer { get; set; }

        [Outlet]
        private NSLayoutConstraint InstructionTextLabelHeightConstraint { get; set; }

        [Outlet]
        private UIButton LowerButton { get; set; }

        [Outlet]
        private NSLayoutConstraint LowerButtonTopContraint { get; set; }

        [Outlet]
        private UILabel RecipeTitleLabel { get; set; }

        [Outlet]
        private UIView TitleContainerView { get; set; }

        [Outlet]
        private UILabel TitleLabel { get; set; }

        [Outlet]
        private UIButton UpperButton { get; set; }

        [Outlet]
        private NSLayoutConstraint UpperButtonTopConstraint { get; set; }

        [Outlet]
        private UIView WebViewContainerView { get; set; }

        /// <summary>
        /// Each outlet that is still set is disposed and then cleared. Outlets that are already
        /// null are skipped, so a second call does nothing more.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (Background != null)
            {
                Background.Dispose();
                Background = null;
            }

            if (CookThermometerView != null)
            {
                CookThermometerView.Dispose();
                CookThermometerView = null;
            }

            if (CookwareTitleLabel != null)
            {
                CookwareTitleLabel.Dispose();
                CookwareTitleLabel = null;
            }

            if (InstructionHeightConstraintZero != null)
            {
                InstructionHeightConstraintZero.Dispose();
                InstructionHeightConstraintZero = null;
            }

            if (InstructionImage != null)
            {
                InstructionImage.Dispose();
                InstructionImage = null;
            }

            if (InstructionImageHeightConstraint != null)
            {
                InstructionImageHeightConstraint.Dispose();
                InstructionImageHeightConstraint = null;
            }

            if (InstructionLabel != null)
            {
                InstructionLabel.Dispose();
                InstructionLabel = null;
            }

            if (InstructionLeadingConstraint != null)
            {
                InstructionLeadingConstraint.Dispose();
                InstructionLeadingConstraint = null;
            }

            if (InstructionSeparatorBottom != null)
            {
                InstructionSeparatorBottom.Dispose();
                InstructionSeparatorBottom = null;
            }

            if (InstructionSeparatorTop != null)
            {
                InstructionSeparatorTop.Dispose();
                InstructionSeparatorTop = null;
            }

            if (InstructionTextContainer != null)
            {
                InstructionTextContainer.Dispose();
                InstructionTextContainer = null;
            }

            if (InstructionTextLabelHeightConstraint != null)
            {
                InstructionTextLabelHeightConstraint.Dispose();
                InstructionTextLabelHeightConstraint = null;
            }

            if (LowerButton != null)
            {
                LowerButton.Dispose();
                LowerButton = null;
            }

            if (LowerButtonTopContraint != null)
            {
                LowerButtonTopContraint.Dispose();
                LowerButtonTopContraint = null;
            }

            if (RecipeTitleLabel != null)
            {
                RecipeTitleLabel.Dispose();
                RecipeTitleLabel = null;
            }

            if (TitleContainerView != null)
            {
                TitleContainerView.Dispose();
                TitleContainerView = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }

            if (UpperButton != null)
            {
                UpperButton.Dispose();
                UpperButton = null;
            }

            if (UpperButtonTopConstraint != null)
            {
                UpperButtonTopConstraint.Dispose();
                UpperButtonTopConstraint = null;
            }

            if (WebViewContainerView != null)
            {
                WebViewContainerView.Dispose();
                WebViewContainerView = null;
            }
        }
    }
}
