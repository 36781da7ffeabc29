/*
 * A single configurable dialog controller, registered for storyboard use. It implements IDialog
 * and five more dialog interfaces, so one instance can be passed wherever any of them is expected.
 * Callers configure it through write-only properties whose setters store values in private fields.
 * The lifecycle overrides and private helpers then build the header, buttons, auxiliary message
 * and child view controller from those fields. Only ListItems acts at once: it stores the list and
 * rebuilds the list dialog if the view's outlets are already connected.
 */
using System;
using Foundation;
using UIKit;
using RectangleF = CoreGraphics.CGRect;
using BrileRia.Views.Dialogs;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BrileRia.Core.Cooktop;
using BrileRia.Core.CookAssistant.Assistants;
using BrileRia.iOS.UserInterface.Dialogs.Content;

namespace BrileRia.iOS.UserInterface.Dialogs
{
    [Register("DialogViewController")]
    public partial class DialogViewController : UIViewController, IDialog, ITimePickerDialog, IListDialog, IAudioVolumeDialog, IFilterInfoDialog, ICooktopDialog
    {
        /// <summary>
        /// Dialog state, all set through the properties below. Reference fields such as actions and
        /// lists default to null, booleans to false and iconSizeScale to 0.
        /// </summary>
        private TimeSpan timerTime;
        private List<string> iconNames;
        private DialogViewController.Dialog dialogClass;
        /// <summary>
        /// False by default, and set only through AllowBackgroundCancel.
        /// </summary>
        private bool allowBackgroundCancel;
        private Action leftButtonAction;
        private Action rightButtonAction;
        private string buttonLeftTitle;
        private string buttonRightTitle;
        private DialogType dialogType;
        private DialogButtonType buttonType;
        private bool buttonRightVisible;
        private bool buttonLeftVisible;
        private string localImagePath;
        private string remoteImagePath;
        private bool showActivityIndicator;
        private string subTitle;
        private string title;
        private string message;
        private string webViewLink;
        private float iconSizeScale;
        private bool buttonsVertical;
        /// <summary>
        /// Receives a TimeSpan and a bool; it is null until TimePicked is set.
        /// </summary>
        private Action<TimeSpan, bool> timePickedAction;
        private List<string> listItems;
        /// <summary>
        /// Defaults to 0 if SelectedListItem is never set.
        /// </summary>
        private int selectedListItem;
        private Action<int> selectedAction;
        private Action backgroundCancelAction;
        private BaseCooktop cooktop;
        private Assistant assistant;
        /// <summary>
        /// Every outlet is null until the view loads. ListItems relies on this, using
        /// ContainerLabelTopConstraint to tell whether loading has happened.
        /// </summary>
        [Outlet]
        private UIActivityIndicatorView ActivityIndicator { get; set; }
        [Outlet]
        private UIView AlertContentContainerView { get; set; }
        [Outlet]
        private UILabel AuxMessageLabel { get; set; }
        [Outlet]
        private UIView BackgroundView { get; set; }
        /// <summary>
        /// Constraints are outlets so code can change their constant or activation at run time
        /// instead of only in the storyboard.
        /// </summary>
        [Outlet]
        private NSLayoutConstraint ButtonSpacingConstraint { get; set; }
        [Outlet]
        private NSLayoutConstraint ContainerLabelTopConstraint { get; set; }
        [Outlet]
        private NSLayoutConstraint ContainerTopConstraint { get; set; }
        [Outlet]
        private NSLayoutConstraint ContentHeightConstraint { get; set; }
        [Outlet]
        private NSLayoutConstraint FullHeightConstraint { get; set; }
        [Outlet]
        private UIImageView IconImageView { get; set; }
        [Outlet]
        private UIButton LeftButton { get; set; }
        [Outlet]
        private UIView MainView { get; set; }
        [Outlet]
        private UIButton RightButton { get; set; }
        [Outlet]
        private NSLayoutConstraint RightButtonCenterConstraint { get; set; }
        [Outlet]
        private NSLayoutConstraint RightButtonTrailingConstraint { get; set; }
        [Outlet]
        private UILabel TitleLabel { get; set; }
        /// <summary>
        /// The Xamarin.iOS runtime calls this when a native instance already exists, for example
        /// one created by the storyboard, to wrap its handle.
        /// </summary>
        public DialogViewController(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// Stores the nested Dialog value. Like every setter in this class, it has no getter, so
        /// configuration cannot be read back by callers.
        /// </summary>
        public DialogViewController.Dialog DialogClass
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.dialogClass = value;
            }
        }

        /// <summary>
        /// The dialog type and button type are kept in dialogType and buttonType. SetupDialogHeader
        /// and SetupButtons take the same types as parameters.
        /// </summary>
        public DialogType DialogType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.dialogType = value;
            }
        }

        public DialogButtonType DialogButtonType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.buttonType = value;
            }
        }

        public string Message
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.message = value;
            }
        }

        public string Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.title = value;
            }
        }

        public string ButtonRightTitle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.buttonRightTitle = value;
            }
        }

        public string ButtonLeftTitle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.buttonLeftTitle = value;
            }
        }

        public string LocalImagePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.localImagePath = value;
            }
        }

        public string RemoteImagePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.remoteImagePath = value;
            }
        }

        /// <summary>
        /// Keeps the caller's list reference, not a copy.
        /// </summary>
        public List<string> Icons
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.iconNames = value;
            }
        }

        public bool ButtonRightVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.buttonRightVisible = value;
            }
        }

        public bool ButtonLeftVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.buttonLeftVisible = value;
            }
        }

        /// <summary>
        /// Null is accepted here, since the setter does no check. The same holds for
        /// ButtonLeftAction and BackgroundCancelAction.
        /// </summary>
        public Action ButtonRightAction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.rightButtonAction = value;
            }
        }

        public Action ButtonLeftAction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.leftButtonAction = value;
            }
        }

        public Action BackgroundCancelAction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.backgroundCancelAction = value;
            }
        }

        public bool AllowBackgroundCancel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.allowBackgroundCancel = value;
            }
        }

        public bool ShowActivityIndicator
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.showActivityIndicator = value;
            }
        }

        public string SubTitle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.subTitle = value;
            }
        }

        /// <summary>
        /// Float scale; it stays 0 if never set.
        /// </summary>
        public float IconSizeScale
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.iconSizeScale = value;
            }
        }

        /// <summary>
        /// The public name ButtonStackedVertical stores into the field buttonsVertical.
        /// </summary>
        public bool ButtonStackedVertical
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.buttonsVertical = value;
            }
        }

        public string WebViewLink
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.webViewLink = value;
            }
        }

        /// <summary>
        /// UIKit calls this once, after the outlets are connected. From then on
        /// ContainerLabelTopConstraint is non-null if it is wired in the storyboard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ViewDidLoad()
        {
        }

        /// <summary>
        /// Runs before every appearance, not only the first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ViewWillAppear(bool animated)
        {
        }

        /// <summary>
        /// Runs before each layout pass, possibly many times per appearance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ViewWillLayoutSubviews()
        {
        }

        /// <summary>
        /// Public, so code outside the class can trigger it. ShowChildViewController and
        /// RemoveExistingChildViewController are private.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadChildViewController()
        {
        }

        /// <summary>
        /// In the .NET dispose pattern, disposing is true for an explicit Dispose call and false
        /// when called from a finalizer, where managed objects must not be touched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowChildViewController()
        {
        }

        /// <summary>
        /// Has the (object, EventArgs) shape of an event handler, matching UIButton's TouchUpInside
        /// event; RightButtonTouchUpInside has the same shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LeftButtonTouchUpInside(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RightButtonTouchUpInside(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Takes the type as a parameter rather than reading dialogType, so the caller decides
        /// which type is rendered.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupDialogHeader(DialogType dt)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetupButtons(DialogButtonType dialogButtonType)
        {
        }

        /// <summary>
        /// Takes the target button and its text, so one helper serves both LeftButton and
        /// RightButton.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetButtonTitle(UIButton button, string text)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveExistingChildViewController()
        {
        }

        /// <summary>
        /// The parameter name marks the message as HTML text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowAuxMessage(string htmlMessage)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CenterRightButton()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HideAuxMessage()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowBothButtons()
        {
        }

        /// <summary>
        /// Takes the action to run on close and whether the close is animated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoClose(Action closeAction, bool animate)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseDesignerOutlets()
        {
        }

        /// <summary>
        /// Stores into timerTime, the same field the TimePicker child controller uses for its own
        /// CurrentTime.
        /// </summary>
        public TimeSpan CurrentTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.timerTime = value;
            }
        }

        public Action<TimeSpan, bool> TimePicked
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.timePickedAction = value;
            }
        }

        public Action<int> SelectedAction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.selectedAction = value;
            }
        }

        /// <summary>
        /// The setter always stores the list, but only calls InitializeListDialog once the view has
        /// loaded. For example, setting ListItems right after the controller is created finds the
        /// constraint outlet null and skips the rebuild. Setting it while the dialog is on screen
        /// rebuilds immediately.
        /// </summary>
        public List<string> ListItems
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.listItems = value;
                //check if we are loaded
                if (ContainerLabelTopConstraint != null)
                    InitializeListDialog();
            }
        }

        /// <summary>
        /// Unlike ListItems, this setter never calls InitializeListDialog. The order of the two
        /// assignments therefore decides which selection is stored when that rebuild runs.
        /// </summary>
        public int SelectedListItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.selectedListItem = value;
            }
        }

        /// <summary>
        /// Protected, so subclasses can call it; within this class the ListItems setter calls it
        /// once the outlets exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void InitializeListDialog()
        {
        }

        /// <summary>
        /// Takes the chosen index as an int, the same type that selectedAction, an
        /// Action&lt;int&gt;, accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnListSelected(int selected)
        {
        }

        /// <summary>
        /// Cooktop and Assistant store references to core model objects, and both are null until
        /// set.
        /// </summary>
        public BaseCooktop Cooktop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.cooktop = value;
            }
        }

        public Assistant Assistant
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.assistant = value;
            }
        }
    }
}
