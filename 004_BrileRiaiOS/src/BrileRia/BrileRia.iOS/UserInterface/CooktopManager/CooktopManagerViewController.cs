using System.CodeDom.Compiler;
using System.ComponentModel;
using UIKit;
using Foundation;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Messaging;
using HobController;
using BrileRia.Messages;
using BrileRia.ViewModel;

namespace BrileRia.iOS.UserInterface.CooktopManager
{
    #region Public Classes
    [Register("CooktopManagerViewController")]
    public class CooktopManagerViewController : UIViewController
    {   
        #region Overrides
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            var path = NSBundle.MainBundle.PathForResource("background-texture", "png");
            Background.Image = new UIImage(path);

            CooktopManagerLabel.Text = NSBundle.MainBundle.GetLocalizedString("CooktopManager:title");

            NavigationItem.SetRightBarButtonItem(
                new UIBarButtonItem(NSBundle.MainBundle.GetLocalizedString("Global:done") ,UIBarButtonItemStyle.Done, (sender, e) => {

                    MessageCenter.Instance.SendNavigationMessage(CanaryPages.Back, NavigationMessage.NavigationKind.Pop);
                    
                }), false);
        }

        public override void ViewDidLayoutSubviews()
        {
            base.ViewDidLayoutSubviews();

            CooktopView.ViewModel = MainViewModel.Instance.CooktopManagerViewModel;
            ZonesTableWidthConstraint.Constant = View.Frame.Width * 0.4f;
        }
        #endregion

        #region Outlets
        [Outlet]
        UIImageView Background { get; set; }

        [Outlet]
        UILabel CooktopManagerLabel { get; set; }

        [Outlet]
        CooktopView CooktopView { get; set; }

        [Outlet]
        NSLayoutConstraint ZonesTableWidthConstraint { get; set; }
        #endregion

        #region Private Methods
        private void ReleaseDesignerOutlets()
        {
            if (Background != null)
            {
                Background.Dispose();
                Background = null;
            }

            if (CooktopManagerLabel != null)
            {
                CooktopManagerLabel.Dispose();
                CooktopManagerLabel = null;
            }

            if (CooktopView != null)
            {
                CooktopView.Dispose();
                CooktopView = null;
            }

            if (ZonesTableWidthConstraint != null)
            {
                ZonesTableWidthConstraint.Dispose();
                ZonesTableWidthConstraint = null;
            }
        }
        #endregion
    }

    [Register("CooktopManagerTableViewCell")]
    public class CooktopManagerTableViewCell : UITableViewCell
    {
        #region Static Constructor

        // ReSharper disable once UnusedMember.Local
        static CooktopManagerTableViewCell() {}

        #endregion

        #region Overrides
        public override void SetHighlighted(bool highlighted, bool animated)
        {
            base.SetHighlighted(highlighted, animated);

            BackgroundColor = highlighted ? UIColor.FromRGB(0xeb, 0xeb, 0xeb) : UIColor.FromRGB(0xf7, 0xf8, 0xf9);
        }

        public override void SetSelected(bool selected, bool animated)
        {
            base.SetSelected(selected, animated);

            BackgroundColor = selected ? UIColor.FromRGB(0xeb, 0xeb, 0xeb) : UIColor.FromRGB(0xf7, 0xf8, 0xf9);
        }
        #endregion

        #region Outlets
        [Outlet]
        UIImageView BluetoothImageView { get; set; }

        [Outlet]
        UIView NameContainerView { get; set; }

        [Outlet]
        UILabel NameLabel { get; set; }

        [Outlet]
        UIView NumberContainerView { get; set; }

        [Outlet]
        UILabel NumberLabel { get; set; }
        #endregion

        #region Private Methods
        private void ReleaseDesignerOutlets()
        {
            if (BluetoothImageView != null) 
            {
                BluetoothImageView.Dispose ();
                BluetoothImageView = null;
            }

            if (NameContainerView != null) 
            {
                NameContainerView.Dispose ();
                NameContainerView = null;
            }

            if (NameLabel != null) 
            {
                NameLabel.Dispose ();
                NameLabel = null;
            }

            if (NumberContainerView != null) 
            {
                NumberContainerView.Dispose ();
                NumberContainerView = null;
            }

            if (NumberLabel != null) 
            {
                NumberLabel.Dispose ();
                NumberLabel = null;
            }
        }
        #endregion
    }

    [Register("CooktopManagerTableViewController")]
    public class CooktopManagerTableViewController : UITableViewController
    {
        private PropertyChangedEventHandler _desktopModeChangedHandler;

        #region Overrides
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            Messenger.Default.Unregister(this);
            MainViewModel.Instance.PropertyChanged -= _desktopModeChangedHandler;
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            Messenger.Default.Register<CooktopMessage>(this, HandleCooktopMessage);

            MainViewModel.Instance.PropertyChanged += _desktopModeChangedHandler = (sender, args) => {

                if(args.PropertyName == nameof(MainViewModel.DesktopMode))
                {
                    if(MainViewModel.Instance.DesktopMode == DesktopMode.Connected)
                    {
                        InvokeOnMainThread(() => {
                            TableView.Bounces = true;
                            TableView.SeparatorStyle = UITableViewCellSeparatorStyle.SingleLine;
                        });                        
                    }
                    else if(MainViewModel.Instance.DesktopMode == DesktopMode.Connecting)
                    {
                        InvokeOnMainThread(() => {
                            TableView.Bounces = false;
                            TableView.SeparatorStyle = UITableViewCellSeparatorStyle.None;
                        });
                    }
                }

            };
        }
        #endregion

        #region Private Methods
        private void HandleCooktopMessage(CooktopMessage obj)
        {
            switch(obj.Messagetype)
            {
                case CooktopMessage.MessageType.ZoneCountChanged:
                    TableView?.ReloadData();
                    break;
            }
        }
        #endregion

        #region Outlets
        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITableView TableView { get; set; }
        #endregion

        void ReleaseDesignerOutlets()
        {
            if (TableView != null) {
                TableView.Dispose ();
                TableView = null;
            }
        }
    }
    #endregion
}
