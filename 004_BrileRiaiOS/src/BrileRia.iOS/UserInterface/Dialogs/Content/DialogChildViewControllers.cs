/*
 * UIKit view controllers, each registered with the Objective-C runtime under its own name so a
 * storyboard or nib can create it. Each has Interface Builder outlets for its controls.
 * Configuration comes in through write-only properties whose setters only store the value in a
 * private field. A setter never touches a view, so a value set after the view has appeared is not
 * pushed on screen by the setter itself. All eight classes also have a private
 * ReleaseDesignerOutlets method alongside their outlet properties.
 */
using System;
using System.Collections.Generic;
using Foundation;
using UIKit;
using SDWebImage;
using ObjCRuntime;
using System.Runtime.CompilerServices;
using BrileRia.Views.Dialogs;
using BrileRia.iOS.UserInterface.CooktopManager;

namespace BrileRia.iOS.UserInterface.Dialogs.Content
{
    /// <summary>
    /// The string given to Register is the name Interface Builder uses to find the class. Renaming
    /// the C# class keeps that name, but changing the string breaks creating the controller from a
    /// storyboard.
    /// </summary>
    [Register("TimePickerDialogViewController")]
    public class TimePickerDialogViewController : UIViewController
    {
        /// <summary>
        /// Holds the value given to CurrentTime, and is TimeSpan.Zero if it is never set.
        /// </summary>
        private TimeSpan timerTime;
        /// <summary>
        /// The runtime assigns outlets only when the view loads, so they are null before
        /// ViewDidLoad.
        /// </summary>
        [Outlet]
        private UITextView TextView { get; set; }
        [Outlet]
        private UIDatePicker TimePicker { get; set; }
        /// <summary>
        /// There is no getter, so callers cannot read back the stored time through this property.
        /// </summary>
        public TimeSpan CurrentTime
        {
            // NoInlining keeps this setter as its own method, so it is never folded into callers.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.timerTime = value;
            }
        }

        /// <summary>
        /// UIKit calls this once, after the view and its outlets are loaded and before the first
        /// ViewWillAppear.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ViewDidLoad()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseDesignerOutlets()
        {
        }
    }

    /// <summary>
    /// Has a text field and a text view outlet, and no configuration properties of its own.
    /// </summary>
    [Register("TextInputDialogViewController")]
    public class TextInputDialogViewController : UIViewController
    {
        [Outlet]
        private UITextField TextField { get; set; }
        [Outlet]
        private UITextView TextView { get; set; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseDesignerOutlets()
        {
        }
    }
    [Register("TextDialogViewController")]
    public class TextDialogViewController : UIViewController
    {
        [Outlet]
        private UITextView TextView { get; set; }
        /// <summary>
        /// LocalImagePath, RemoteImagePath, Icons and Message only store their values. Assign them
        /// before the view appears if the lifecycle overrides are to see them.
        /// </summary>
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
        /// Stores the caller's list reference, not a copy, so later changes to that same list are
        /// visible through iconNames.
        /// </summary>
        public List<string> Icons
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.iconNames = value;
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
        /// <summary>
        /// UIKit calls this before every appearance and ViewDidAppear after it, so both can run
        /// more than once if the controller is shown again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ViewWillAppear(bool animated)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ViewDidAppear(bool animated)
        {
        }

        /// <summary>
        /// Runs after every layout pass, for example after rotation, so it can be called many
        /// times.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ViewDidLayoutSubviews()
        {
        }

        /// <summary>
        /// Public, unlike AddImageToMessage, so code outside the controller can call it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadText()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddImageToMessage(UIImage image)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseDesignerOutlets()
        {
        }

        /// <summary>
        /// Backing fields for the setters above; each stays null until its setter runs.
        /// </summary>
        private string localImagePath;
        private string message;
        private string remoteImagePath;
        private List<string> iconNames;
    }
    [Register("SeekbarDialogViewController")]
    public class SeekbarDialogViewController : UIViewController
    {
        [Outlet]
        private UISlider Slider { get; set; }
        [Outlet]
        private UITextView TextView { get; set; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseDesignerOutlets()
        {
        }
    }
    /// <summary>
    /// Subclasses UITableViewController, so UIKit drives it through table callbacks such as
    /// RowSelected.
    /// </summary>
    [Register("ListDialogTableViewController")]
    public class ListDialogTableViewController : UITableViewController
    {
        private List<string> list;
        /// <summary>
        /// Defaults to 0 when Selected is never assigned.
        /// </summary>
        private int selected;
        /// <summary>
        /// Takes the row index as an int, and stays null unless SelectedAction is set.
        /// </summary>
        private Action<int> selectedAction;
        public List<string> List
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.list = value;
            }
        }
        public int Selected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.selected = value;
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
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ViewDidLoad()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ViewWillAppear(bool animated)
        {
        }
        /// <summary>
        /// UIKit calls this when the user taps a row; indexPath.Row is that row's index within its
        /// section.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RowSelected(UITableView tableView, NSIndexPath indexPath)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseDesignerOutlets()
        {
        }
    }
    [Register("CooktopDialogViewController")]
    public class CooktopDialogViewController : UIViewController
    {
        /// <summary>
        /// Holds the ICooktopDialog given through ParentDialog, and is null until it is set.
        /// </summary>
        private ICooktopDialog parentDialog;
        public ICooktopDialog ParentDialog
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.parentDialog = value;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ViewDidLoad()
        {
        }
        /// <summary>
        /// iOS calls this when the app is low on memory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DidReceiveMemoryWarning()
        {
        }

        /// <summary>
        /// Typed as CooktopView, so the view connected in the storyboard must be of that class.
        /// </summary>
        [Outlet]
        private CooktopView CooktopViewContainer { get; set; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseDesignerOutlets()
        {
        }
    }
    [Register("VolumeSliderDialogViewController")]
    public class VolumeSliderDialogViewController : UIViewController
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ViewWillAppear(bool animated)
        {
        }
        [Outlet]
        private UIView VolumeContainerView { get; set; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseDesignerOutlets()
        {
        }
    }
    /// <summary>
    /// Its two stack view outlets, DifficultyStackView and DurationStackView, are wired from the
    /// storyboard.
    /// </summary>
    [Register("FilterInfoDialogViewController")]
    public class FilterInfoDialogViewController : UIViewController
    {
        [Outlet]
        private UIStackView DifficultyStackView { get; set; }
        [Outlet]
        private UIStackView DurationStackView { get; set; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ViewDidLoad()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReleaseDesignerOutlets()
        {
        }
    }
}
