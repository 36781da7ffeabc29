/*
 * Drives a slide-in side menu over the main view controller. The constructor stores both
 * controllers and attaches three gesture recognizers: a left screen-edge pan that drags the menu
 * in, a tap on the dimmed backdrop that closes it, and a pan on the main view for dragging it
 * while it is shown. Opening and closing move the menu frame between x = 0 and x = -MenuWidth and
 * fade the backdrop between BackgroundMaxAlpha and 0, either at once or over
 * MenuAnimationDuration. IsShowingRoot switches which recognizers are active.
 */
using System;
using System.Linq;
using HobController;
using BrileRia.iOS.UserInterface.CooktopManager;
using BrileRia.iOS.UserInterface.Main.RecipeFilter;
using Microsoft.AppCenter.Analytics;
using UIKit;

namespace BrileRia.iOS.UserInterface.Main.Menu
{
    public partial class MenuHandler : IDisposable
    {
        #region Private Constants

        /// <summary>
        /// Backdrop opacity while the menu is open. Open paths fade or set the backdrop to this
        /// value, and close paths return it to 0.
        /// </summary>
        private const float BackgroundMaxAlpha = 0.8f;

        private const float MenuAnimationDuration = 0.3f;
        #endregion

        #region Private Variables

        private bool _isScreenEdgeGestureRecognizerEnabled = true;

        private UIScreenEdgePanGestureRecognizer _screenEdgePanGestureRecognizer;

        private UITapGestureRecognizer _backgroundTapGestureRecognizer;

        private UIPanGestureRecognizer _menuPanGestureRecognizer;

        #endregion

        #region Public Properties

        public bool IsOpen { get; private set; }

        /// <summary>
        /// At the root, the menu closes animated and only the edge pan stays active. Away from the
        /// root, the edge pan is disabled while the backdrop tap and menu pan are enabled, and the
        /// backdrop is set straight to full dimming.
        /// </summary>
        public bool IsShowingRoot
        {
            set
            {
                float backgroundAlpha;

                if (value)
                {
                    CloseMenuAnimated();

                    _screenEdgePanGestureRecognizer.Enabled = true;
                    _backgroundTapGestureRecognizer.Enabled = false;
                    _menuPanGestureRecognizer.Enabled = false;

                    backgroundAlpha = 0;
                }
                else
                {
                    _screenEdgePanGestureRecognizer.Enabled = false;
                    _backgroundTapGestureRecognizer.Enabled = true;
                    _menuPanGestureRecognizer.Enabled = true;

                    backgroundAlpha = BackgroundMaxAlpha;
                }

                _main.BackgroundView.Alpha = backgroundAlpha;
            }
        }

        public bool IsScreenEdgeGestureRecognizerEnabled
        {
            // The stored flag is what HandleGestureScreenEdgePan checks before it handles an edge
            // pan, while the recognizer itself is enabled here for either value.
            set
            {
                _isScreenEdgeGestureRecognizerEnabled = value;

                _screenEdgePanGestureRecognizer.Enabled = true;
            }
        }
        #endregion
        #region Constructors
        public MenuHandler(MainViewController main, MenuViewController menu)
        {
            _main = main;
            _menu = menu;

            SetupMenuTouchHandlers();
        }
        #endregion

        #region Public Methods
        public void ToggleMenu(bool open, bool animated = false)
        {
            if (open)
            {
                // A non-animated open enables the backdrop tap and menu pan at once. An animated
                // open enables them only in its completion block, so they cannot fire
                // mid-animation.
                if (animated)
                {
                    OpenMenuAnimated();
                }
                else
                {
                    MenuView.Frame = new CoreGraphics.CGRect(0, 0, MenuWidth, MenuHeight);
                    _main.BackgroundView.Alpha = BackgroundMaxAlpha;
                    _backgroundTapGestureRecognizer.Enabled = true;
                    _menuPanGestureRecognizer.Enabled = true;
                }
            }
            else
            {
                if (animated)
                {
                    CloseMenuAnimated();
                }
                else
                {
                    MenuView.Frame = new CoreGraphics.CGRect(-MenuWidth, 0, MenuWidth, MenuHeight);
                    _main.BackgroundView.Alpha = 0f;
                }
            }

            // The menu controller's state is updated right away, even when an animation is still
            // running.
            _menu.IsOpen = open;
        }

        public void Dispose()
        {
            _menu = null;
            _main = null;

            _backgroundTapGestureRecognizer.Dispose();
            _screenEdgePanGestureRecognizer.Dispose();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Must run after _main is assigned, because the recognizers are added to the main view and
        /// its backdrop. The tap and menu pan start disabled until the menu is shown.
        /// </summary>
        private void SetupMenuTouchHandlers()
        {
            _screenEdgePanGestureRecognizer = new UIScreenEdgePanGestureRecognizer(HandleGestureScreenEdgePan);
            _screenEdgePanGestureRecognizer.Edges = UIRectEdge.Left;

            _backgroundTapGestureRecognizer = new UITapGestureRecognizer();
            // A backdrop tap closes the menu with animation.
            _backgroundTapGestureRecognizer.AddTarget(() => ToggleMenu(false, true));
            _backgroundTapGestureRecognizer.Enabled = false;

            _menuPanGestureRecognizer = new UIPanGestureRecognizer(HandleMenuPan);
            _menuPanGestureRecognizer.Enabled = false;

            _main.View.AddGestureRecognizer(_screenEdgePanGestureRecognizer);
            _main.BackgroundView.AddGestureRecognizer(_backgroundTapGestureRecognizer);
            _main.View.AddGestureRecognizer(_menuPanGestureRecognizer);
        }

        private void HandleGestureScreenEdgePan(UIScreenEdgePanGestureRecognizer sender)
        {
            if (!_isScreenEdgeGestureRecognizerEnabled)
            {
                return;
            }
            bool detectBeyondCenter;
            // Beyond-center detection only applies when a recipe filter controller is in the main
            // stack and the touch lies in the left seventh of the header. For example, a
            // 350-point-wide header gives a threshold of 50 points.
            if (_main.ViewControllers.Any(c => c is RecipeFilterViewController))
            {
                if (sender.LocationInView(_main.HeaderView).X <= _main.HeaderView.Frame.Width / 7)
                {
                    detectBeyondCenter = true;
                }
                else
                {
                    detectBeyondCenter = false;
                }          
            }
            else
            {
                detectBeyondCenter = false;
            }

            // Only the Began, Changed and Ended states are handled, so a cancelled or failed
            // gesture leaves the menu where the last Changed update put it.
            switch (sender.State)
            {
                case UIGestureRecognizerState.Began:
                    HandlePanStarted();
                    break;
                case UIGestureRecognizerState.Changed:
                    // The flag is inverted for pan updates but passed unchanged when the pan ends.
                    HandlePanChanged(sender, !detectBeyondCenter);
                    break;
                case UIGestureRecognizerState.Ended:
                    HandlePanEnded(sender, detectBeyondCenter);
                    break;
            }

        }

        private void HandleMenuPan(UIPanGestureRecognizer sender)
        {
            // Began needs no handling here because the menu is already open when this recognizer
            // is enabled.
            switch (sender.State)
            {
                case UIGestureRecognizerState.Changed:
                    {
                        HandlePanChanged(sender);
                    }
                    break;
                case UIGestureRecognizerState.Ended:
                    {
                        HandlePanEnded(sender);
                    }
                    break;
            }
        }

        private void CloseMenuAnimated()
        {
            UIView.AnimateNotify(MenuAnimationDuration,
                    0f,
                    UIViewAnimationOptions.CurveEaseInOut,
                    () =>
                    {
                        MenuView.Frame = new CoreGraphics.CGRect(-MenuWidth, 0, MenuWidth, MenuHeight);
                        _main.BackgroundView.Alpha = 0f;
                    },
                    null);
        }

        private void OpenMenuAnimated()
        {
            // The completion block enables the backdrop tap and menu pan after the slide-in
            // finishes.
            UIView.AnimateNotify(MenuAnimationDuration,
                    0f,
                    UIViewAnimationOptions.CurveEaseInOut,
                    () =>
                    {
                        MenuView.Frame = new CoreGraphics.CGRect(0, 0, MenuWidth, MenuHeight);
                        _main.BackgroundView.Alpha = BackgroundMaxAlpha;
                    },
                    finished =>
                    {
                        _backgroundTapGestureRecognizer.Enabled = true;
                        _menuPanGestureRecognizer.Enabled = true;
                    });
        }
        #endregion
    }
}
