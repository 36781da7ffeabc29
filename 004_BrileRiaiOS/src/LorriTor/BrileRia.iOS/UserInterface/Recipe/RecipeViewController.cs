/*
 * Shows one recipe. A caller assigns either a recipe or a cook-setup origin through
 * NavigationParameter, which logs an analytics event and calls SetupRecipe. The view model's
 * loaded entity and image then come back through bindings into SetupRecipeEntity and
 * LoadRecipeImage. SetupRecipeEntity rebuilds the screen each time: servings controls, category
 * sections built from the entity's sections and rows, cookware and cutting-style choosers,
 * parameter columns, nutrition text and the recipe image; the category, cookware, cutting-style
 * and parameter builders clear their stack view before adding to it. Button taps and assistant
 * messages become view-model events or constraint changes, and timer content rows create buttons
 * that set up and start the shared cook assistants and the circular assistant view. Most methods
 * catch their own exceptions and pass them to DisplayErrorMessage, so a failing step shows an
 * error instead of aborting the callers around it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;
using GalaSoft.MvvmLight.Helpers;
using GalaSoft.MvvmLight.Messaging;
using HobController.Enums;
using LorriTor.ViewModels;
using BrileRia.EventHandling;
using BrileRia.Extensions;
using BrileRia.iOS.CookAssistant;
using BrileRia.iOS.UserInterface.Home;
using BrileRia.iOS.UserInterface.Nutritions;
using BrileRia.iOS.UserInterface.Recipe.CuttingStyleSelector;
using BrileRia.iOS.UserInterface.Recipe.RecipeCategory;
using BrileRia.iOS.UserInterface.Recipe.RecipeInfo;
using BrileRia.iOS.UserInterface.Recipe.RecipeScanner;
using BrileRia.Messages;
using BrileRia.Utils;
using RecipeDatabaseClient;
using RecipeDatabaseClient.Cooking.Scenario;
using RecipeDatabaseClient.Models;
using RecipeDatabaseClient.RecipePresentation;
using SDWebImage;
using UIKit;

namespace BrileRia.iOS.UserInterface.Recipe
{
    public partial class RecipeViewController : UIViewController, IChildViewController
    {
        /// <summary>
        /// Accepts a Recipe or a CookSetupOriginRecipe; any other value is ignored. Both branches
        /// log the same analytics event before any loading starts, sending the string "nil" as the
        /// cook-assistant property when no assistant is active. The screen is then filled through
        /// SetupRecipe.
        /// </summary>
        public object NavigationParameter
        {
            set
            {
                if (value is RecipeDatabaseClient.Models.Recipe recipe) {
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent(
                        Constants.ANALYTICS_EVENT_RECIPE,
                        new Dictionary<string, string> {
                        { Constants.ANALYTICS_PROPERTY_RECIPE_ID, recipe.Id.ToString() },
                        { Constants.ANALYTICS_PROPERTY_RECIPE_NAME, recipe.GetTitle(Session.Instance.Language).DefaultText },
                        { Constants.ANALYTICS_PROPERTY_FROM_COOK_ASSISTANT, AssistantExtensions.GetAssistant()?.Type.ToString() ?? "nil" }
                        });

                    SetupRecipe(recipe);
                }
                else if (value is CookSetupOriginRecipe cookSetupOriginRecipe) {
                    // For an origin, the logged id is the entity's FoundingRecipeId rather than a
                    // recipe id. When TryLoadRecipeForRecipeEntity returns null, the ?. skips
                    // SetupRecipe and the screen is not filled.
                    var entity = cookSetupOriginRecipe.Entity;

                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent(
                        Constants.ANALYTICS_EVENT_RECIPE,
                        new Dictionary<string, string> {
                        { Constants.ANALYTICS_PROPERTY_RECIPE_ID, entity.FoundingRecipeId.ToString() },
                        { Constants.ANALYTICS_PROPERTY_RECIPE_NAME, entity.GetTitle(Session.Instance.Language).DefaultText },
                        { Constants.ANALYTICS_PROPERTY_FROM_COOK_ASSISTANT, AssistantExtensions.GetAssistant()?.Type.ToString() ?? "nil" }
                        });

                    (TryLoadRecipeForRecipeEntity(entity, cookSetupOriginRecipe.Recipe))
                        ?.Then(recipe => SetupRecipe(recipe));
                }
            }
        }

        /// <summary>
        /// Any assignment, true or false, cancels the running assistant and hob scenarios; the
        /// assigned value is never read.
        /// </summary>
        public bool Visible { set => CleanupScenarios(); }

        #region Overrides
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            SetupBindings();

            // The ! binds to the nullable HasErrorMessage before ?? applies. A false flag
            // therefore hides the activity overlay; a true flag, or a null ViewModel (which yields
            // null and falls back to false), leaves the overlay visible.
            if (!ViewModel?.HasErrorMessage ?? false)
                ActivityContainerView.Hidden = true;
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);

            // The title and navigation-bar styling are copied from the parent only when the parent
            // has a view; without one, this controller keeps its own title and bar.
            if (Parent?.View != null) {
                NavigationItem.Title = Parent.Title;

                if (NavigationController != null) {
                    LayoutUtil.SetNavigationBarLayout(NavigationController.NavigationBar);
                    LayoutUtil.AddLogoToRightOfNavigationBar(NavigationController.NavigationBar);
                }
            }

            // Deal with portrait/landscape view:
            ViewWillTransitionToSize(UIScreen.MainScreen.Bounds.Size, null);
        }

        public override void ViewDidLayoutSubviews()
        {
            base.ViewDidLayoutSubviews();

            // Runs on every layout pass, so the gradient border is redrawn after size changes.
            NutriImageBorderView.SetGradientColor(UIColor.FromName("LorritorRecipeNutriBorderStart"), UIColor.FromName("LorritorRecipeNutriBorderEnd"));

            // Keeps the nutrition content 30 points narrower than its container, for example 345
            // for a 375-point container.
            NutriContentMinWidthConstraint.Constant = NutriCollapsibleContainer.Bounds.Size.Width - 30;
            // Half the width or height as the corner radius turns these buttons into circles or
            // pills at whatever size the layout gives them.
            InfoButton.Layer.CornerRadius = InfoButton.Bounds.Width / 2;

            PersonsPlusButton.Layer.CornerRadius = PersonsPlusButton.Bounds.Height / 2;
            PersonsMinusButton.Layer.CornerRadius = PersonsMinusButton.Bounds.Height / 2;

            // Setting the border height equal to its width keeps the nutrition image border
            // square.
            NutriImageBorderHeightConstraint.Constant = NutriImageBorderView.Bounds.Width;
        }

        // Disable portrait/landscape toggle, but adapt layout according to new traits
        public override void ViewWillTransitionToSize(CGSize toSize, IUIViewControllerTransitionCoordinator coordinator)
        {
            // The orientation is read from the status bar, not from toSize. This lets the call
            // from ViewWillAppear, which passes the screen size and a null coordinator, lay out
            // for the current orientation.
            base.ViewWillTransitionToSize(toSize, coordinator);

            var orientation = UIApplication.SharedApplication.StatusBarOrientation;

            // Adjust constraint settings for the recipe image
            var isPortrait = orientation == UIInterfaceOrientation.Portrait ||
                             orientation == UIInterfaceOrientation.PortraitUpsideDown;

            // Both scroll views return to their start so the switched constraints don't leave
            // content offset mid-way.
            CookwareScrollView.ContentOffset = new CGPoint(0, 0);

            // Exactly one image-height constraint is active at a time: compact in either portrait
            // orientation, regular otherwise.
            ImageHeightCompactConstraint.Active = isPortrait;
            ImageHeightRegularConstraint.Active = !isPortrait;

            // Always hide right UI column in compact size classes
            ParametersTrailingConstraint.Constant = isPortrait ? 0 : 15;

            // Show / hide cookware chooser stack view
            CookwareChooserHeightConstraint.Constant = isPortrait ? 70 : 0; ;

            // Scrolls the main view back to the top, past its content inset, with animation.
            ScrollView.SetContentOffset(new CGPoint(0, -ScrollView.ContentInset.Top), true);

            // The coordinator is null when called from ViewWillAppear, so only real size
            // transitions animate the layout alongside.
            coordinator?.AnimateAlongsideTransition(context => { View.LayoutIfNeeded(); }, null);
        }

        /// <summary>
        /// Cleanup runs before the base disposal. An exception from either is shown through
        /// DisplayErrorMessage instead of leaving Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try {
                Cleanup();
                base.Dispose(disposing);
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }
        #endregion

        #region Custom Handlers
        /// <summary>
        /// Stops the shared JustCook assistant and drops its reference, then cancels each of the
        /// session's current hob scenarios when that list is present. It runs on every Visible
        /// assignment and whenever RecipeEntityIsError changes.
        /// </summary>
        private void CleanupScenarios()
        {
            try {
                JustCook.SharedInstance.Assistant?.CancelAssistant();
                JustCook.SharedInstance.Assistant = null;

                Session.Instance.CurrentJustRecipeHobScenarios.
                    IfPresent(scenarios => { foreach (var scenario in scenarios) scenario.Cancel(); });
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }
        #endregion

        #region Bindings
        /// <summary>
        /// MVVM Light bindings must stay referenced to keep firing, hence _bindings. Because
        /// SetupEventHandlers sits inside the same try, an exception while binding also skips the
        /// button and messenger handlers.
        /// </summary>
        private void SetupBindings()
        {
            try {
                _bindings.Add(this.SetBinding(() => ViewModel.RecipeEntityIsError).WhenSourceChanges(() => CleanupScenarios()));
                // Any change of the loaded entity, including to null, reaches SetupRecipeEntity
                // through the main thread.
                _bindings.Add(this.SetBinding(() => ViewModel.CookSetupRecipeEntity).WhenSourceChanges(() => {
                    /// Binding animations, and layout-changing operations causes an Xcode crash (on Simulator due to runtime reasons?), and resulted the layout be out of place on Xamarin-iOS 12.6.
                    /// Fallback to InvokeOnMainThread will resolve the animations do not played and layout will remain fine for both iOS 12.6 and 13.
                    InvokeOnMainThread(() => SetupRecipeEntity(ViewModel.CookSetupRecipeEntity));
                }));
                _bindings.Add(this.SetBinding(() => ViewModel.LoadedRecipeImage).WhenSourceChanges(() => LoadRecipeImage(ViewModel.LoadedRecipeImage)));

                // Whenever the activity indicator's Hidden flag changes while the loaded image has
                // at least one size, the zero-height image constraint is activated and layout runs
                // without animation. A null image makes the lifted comparison false, so nothing
                // happens.
                _bindings.Add(this.SetBinding(() => ImageLoadingAIView.Hidden)
                              .WhenSourceChanges(() => {
                                  if (ViewModel.LoadedRecipeImage?.AvailableSizes.Count > 0 == true) {
                                      ImageHeightZeroConstraint.Active = true;
                                      RecipeImageView.WithoutAnimation(v => View.LayoutIfNeeded());
                                  }
                              }));

                SetupEventHandlers();
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }
        #endregion

        #region EventHandling
        /// <summary>
        /// Counterpart of ResetEventHandlers. Each += here must have a matching -= there, or
        /// repeated setups would stack handlers and each tap would be handled more than once.
        /// </summary>
        private void SetupEventHandlers()
        {
            try {
                PersonsMinusButton.TouchUpInside += PersonsMinusButtonTouchUpInside;
                PersonsPlusButton.TouchUpInside += PersonsPlusButtonTouchUpInside;
                InfoButton.TouchUpInside += InfoButtonTouchUpInside;
                FavoriteButton.TouchUpInside += FavoriteButtonTouchUpInside;

                // Registers with the default messenger under this instance, so Unregister with the
                // same instance removes it.
                Messenger.Default.Register<AssistantMessage>(this, HandleAssistantMessage);
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        private void ResetEventHandlers()
        {
            try {
                PersonsMinusButton.TouchUpInside -= PersonsMinusButtonTouchUpInside;
                PersonsPlusButton.TouchUpInside -= PersonsPlusButtonTouchUpInside;
                InfoButton.TouchUpInside -= InfoButtonTouchUpInside;
                FavoriteButton.TouchUpInside -= FavoriteButtonTouchUpInside;

                Messenger.Default.Unregister<AssistantMessage>(this);
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// The Minus event is only forwarded to the view model; any serving change reaches the
        /// screen through the view model, not through this method.
        /// </summary>
        private void PersonsMinusButtonTouchUpInside(object sender, EventArgs e)
        {
            try {
                if (sender is UIButton) {
                    var eventArgs = new ButtonEventArg(ButtonType.Minus);

                    ViewModel.HandleButtonEvent(eventArgs);
                }
            }
            catch (Exception ex) { DisplayErrorMessage(ex); }
        }

        private void PersonsPlusButtonTouchUpInside(object sender, EventArgs e)
        {
            try {
                if (sender is UIButton) {
                    var eventArgs = new ButtonEventArg(ButtonType.Plus);

                    ViewModel.HandleButtonEvent(eventArgs);
                }
            }
            catch (Exception ex) { DisplayErrorMessage(ex); }
        }

        /// <summary>
        /// Forwards a Trigger event, then toggles the note area. InfoButton.Selected holds the
        /// toggle state and is read before it flips.
        /// </summary>
        private void InfoButtonTouchUpInside(object sender, EventArgs e)
        {
            try {
                if (sender is UIButton) {
                    var eventArgs = new ButtonEventArg(ButtonType.Trigger);

                    ViewModel.HandleButtonEvent(eventArgs);

                    // For an entity in error the note area is collapsed and the method returns
                    // without flipping Selected, so the toggle state stays unchanged.
                    if (ViewModel.RecipeEntityIsError) {
                        NoteContainerHeightConstraint.Constant = 0;
                        NoteContainerTopConstraint.Constant = 0;
                        return;
                    }

                    // A selected button collapses the note by deactivating its height constraint
                    // and returns the categories to their base offset.
                    if (InfoButton.Selected) {
                        NoteContainerHeightConstraint.Active = false;
                        NoteContainerTopConstraint.Constant = 0;
                        CategoriesTopConstraint.Constant = CategoriesTopBaseRecipeConstraint.Constant;
                    }
                    else {
                        // Otherwise the categories move down by the note's current height; with a
                        // base of 20 and a note 80 points tall, the categories top becomes 100.
                        NoteContainerHeightConstraint.Active = true;
                        NoteContainerTopConstraint.Constant = 15;
                        CategoriesTopConstraint.Constant = CategoriesTopBaseRecipeConstraint.Constant + NoteContainer.Bounds.Height;
                    }

                    InfoButton.Selected = !InfoButton.Selected;

                    // The favorite image depends on InfoButton.Selected, so it must be refreshed
                    // after the flip.
                    SetFavoriteImage();
                }
            }
            catch (Exception ex) { DisplayErrorMessage(ex); }
        }

        /// <summary>
        /// Picks one of four images from two flags: favorite or not, and whether the info button is
        /// selected (accent variants). CookSetupRecipeEntity must be non-null here.
        /// </summary>
        private void SetFavoriteImage()
        {
            if (ViewModel.CookSetupRecipeEntity.IsFavorite) {
                FavoriteImageView.Image = InfoButton.Selected ? UIImage.FromBundle(Constants.FAVORITES_ACCENT_IMAGE_NAME) :
                                                                                          UIImage.FromBundle(Constants.FAVORITES_ACTIVE_IMAGE_NAME);
            }
            else {
                FavoriteImageView.Image = InfoButton.Selected ? UIImage.FromBundle(Constants.FAVORITES_ACCENT_INACTIVE_IMAGE_NAME) :
                                                                                          UIImage.FromBundle(Constants.FAVORITES_INACTIVE_IMAGE_NAME);
            }
        }

        /// <summary>
        /// Sends a Like event, then syncs the favorites list of the visible recipes page with the
        /// entity's IsFavorite, read after the view model has handled the event.
        /// </summary>
        private void FavoriteButtonTouchUpInside(object sender, EventArgs e)
        {
            try {
                if (sender is UIButton) {
                    var eventArges = new ButtonEventArg(ButtonType.Like);

                    ViewModel.HandleButtonEvent(eventArges);

                    var recipe = ViewModel.CookSetupRecipeEntity.GetRecipe();
                    // Both ids stay null when the entity has no recipe, and the matching below
                    // compares against these nullable values.
                    var guid = recipe == null ? (Guid?)null : recipe.GetRecipeIdRecipeLanguageCode();
                    var genericGuid = recipe == null ? (Guid?)null : recipe.GetGenericIdRecipeLanguageCode();

                    // The favorites stack is reached through the tab bar's visible recipes page;
                    // when that page or its list is absent, favoriteStackView is null and the list
                    // updates are skipped.
                    var visibleRecipesPageViewVC = TabBarController.GetVisibleChildVCFromType(typeof(VisibleRecipesPageViewController)) as VisibleRecipesPageViewController;
                    var favoriteStackView = visibleRecipesPageViewVC?.FavoriteListView?.Container;

                    // No longer a favorite: every entry whose recipe id or generic id matches is
                    // removed from the stack.
                    if (ViewModel.CookSetupRecipeEntity.IsFavorite == false) {
                        favoriteStackView?.ArrangedSubviews.Where(v => {
                            if (v is FavoriteRecipeEntryView favView) {
                                var guid2 = favView.Recipe.GetRecipeIdRecipeLanguageCode();
                                var genericGuid2 = favView.Recipe.GetGenericIdRecipeLanguageCode();

                                return guid == guid2 || genericGuid == genericGuid2;
                            }

                            return false;
                        }).ToList().ForEach(v => {
                            favoriteStackView.RemoveArrangedSubview(v);
                            v.RemoveFromSuperview();
                        });
                    }
                    else {
                        // Now a favorite: the stored favorites are loaded from file first, and the
                        // list is updated on the main thread once that task finishes.
                        Helpers.Helpers.CS.LoadFavoriteRecipesFromFile().ContinueWith(it => InvokeOnMainThread(() => {
                            favoriteStackView?.Subviews.Select(v => (v as FavoriteRecipeEntryView)?.Recipe.GetRecipeIdRecipeLanguageCode() == guid ||
                                                                     (v as FavoriteRecipeEntryView)?.Recipe.GetGenericIdRecipeLanguageCode() == genericGuid).ToList().
                            Let(vList => {
                                // When no existing entry matches either id, PrepareFavorite is
                                // asked to add one for this recipe.
                                if (!vList.Any(b => b == true)) {
                                    visibleRecipesPageViewVC.PrepareFavorite(recipe?.GetRecipeIdRecipeLanguageCode(), recipe?.GetGenericIdRecipeLanguageCode());
                                }
                                else {
                                    // Otherwise the first matching entry gets a tap recognizer
                                    // that reopens its recipe through the home controller. The
                                    // HasDescendant check stops a second recognizer from being
                                    // added on repeated likes.
                                    var v = favoriteStackView?.Subviews.Where(ve => (ve as FavoriteRecipeEntryView)?.Recipe?.GetRecipeIdRecipeLanguageCode() == guid ||
                                                                              (ve as FavoriteRecipeEntryView)?.Recipe?.GetGenericIdRecipeLanguageCode() == genericGuid).First();

                                    if (!v.HasDescendant(tgr => tgr is UITapGestureRecognizer)) {
                                        v.AddGestureRecognizer(new UITapGestureRecognizer(delegate {
                                            (TabBarController.GetVisibleChildVCFromType(typeof(VisibleHomeViewController))
                                              as VisibleHomeViewController).TryLoadRecipeFromNavigationItem(v);
                                        }));
                                    }
                                }
                            });
                        }));
                    }

                    // Runs right after the like is handled, before the asynchronous list update
                    // above has finished.
                    SetFavoriteImage();
                }
            }
            catch (Exception ex) { DisplayErrorMessage(ex); }
        }

        /// <summary>
        /// Reacts only to messages whose type equals the active assistant's type; when no assistant
        /// is active the comparison is against null, so the message is ignored.
        /// </summary>
        private void HandleAssistantMessage(AssistantMessage msg)
        {
            try {
                if (msg.Type == AssistantExtensions.GetAssistant()?.Type) {
                    // An added assistant fades the persons count in over half a second and hides
                    // the "enough for" label once the fade completes.
                    if (msg.Added) {
                        UIView.Animate(0.5, delegate {
                            EnoughForLabel.Alpha = 0;
                            PersonsLabel.Alpha = 1;
                        }, delegate {
                            EnoughForLabel.Hidden = true;
                            PersonsLabel.Hidden = false;
                        });
                    }
                    else {
                        // Removal switches back at once, without animation, setting both Hidden
                        // and Alpha so a later fade starts from the right values.
                        PersonsLabel.Hidden = true;
                        EnoughForLabel.Hidden = false;

                        EnoughForLabel.Alpha = 1;
                        PersonsLabel.Alpha = 0;
                    }
                }
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Scroll views are told apart by Tag. Tag 0 pins the main scroll view to its origin, tag 1
        /// makes the main scroll view follow the cookware scroll view horizontally, and other tags
        /// do nothing.
        /// </summary>
        private void ScrollViewScrolled(object sender, EventArgs e)
        {
            if (!(sender is UIScrollView scrollView))
                return;

            if (scrollView.Tag == 0)
                ScrollView.ContentOffset = new CGPoint(0, 0);
            else if (scrollView.Tag == 1) {
                // The equality check keeps the main view from being reassigned an offset it
                // already has.
                if (ScrollView.ContentOffset.X != CookwareScrollView.ContentOffset.X)
                    ScrollView.ContentOffset = new CGPoint(CookwareScrollView.ContentOffset.X, 0);
            }
        }
        #endregion

        #region Recipe / RecipeEntity
        /// <summary>
        /// Removes every subview of the given stack, arranged or not, and detaches it from the view
        /// tree; a null stack is ignored.
        /// </summary>
        private void ResetStackView(UIStackView stackView)
        {
            try {
                if (stackView == null)
                    return;

                // Subviews is read once as an array, so removing views inside the loop does not
                // disturb the iteration.
                foreach (var view in stackView.Subviews) {
                    stackView.RemoveArrangedSubview(view);
                    view.RemoveFromSuperview();
                }
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Visibility and animation are switched together so a hidden indicator never keeps
        /// spinning.
        /// </summary>
        private void ShowActivityIndicator(bool visible)
        {
            try {
                ImageLoadingAIView.Hidden = !visible;

                if (visible)
                    ImageLoadingAIView.StartAnimating();
                else
                    ImageLoadingAIView.StopAnimating();
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Colors the screen for the recipe, starts the image spinner and asks the view model to
        /// load the recipe. Then it either builds the entity part of the screen or marks the entity
        /// as failed.
        /// </summary>
        private void SetupRecipe(RecipeDatabaseClient.Models.Recipe recipe)
        {
            try {
                var recipeColor = LayoutUpdater.SetupRecipeColors(recipe, () => { ImageLoadingAIView.Color = UIColor.White; });

                // A light spinner goes on dark recipe colors and a dark grey one (0.32 per
                // channel) on light colors, so it stays visible against the background.
                ImageLoadingAIView.Color = recipeColor.IsDark() ? UIColor.White : new UIColor(red: 0.32f, green: 0.32f, blue: 0.32f, alpha: 1.0f);
                FavoriteButton.BackgroundColor = recipeColor;

                ShowActivityIndicator(true);

                // The first callback loads the view model's image on success. The second shows the
                // recipe's overview image and one error message per failure entry. A false return
                // means the load could not start, which is reported with the "locateRecipe"
                // suffix.
                if (!ViewModel.LoadRecipe((ViewModel, ex) => LoadRecipeImage(ViewModel.LoadedRecipeImage), recipe, false, (ViewModel, ex) => {
                    recipe.Images.GetOverviewImage()?.Let(it => LoadRecipeImage(it));

                    foreach (var arg in ex) {
                        var viewModel = arg.Error.First().Value;
                        DisplayErrorMessage(arg.Execution.Error, ex: viewModel);
                    }
                }))
                    DisplayErrorMessage(LocalizedString.ErrorGeneral + "\nlocateRecipe");

                // The entity check runs right after LoadRecipe returns. Without an entity,
                // RecipeEntityIsError is set, and its binding cancels the running scenarios when
                // the view model reports the change.
                if (ViewModel.CookSetupRecipeEntity != null)
                    SetupRecipeEntity(ViewModel.CookSetupRecipeEntity);
                else ViewModel.RecipeEntityIsError = true;
            }
            catch (Exception e) {
                // The spinner is stopped before the error is shown so it doesn't keep running over
                // a failed screen.
                ShowActivityIndicator(false);

                DisplayErrorMessage(e);
            }
        }

        private void ResetRecipe()
        {
            try {
                ShowActivityIndicator(false);

                RecipeImageView.Image = null;
                View.BackgroundColor = CustomColors.HomeBackgroundColor;
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Only an image with at least one available size is downloaded, from a URL built from its
        /// id; a null image or an empty size list shows the bundled placeholder at once.
        /// </summary>
        private void LoadRecipeImage(RecipeDatabaseClient.Models.Image image)
        {
            try {
                if (image != null && image.AvailableSizes != null && image.AvailableSizes.Count > 0) {
                    var imgUrl = FirebaseHandler.GetRecipeImageURL(image.Id);

                    // SDWebImage shows the placeholder while downloading and retries URLs that
                    // failed before; the completion handles both outcomes.
                    RecipeImageView.SetImage(imgUrl, UIImage.FromBundle(Constants.PLACEHOLDER_RECIPE_IMAGE_NAME), SDWebImageOptions.RetryFailed, (img, error, cacheType, imageUrl) => {
                        if (img is { }) {
                            RecipeImageView.WithoutAnimation(v => {
                                // On success, both height constraints take the image view's
                                // current height and the zero-height constraint is released, all
                                // without animation, so the image keeps the size it was laid out
                                // at.
                                ImageHeightCompactConstraint.Constant = RecipeImageView.Bounds.Height;
                                ImageHeightRegularConstraint.Constant = RecipeImageView.Bounds.Height;
                                ImageHeightZeroConstraint.Active = false;

                                View.LayoutIfNeeded();
                            });

                            InvokeOnMainThread(() => ShowActivityIndicator(false));
                        }
                        else {
                            // The spinner stops on failure as well, and the error description
                            // (possibly null) is shown under the image-loading title.
                            InvokeOnMainThread(() => ShowActivityIndicator(false));

                            DisplayErrorMessage(error?.Description, LocalizedString.ImageLoadingError);
                        }
                    });
                }
                else RecipeImageView.Image = UIImage.FromBundle(Constants.PLACEHOLDER_RECIPE_IMAGE_NAME);
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Hides the nutrition area and the feedback view while a cutting style is being chosen.
        /// </summary>
        private void HideContainersForCuttingStyleSelector()
        {
            try {
                NutriContainer.Hidden = true;
                FeedbackButton.Hidden = true;
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// tieTopConstraint selects which spacing constraint is switched: the cut-parameter spacing
        /// or the difficulty-to-persons spacing.
        /// </summary>
        private void ShowCuttingStyleSelector(bool visible, bool tieTopConstraint)
        {
            try {
                if (tieTopConstraint)
                    CutParameterVSpaceConstraint.Active = visible;
                else
                    DifficultyPersonVSpaceConstraint.Active = visible;

                // Hiding takes the background away before the collapse animates.
                if (!visible)
                    CuttingStyleSelectorBackgroundView.Hidden = !visible;

                UIView.Animate(0.4, 0,
                    UIViewAnimationOptions.CurveEaseInOut,
                    () => { View.LayoutIfNeeded(); },
                    delegate {
                        // Showing waits for the 0.4-second layout animation to finish before
                        // revealing the background, so it never appears over a half-expanded
                        // layout.
                        if (visible)
                            CuttingStyleSelectorBackgroundView.Hidden = !visible;
                    });
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Fills the entity-dependent parts of the screen. Categories, cutting styles, parameters,
        /// image and nutrition are rebuilt in that order, and the activity overlay is hidden only
        /// after all of them have run.
        /// </summary>
        private void SetupRecipeEntity(RecipeDatabaseClient.Models.RecipeEntity recipeEntity)
        {
            try {
                ParameterStackView.Distribution = UIStackViewDistribution.FillEqually;

                // Without a scaled portion size the default serving count is used, both for the
                // label and for the plus/minus limits below.
                var scaledServings = recipeEntity.PortionSizeScaled.IfPresentOrElse(x => x, () => Constants.RECIPE_SERVINGS_DEFAULT);

                // Builds the range text from the serving limits with the current count in
                // parentheses. With limits 1 and 10 and a count of 4, it reads "1-10 <persons> (4
                // <default>)" with the localized words filled in.
                RecipeTextLabel.Text = (Constants.RECIPE_SERVINGS_MIN) + "-" + (Constants.RECIPE_SERVINGS_MAX) + " " +
                                        (LocalizedString.PersonsLabel) + " (" + scaledServings + " " +
                                        (LocalizedString.DefaultLabel) + ")";
                RecipeLabel.Text = recipeEntity.GetTitle(Session.Instance.Language).DefaultText;

                // A missing origin text keeps the previous label and is reported under the
                // image-loading error title.
                if (ViewModel.OriginText != null)
                    OriginText.Text = ViewModel.OriginText;
                else
                    DisplayErrorMessage("Origin text is null", LocalizedString.ImageLoadingError);

                FavoriteImageView.Image = recipeEntity.IsFavorite ? UIImage.FromBundle(Constants.FAVORITES_ACTIVE_IMAGE_NAME) : UIImage.FromBundle(Constants.FAVORITES_INACTIVE_IMAGE_NAME);

                // Starts in the persons state; HandleAssistantMessage switches between this label
                // and the "enough for" label later.
                EnoughForLabel.Hidden = true;
                PersonsLabel.Hidden = false;

                EnoughForLabel.Alpha = 0;
                PersonsLabel.Alpha = 1;

                PersonsLabel.Text = scaledServings.ToString();

                // At the maximum only minus is enabled, and at the minimum only plus is.
                PersonsPlusButton.Enabled = scaledServings < Constants.RECIPE_SERVINGS_MAX;
                PersonsMinusButton.Enabled = scaledServings > Constants.RECIPE_SERVINGS_MIN;

                LoadCategories();
                LoadCuttingStyles();

                // Parameters come from the entity's STIC, falling back to the shared use case's
                // STIC. When no difficulty is found, only the duration is shown, centered, and the
                // note height takes the parameter row's current height.
                if (ViewModel.CookSetupRecipeEntity.Let(it => it.STIC?.Parameters((Session.Instance.Language, it)) ??
                                                              SetupRecipeEntityUseCase.INSTANCE.STIC?.
                                                              Parameters((Session.Instance.Language, it)))
                             ?.GetDifficulty() == null) {
                    DifficultyContainerView.Hidden = true;
                    DurationContainerView.Hidden = false;

                    DifficultyDurationContainerView.Alignment = UIStackViewAlignment.Center;
                    DifficultyDurationContainerView.Distribution = UIStackViewDistribution.FillEqually;

                    NoteContainerHeightConstraint.Constant = DifficultyDurationContainerView.Bounds.Size.Height;
                }
                else {
                    // With a difficulty, both views share the row and the note height constraint
                    // is reset to zero.
                    DifficultyContainerView.Hidden = false;
                    DurationContainerView.Hidden = false;

                    DifficultyDurationContainerView.Alignment = UIStackViewAlignment.Fill;
                    DifficultyDurationContainerView.Distribution = UIStackViewDistribution.FillEqually;

                    NoteContainerHeightConstraint.Constant = 0;
                }

                NoteContainer.Hidden = false;
                PersonNutriContainerView.Hidden = false;

                // The nutrition text is filled last, after the containers are shown and the image
                // load has started.
                SetupNutritionsContainer();
                LoadVisibleParameters();
                LoadRecipeImage(ViewModel.LoadedRecipeImage);
                SetupNutritionsContent(recipeEntity);

                ActivityContainerView.Hidden = true;
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Returns the entity part of the screen to its empty state. Categories and cutting styles
        /// end up empty because their loaders only add views when an entity is present.
        /// </summary>
        private void ResetRecipeEntity()
        {
            try {
                OriginText.Text = null;
                View.BackgroundColor = CustomColors.HomeBackgroundColor;

                ParameterStackView.Distribution = UIStackViewDistribution.FillEqually;

                RecipeTextLabel.Text = null;
                RecipeLabel.Text = null;
                OriginText.Text = null;

                NutriLabel.Text = LocalizedString.NutriLabel;

                FavoriteImageView.Image = null;

                EnoughForLabel.Text = LocalizedString.EnoughFor;
                EnoughForLabel.Hidden = false;

                PersonsLabel.Text = null;
                PersonsLabel.Hidden = true;

                NoteContainerHeightConstraint.Constant = 0;

                DifficultyContainerView.Hidden = true;
                DurationContainerView.Hidden = true;

                NoteContainer.Hidden = true;

                // Moves the categories back to their base offset, undoing any shift made by
                // InfoButtonTouchUpInside.
                CategoriesTopConstraint.Constant = CategoriesTopBaseRecipeConstraint.Constant;
                PersonNutriContainerView.Hidden = true;

                LoadCategories();
                LoadCuttingStyles();
                LoadVisibleParameters();

                NoteContainerTopConstraint.Constant = 0;
                NoteContainerHeightConstraint.Constant = 0;
                // The image is collapsed to zero height until a later image load releases the
                // constraint.
                ImageHeightZeroConstraint.Active = true;

                NutriUpDownImageView.Image = UIImage.FromBundle(Constants.NUTRI_UP_IMAGE_NAME);
                NutriContentTextView.Text = null;

                ParametersTrailingConstraint.Constant = 0;

                ShowActivityIndicator(false);

                ResetStackView(RecipeCategoriesStackView);
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Prefers the nutrition handler's own filled values. Otherwise the text is computed from
        /// the recipe, its portion size and its scaled portion size, and the text stays empty when
        /// the entity has no recipe.
        /// </summary>
        private void SetupNutritionsContent(RecipeDatabaseClient.Models.RecipeEntity recipeEntity)
        {
            try {
                NutriContentTextView.Text = null;

                if (ViewModel.HasFilledNutritionValues)
                    NutritionsHandler.Instance.FillText(NutriContentTextView);
                else {
                    var recipe = recipeEntity.GetRecipe();

                    if (recipe == null)
                        return;

                    var parameters = recipe.GetParameters((Session.Instance.Language, recipeEntity));
                    // Duration and difficulty are the first parameters that report IsValid when
                    // cast to their type; when none does, null is passed to FillText instead of a
                    // raw value.
                    var durationParameter = parameters.FirstOrDefault(it => (it as DurationParameter).IsValid());
                    var difficultyParameter = parameters.FirstOrDefault(it => (it as DifficultyParameter).IsValid());

                    NutritionsHandler.Instance.FillText(NutriContentTextView, recipe, servings: recipeEntity.PortionSize.Value,
                        adjustedServings: recipeEntity.PortionSizeScaled.Value,
                        duration: (durationParameter == null) ? (int?)null : (int?)(durationParameter as DurationParameter).RawValue,
                        difficulty: (difficultyParameter == null) ? (int?)null : (int?)(difficultyParameter as DifficultyParameter).RawValue);
                }
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Rebuilds the category stack. An empty fastest navigation path shows the Overview
        /// sections; a path containing the suggestions marker shows the Suggestions sections and
        /// renames the navigation item; any other path adds an empty category view.
        /// </summary>
        private void LoadCategories()
        {
            try {
                ResetStackView(RecipeCategoriesStackView);

                if (ViewModel.HasCookSetupRecipeEntity) {
                    var recipeCategoryView = RecipeCategoryView.Create();

                    if (string.IsNullOrEmpty(ViewModel.CookSetupRecipeEntity.NavigationPath?.GetFastestPath()))
                        AddSections(Category.Overview, ViewModel.CookSetupRecipeEntity.ProletarizedBaseRecipeCategory(Category.Overview, Session.Instance.Language), recipeCategoryView);
                    else if (ViewModel.CookSetupRecipeEntity.NavigationPath?.GetFastestPath().Contains(SectionHelper.SUGGESTIONS) == true) {
                        // Only the suggestions path sets the navigation title to the entity's
                        // title.
                        AddSections(Category.Suggestions, ViewModel.CookSetupRecipeEntity.ProletarizedBaseRecipeCategory(Category.Suggestions, Session.Instance.Language), recipeCategoryView);
                        NavigationItem.Title = ViewModel.CookSetupRecipeEntity.GetTitle(Session.Instance.Language).DefaultText;
                    }

                    // The category view is added whenever an entity exists, even when no sections
                    // were added to it.
                    RecipeCategoriesStackView.AddContentToStackView(recipeCategoryView);
                }
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Clears both stacks and, when an entity exists, fills the cookware chooser and the
        /// cutting-style row.
        /// </summary>
        private void LoadCuttingStyles()
        {
            try {
                ResetStackView(CookwareStackView);
                ResetStackView(CuttingStyleSelectorStackView);

                if (ViewModel.HasCookSetupRecipeEntity) {
                    var cookwareChooser = CookwareChooser.Create();

                    // The cookware list depends on the entity's current cutting style, so it has
                    // to be rebuilt after the style changes.
                    cookwareChooser.AddRange(ViewModel.CookSetupRecipeEntity.GetRecipe().StaticInverseCookware(ViewModel.CookSetupRecipeEntity.CuttingStyle));
                    cookwareChooser.SelectedCookwareSetHandler = ViewModel.HandleSelectedCookwareSet;

                    CookwareStackView.AddContentToStackView(cookwareChooser);


                    var cuttingStyleRow = CuttingStyleRow.Create();

                    // The same CuttingStyleSelected handler is attached to every new row;
                    // ResetCuttingStyleRowHandlers detaches it.
                    cuttingStyleRow.AddRange(SetupRecipeEntityUseCase.INSTANCE.IngredientCuttingStyles);
                    cuttingStyleRow.CuttingStyleSelected += CuttingStyleRowCuttingStyleSelected;

                    // The selector background starts hidden; ShowCuttingStyleSelector reveals it.
                    CuttingStyleSelectorBackgroundView.Hidden = true;

                    // Row items are wrapped to at most RECIPE_CUTTING_STYLE_MAX_ITEMS_PER_LINE per
                    // line.
                    CuttingStyleSelectorStackView.AddContentToStackView(cuttingStyleRow, Constants.RECIPE_CUTTING_STYLE_MAX_ITEMS_PER_LINE);
                }
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Switches the parameter area between an image-less state and a normal state, then
        /// rebuilds the parameter columns from the entity's visible parameters.
        /// </summary>
        private void LoadVisibleParameters()
        {
            try {
                // The condition is true only for an image with an empty size list. A null image
                // gives null, which falls back to false and takes the normal branch.
                if (!ViewModel.LoadedRecipeImage?.AvailableSizes.Any() ?? false) {
                    PersonNutriContainerView.Hidden = true;
                    ParameterStackView.Hidden = true;

                    // The image-less state uses a grey nutrition background bordered in the recipe
                    // color, collapses the note and disables the info and favorite buttons.
                    NutriContainer.BackgroundColor = UIColor.FromRGB(210, 210, 210);
                    NutriImageBorderView.BackgroundColor = ViewModel.RecipeColor;

                    CategoriesTopConstraint.Constant = CategoriesTopBaseRecipeConstraint.Constant;

                    NoteContainerTopConstraint.Constant = 0;
                    NoteContainerHeightConstraint.Constant = 0;

                    InfoButton.Enabled = false;
                    FavoriteButton.Enabled = false;
                }
                else {
                    PersonNutriContainerView.Hidden = false;
                    ParameterStackView.Hidden = false;

                    NutriContainer.BackgroundColor = UIColor.FromRGB(241, 244, 244);
                    NutriImageBorderView.BackgroundColor = UIColor.White;

                    InfoButton.Enabled = true;
                    FavoriteButton.Enabled = true;
                }

                // Cleared in both cases before any columns are added.
                ResetStackView(ParameterStackView);

                // The same STIC lookup as in SetupRecipeEntity, evaluated again for each use.
                // Columns are built only when the lookup returns parameters and at least one of
                // them is visible.
                if (ViewModel.CookSetupRecipeEntity.Let(it => it.STIC?.Parameters((Session.Instance.Language, it)) ??
                                                              SetupRecipeEntityUseCase.INSTANCE.STIC?.
                                                              Parameters((Session.Instance.Language, it))) is { } &&
                    ViewModel.CookSetupRecipeEntity.Let(it => it.STIC?.Parameters((Session.Instance.Language, it)) ??
                                                              SetupRecipeEntityUseCase.INSTANCE.STIC?.
                                                              Parameters((Session.Instance.Language, it))).GetVisibleParameters().Any()) {
                    var cols = 0;

                    // Paths containing "recommendations" or "basics" hide the parameter row
                    // altogether.
                    if (ViewModel.CookSetupRecipeEntity.NavigationPath?.GetFastestPath().Contains("recommendations") == true ||
                        ViewModel.CookSetupRecipeEntity.NavigationPath?.GetFastestPath().Contains("basics") == true) {
                        ParameterStackView.Hidden = true;
                    }
                    else {
                        // One column is counted for each of expected yield, yield description and
                        // difficulty that has text, giving 0 to 3. With none, cols stays 0, the
                        // helper adds nothing, and the stack is left empty after the reset above.
                        if (ViewModel.CookSetupRecipeEntity.Let(it => it.STIC?.Parameters((Session.Instance.Language, it)) ??
                                                                      SetupRecipeEntityUseCase.INSTANCE.STIC?.
                                                                      Parameters((Session.Instance.Language, it)))
                                    ?.GetExpectedYield()?.DefaultText != null) {
                            cols++;
                        }
                        if (ViewModel.CookSetupRecipeEntity.Let(it => it.STIC?.Parameters((Session.Instance.Language, it)) ??
                                                                      SetupRecipeEntityUseCase.INSTANCE.STIC?.
                                                                      Parameters((Session.Instance.Language, it)))
                                   ?.GetYieldDescription()?.DefaultText != null) {
                            cols++;
                        };
                        if (ViewModel.CookSetupRecipeEntity.Let(it => it.STIC?.Parameters((Session.Instance.Language, it)) ??
                                                                      SetupRecipeEntityUseCase.INSTANCE.STIC?.
                                                                      Parameters((Session.Instance.Language, it)))
                                        ?.GetDifficulty()?.DefaultText != null) {
                            cols++;
                        };

                        ParameterStackView.Distribution = UIStackViewDistribution.FillEqually;

                        LoadVisibleKeyValuesIntoStackView(ViewModel.CookSetupRecipeEntity.Let(it => it.STIC?.Parameters((Session.Instance.Language, it)) ??
                                                                                                    SetupRecipeEntityUseCase.INSTANCE.STIC?.
                                                                                                    Parameters((Session.Instance.Language, it))).GetVisibleParameters(), ParameterStackView, cols);
                    }
                }
                else ParameterStackView.Hidden = true;
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        private void ResetButtonHandlers()
        {
            try {

            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Detaches the handler that LoadCuttingStyles attaches. It only finds rows that are still
        /// direct subviews of the selector stack, so it has to run before ResetStackView clears
        /// that stack.
        /// </summary>
        private void ResetCuttingStyleRowHandlers()
        {
            try {
                foreach (var view in CuttingStyleSelectorStackView.Subviews) {
                    if (view is CuttingStyleRow cuttingStyleRow)
                        cuttingStyleRow.CuttingStyleSelected -= CuttingStyleRowCuttingStyleSelected;
                }
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }
        #endregion

        #region Setup UIElements
        /// <summary>
        /// A null list adds nothing. AddSection catches its own failures, so one bad section
        /// doesn't stop the rest.
        /// </summary>
        private void AddSections(Category category, List<Section> sections, RecipeCategoryView recipeCategoryView, bool forceUseEnumerator = false)
        {
            try {
                if (sections == null)
                    return;

                for (var i = 0; sections.Count > i; i++)
                    AddSection(category, recipeCategoryView, sections[i], forceUseEnumerator: forceUseEnumerator);
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Builds one section view and appends it to the category view. Null, hidden and
        /// not-visible sections are skipped entirely.
        /// </summary>
        private void AddSection(Category category, RecipeCategoryView recipeCategoryView, Section section, bool forceUseEnumerator = false)
        {
            try {
                if (section == null || section.Hidden || !section.ShouldBeVisible)
                    return;

                var sectionView = SectionView.Create();

                // A forced enumerator numbers entries with letters. Otherwise Preparation starts
                // one row after SectionContentRowIndex, three other categories use
                // SectionEnumerationRowIndex, and the remaining categories are not numbered.
                if (forceUseEnumerator)
                    sectionView.EnumerationStyle = EnumerationStyle.Letter;
                else {
                    if (category == Category.Preparation)
                        sectionView.EnumerateEntries(SectionHelper.SectionContentRowIndex + 1);
                    else if (category == Category.MealPlanning || category == Category.PreparationIdeas || category == Category.Additives)
                        sectionView.EnumerateEntries(SectionHelper.SectionEnumerationRowIndex);
                }

                sectionView.Title = section.Title?.DefaultText;
                // A section without a title keeps its content but hides the section view itself.
                sectionView.Hidden = section.Title == null;

                // ExtensionType is a string compared with the enum name. TABLE sections show an
                // ingredient table fed by the content rows' ingredient ids instead of text rows.
                if (section.ExtensionType == Section.SectionExtensionType.TABLE.ToString()) {
                    var tableStub = TableStub.Create();

                    tableStub.Delegate = new TableViewDelegate(tableStub);
                    tableStub.DataSource = new IIngredientsDataSource(new TableStubConfigurator().GetFilterEntry(UnitedRecipeDataDownloader.Instance.IngredientsExtensionList),
                    UnitedRecipeDataDownloader.Instance.DefaultLanguageList, section.ContentRows.Select(x => { return x.IngredientID; }).ToList());

                    sectionView.Container.AddArrangedSubview(tableStub);
                    // The table is reloaded once its delegate, data source and place in the
                    // section are set.
                    tableStub.ReloadData();
                }
                else AddEntriesToSection(category, section, sectionView.Container, forceUseEnumerator);

                recipeCategoryView.Container.AddArrangedSubview(sectionView);
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Renders each row of a section in order: key values, hint, pick-list key values, then the
        /// row content as an assistant button, a tappable base-recipe label or plain white text.
        /// </summary>
        private void AddEntriesToSection(Category category, Section section, UIStackView sectionStackView, bool forceUseEnumerator = false)
        {
            try {
                foreach (var row in section.ContentRows) {
                    AddKeyValuesToSection(row.GetKeyValues(), sectionStackView);
                    AddHintToSection(row.Hint?.DefaultText, sectionStackView);

                    // Pick-list values are added only for rows with content, keyed by that
                    // content's text.
                    if (row.Content is {})
                        AddKeyValuesToSection(row.GetContentRowPickListKeyValues(row.Content.DefaultText), sectionStackView);

                    // A cook-setup row's current text wins over the content's default text.
                    var contentText = (row.Content as CookSetupContentRow)?.CurrentText?.DefaultText ?? row.Content?.DefaultText;

                    // Empty or hidden content skips only the content part; the key values and hint
                    // above have already been added for this row.
                    if (string.IsNullOrEmpty(contentText) || row.Content is CookSetupContentRow csr && csr.Hidden) {
                        continue;
                    }

                    // Timer rows become cook-assistant buttons, which need the loaded entity to
                    // build their scenario; without it an error is shown instead.
                    if (row.Content is CookSetupTimerContentRow timerRow) {
                        if (ViewModel.CookSetupRecipeEntity != null) {
                            AddCookAssistantButton(sectionStackView, CookingScenarioFactory.FromTimerContentRow(timerRow, ViewModel.CookSetupRecipeEntity));
                        }
                        else
                            DisplayErrorMessage(LocalizedString.TimerNotPossible, LocalizedString.TimerNotPossible);
                    }
                    else if (row.Content is CookSetupBaseRecipe || (ViewModel.CookSetupRecipeEntity?.NavigationPath?.GetFastestPath().Contains(SectionHelper.PREPARATION_IDEAS) == true)) {
                        // Base-recipe rows, and every row on a preparation-ideas path, get a
                        // multi-line label that opens an info view when tapped.
                        var contentTextLabel = new UILabel {
                            Lines = 0,
                            Font = UIFont.FromName(Constants.RECIPE_FONT, Constants.RECIPE_CONTENT_SIZE),
                            UserInteractionEnabled = true,
                            TranslatesAutoresizingMaskIntoConstraints = false
                        };

                        sectionStackView.AddContentToStackView(contentTextLabel);

                        object css = null;

                        if (row.Content is CookSetupBaseRecipe csbr)
                            css = csbr;
                        else {
                            var sectionName = ViewModel.CookSetupRecipeEntity.NavigationPath?.GetFastestPath();
                            var nextSection = category.ToString().ToLower() + ">" + section.Header.GetOriginalString().ToLower();
                            var localRow = row;

                            // Rows that are not base recipes get a synthetic base recipe whose
                            // path ends in ">header". For a path "a>b", category Preparation and a
                            // header whose original string is "Tips", row 0 gives
                            // "a>b>preparation>tips>0>header" and row 3 gives "a>b>3>header".
                            css = new CookSetupBaseRecipe(section, new Row(new Header(0, new Text(), null, new Text()), new Text(), new Text(), "", ""), LocalizedString.ToAll, sectionName + (row.ID == 0 ? ">" + nextSection : "") + ">" + localRow.ID + ">header");
                        }

                        if (css is CookSetupBaseRecipe cookSetupBaseRecipe)
                        {
                            // On a suggestions path the idea's pick-list values are added below
                            // the label, which is already in the stack.
                            if (ViewModel.CookSetupRecipeEntity.NavigationPath?.GetFastestPath().Contains(SectionHelper.SUGGESTIONS) == true)
                                AddKeyValuesToSection(cookSetupBaseRecipe.GetPreparationIdeaRowPickListKeyValues(contentText), sectionStackView);

                            // The label shows the base recipe's current text as HTML in the recipe
                            // color, not contentText.
                            contentTextLabel.AttributedText = (cookSetupBaseRecipe.CurrentText?.DefaultText).GetHtmlAttributedString(LocalizedString.ToAll, ViewModel.RecipeColor, CuttingStyle.Diced);

                            // Each tap creates and presents a new info controller for this row;
                            // its base-recipe stack is updated after the present call.
                            contentTextLabel.AddGestureRecognizer(new UITapGestureRecognizer(delegate {
                                var infoVc = InfoViewController.Create(contentText ?? section.ContentRows.FragmentText(), cookSetupBaseRecipe);

                                PresentViewController(infoVc, true, null);
                                infoVc.UpdateBaseRecipeStackView();
                            }));
                        }
                    }
                    else {
                        sectionStackView.AddContentToStackView(new UILabel {
                            Lines = 0,
                            Font = UIFont.FromName(Constants.RECIPE_FONT, Constants.RECIPE_CONTENT_SIZE),
                            TextColor = UIColor.White,
                            Text = contentText,
                            TranslatesAutoresizingMaskIntoConstraints = false
                        });
                    }
                }

                // INGREDIENT sections end with a recipe-origin block between two spacers. This
                // happens only when an origin item exists, the path contains the preparation
                // category or suggestions marker, and it is not a preparation-ideas main category
                // whose founding id equals this entity's id.
                if (section.ExtensionType == Section.SectionExtensionType.INGREDIENT.ToString()) {
                    var recipeOriginItem = RecipeOriginTransfer.Instance.Let(it => it?.TryRead(ViewModel.CookSetupRecipeEntity?.UserId, ViewModel.CookSetupRecipeEntity?.Id));

                    if (recipeOriginItem != null &&
                        !(ViewModel.IsPreparationIdeasOnMainCategory && recipeOriginItem.FoundingRecipeCrudId == ViewModel.CookSetupRecipeEntity.Id) &&
                        ViewModel.CookSetupRecipeEntity.Let(it => it.NavigationPath?.GetFastestPath().Contains(PickListRowHelper.SECTION_PREPARATION_CATEGORY) == true ||
                                                                  it.NavigationPath?.GetFastestPath().Contains(SectionHelper.SUGGESTIONS) == true))
                    {
                        AddSpacer(sectionStackView);
                        AddRecipeOriginToStackView(sectionStackView);
                        AddSpacer(sectionStackView);
                    }
                }
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// A single pair is shown as one full-width HTML text view. Any other count goes into a
        /// horizontal two-column stack; an empty list still adds that stack, and the helper leaves
        /// it empty.
        /// </summary>
        private void AddKeyValuesToSection(List<VisibleKeyValue> list, UIStackView sectionStackView, List<Parameter> parameters = null)
        {
            try {
                // Display key values in one row if exactly one key value pair is present
                if (list.Count == 1) {
                    var keyValue = new UITextView {
                        TranslatesAutoresizingMaskIntoConstraints = false,
                        Font = UIFont.FromName(Constants.RECIPE_FONT, Constants.RECIPE_CONTENT_SIZE),
                        BackgroundColor = UIColor.Clear,
                        TextColor = UIColor.White,
                        TextContainerInset = UIEdgeInsets.Zero,
                        TextContainer = {
                            LineFragmentPadding = 0,
                            LineBreakMode = UILineBreakMode.WordWrap
                        },
                        TextAlignment = UITextAlignment.Left,
                        Selectable = false,
                        ScrollEnabled = false,
                        DataDetectorTypes = UIDataDetectorType.None,
                        AttributedText = list?.FirstOrDefault()?.KeyValue?.DefaultText.GetHtmlAttributedString(textColor: "white", fontSize: Constants.RECIPE_CONTENT_SIZE)
                    };

                    sectionStackView.AddContentToStackView(keyValue);
                }
                else {
                    // FillEqually gives both columns the same width whatever their content.
                    var keyValueStackView = new UIStackView();

                    keyValueStackView.Axis = UILayoutConstraintAxis.Horizontal;
                    keyValueStackView.Alignment = UIStackViewAlignment.Top;
                    keyValueStackView.Distribution = UIStackViewDistribution.FillEqually;

                    sectionStackView.AddContentToStackView(keyValueStackView);

                    LoadVisibleKeyValuesIntoStackView(list, keyValueStackView, 2, parameters);
                }
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Only a null hint is skipped; an empty string still adds an empty label.
        /// </summary>
        private void AddHintToSection(string hint, UIStackView sectionStackView)
        {
            try {
                if (hint != null) {
                    var rowHintLabel = new UILabel {
                        Lines = 0,
                        Font = UIFont.FromName(Constants.RECIPE_FONT, Constants.RECIPE_HINT_SIZE),
                        TextColor = UIColor.White,
                        TranslatesAutoresizingMaskIntoConstraints = false
                    };
                    rowHintLabel.Text = hint;

                    sectionStackView.AddContentToStackView(rowHintLabel);
                }
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Adds the origin view and wires its item-selected handler to open the founding recipe.
        /// Nothing is added without an origin item and an origin string.
        /// </summary>
        private void AddRecipeOriginToStackView(UIStackView stackView)
        {
            try {
                var recipeOriginItem = RecipeOriginTransfer.Instance.TryRead(ViewModel.CookSetupRecipeEntity?.UserId, ViewModel.CookSetupRecipeEntity?.Id);

                if (recipeOriginItem != null && ViewModel.RecipeOriginString != null) {
                    // Waits on the task's Result, so loading the founding entity runs
                    // synchronously on the calling thread.
                    var foundingEntity = recipeOriginItem.FoundingRecipeCrudId.Let(it => Session.Instance.TryLoadRecipeEntity(recipeEntityCrudId: it).Result) as RecipeEntity;

                    var recipeOriginStackView = RecipeEntryOriginView.Create();
                    recipeOriginStackView.Title = ViewModel.RecipeOriginString.DefaultText;

                    stackView.AddContentToStackView(recipeOriginStackView);

                    // The scan info built from the founding entity receives additional information
                    // before its selection handler is attached.
                    RecipeScannInfoForJustRecipe.From(foundingEntity).
                        Let(it => RecipeScannInfoForJustRecipe.AddAdditionalInformation(it)).
                        Let(it => it.ItemSelectedHandler = (item, _) => {
                            InvokeOnMainThread(() => {
                                // Selecting the item first loads the founding recipe in this
                                // controller, then, on the main thread once that task finishes,
                                // shows it on the home navigation stack.
                                TryLoadRecipeForRecipeEntity(foundingEntity).
                                    Let(it => it.ContinueWith(task => InvokeOnMainThread(() => {
                                        UIView.Animate(0.4, delegate {

                                            var navController = BrileRia.iOS.UserInterface.Home.VisibleRecipesPageViewController.SharedInstance.NewRecipeNavigationController;

                                            var homePageVC = navController.ViewControllers.First();
                                            // A visible recipe controller under the home page is
                                            // reused for the founding recipe.
                                            var visibleChildVC = homePageVC.GetVisibleChildVCFromType(typeof(RecipeViewController));

                                            (visibleChildVC as RecipeViewController)?.TryLoadRecipeForRecipeEntity(foundingEntity);

                                            // Otherwise a new controller is created, titled from
                                            // the selected item, and set as the only screen above
                                            // the home page without animation.
                                            if (visibleChildVC == null) {
                                                visibleChildVC = RecipeViewController.Create();

                                                visibleChildVC.NavigationItem.Title = item.Item.Title;

                                                (visibleChildVC as RecipeViewController)?.TryLoadRecipeForRecipeEntity(foundingEntity);

                                                homePageVC.GetVisibleChildVCFromType(typeof(DynamicHomeViewController)).NavigationController.SetViewControllers(new UIViewController[] { homePageVC, visibleChildVC }, false);
                                            }
                                            navController?.HideMoreButtonView();
                                        });
                                    })));
                            });
                        });
                }
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// The height is applied as the font size of an empty label; 10 by default.
        /// </summary>
        private void AddSpacer(UIStackView stackView, int height = 10)
        {
            try {
                stackView.AddContentToStackView(new UILabel {
                    Font = UIFont.FromName(Constants.RECIPE_FONT, height),
                    TranslatesAutoresizingMaskIntoConstraints = false
                });
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Adds a cook-assistant button for CookScenario or ThreeStageCookScenario; other scenario
        /// types add nothing. The local function runs on tap to set up the circular assistant view
        /// and the matching shared assistant.
        /// </summary>
        private void AddCookAssistantButton(UIStackView stackView, AbstractScenario scenario)
        {
            try {
                void circularAssistantViewVisibility(AssistantViewType assistantViewType) {
                    // With more than one job, the time steps are the jobs' step sizes and the
                    // targets are sums. Steps 60 and 120, prepare 300 and 0, cook 600 and 900 give
                    // steps [60, 120], prepare 300 and cook 1500.
                    if (scenario.Jobs.Count > 1) {
                        scenario.Jobs.Select(it => it.StepSizeS).ToList().Let(steps => {
                            CircularAssistantView.Instance.AssistantViewType = assistantViewType;

                            CircularAssistantView.Instance.TimeSteps = new TimeSteps(steps);
                            CircularAssistantView.Instance.TimeSteps.TargetPrepareTimeS = scenario.Jobs.Sum(it => it.PrepareDurationS);
                            CircularAssistantView.Instance.TimeSteps.TargetCookTimeS = scenario.Jobs.Sum(it => it.CookDurationS);

                            CircularAssistantView.Instance.Hidden = false;
                            CircularAssistantView.Instance.ResetLayout();

                            switch (assistantViewType) {
                                // This branch only stores the recipe data on the shared assistant,
                                // without calling StartHotplateScenario as the single-job branch
                                // does.
                                case AssistantViewType.COOK: {
                                    JustCook.SharedInstance.RecipeSize = ViewModel.CookSetupRecipeEntity.PortionSizeScaled;
                                    JustCook.SharedInstance.RecipeId = ViewModel.CookSetupRecipeEntity.Id;
                                    JustCook.SharedInstance.RecipeTitle = ViewModel.CookSetupRecipeEntity.GetTitle(Session.Instance.Language).DefaultText;
                                    JustCook.SharedInstance.Hint = CustomizationHint.TemperatureMeasurement;
                                    JustCook.SharedInstance.RecipeFoundingId = ViewModel.CookSetupRecipeEntity.FoundingRecipeId;
                                    JustCook.SharedInstance.EntireRecipeCategoryLogo = ViewModel.CookSetupRecipeEntity.EntireRecipeCategoryLogo();
                                    break;
                                }
                                case AssistantViewType.THREE_STAGE_COOK: {
                                    SteamingAssistant.Instance.RecipeSize = ViewModel.CookSetupRecipeEntity.PortionSizeScaled;
                                    SteamingAssistant.Instance.RecipeId = ViewModel.CookSetupRecipeEntity.Id;
                                    SteamingAssistant.Instance.RecipeTitle = ViewModel.CookSetupRecipeEntity.GetTitle(Session.Instance.Language).DefaultText;
                                    SteamingAssistant.Instance.Hint = CustomizationHint.TemperatureMeasurement;
                                    SteamingAssistant.Instance.RecipeFoundingId = ViewModel.CookSetupRecipeEntity.FoundingRecipeId;
                                    SteamingAssistant.Instance.EntireRecipeCategoryLogo = ViewModel.CookSetupRecipeEntity.EntireRecipeCategoryLogo();
                                    // Only the three-stage assistant listens on stages.
                                    SteamingAssistant.Instance.ListenOnStages();
                                break;
                                }
                            }

                            // Favorite taps on the circular view are listened to only for a
                            // logged-in session.
                            if (Session.Instance.LoggedIn)
                                CircularAssistantView.Instance.ListenOnFavoriteTaps();
                        });
                    }
                    else
                        scenario.Jobs.FirstOrNone().IfHasValue(job => {
                            // With a single job, its one step becomes the time steps and the job
                            // is started on the shared assistant together with the recipe's size,
                            // id, title, founding id and category logo.
                            CircularAssistantView.Instance.AssistantViewType = assistantViewType;

                            CircularAssistantView.Instance.TimeSteps = new TimeSteps(new List<int> { job.StepSizeS });
                            CircularAssistantView.Instance.Hidden = false;

                            CircularAssistantView.Instance.ResetLayout();

                            switch (assistantViewType) {
                                case AssistantViewType.COOK: {
                                    JustCook.SharedInstance.StartHotplateScenario(job, ViewModel.CookSetupRecipeEntity.PortionSizeScaled,
                                        ViewModel.CookSetupRecipeEntity.Id, ViewModel.CookSetupRecipeEntity.GetTitle(Session.Instance.Language).DefaultText, CustomizationHint.TemperatureMeasurement,
                                        ViewModel.CookSetupRecipeEntity.FoundingRecipeId, ViewModel.CookSetupRecipeEntity.EntireRecipeCategoryLogo());
                            
                                    break;
                                }
                                case AssistantViewType.THREE_STAGE_COOK: {
                                    SteamingAssistant.Instance.StartHotplateScenario(job, ViewModel.CookSetupRecipeEntity.PortionSizeScaled,
                                        ViewModel.CookSetupRecipeEntity.Id, ViewModel.CookSetupRecipeEntity.GetTitle(Session.Instance.Language).DefaultText, CustomizationHint.TemperatureMeasurement,
                                        ViewModel.CookSetupRecipeEntity.FoundingRecipeId, ViewModel.CookSetupRecipeEntity.EntireRecipeCategoryLogo());

                                    SteamingAssistant.Instance.ListenOnStages();
                                    break;
                                }
                            }

                            if (Session.Instance.LoggedIn)
                                CircularAssistantView.Instance.ListenOnFavoriteTaps();
                        });
                }
            
                // Both button kinds share the styling and the TouchDown highlight, and differ only
                // in what TouchUpInside starts.
                if (scenario is CookScenario) {
                    var button = new UIButton { TranslatesAutoresizingMaskIntoConstraints = false };
                    var backgroundAccentColor = PortableColor.FromColorType(Core.ColorTypes.RecipeAccent);
                    var backgroundHighlightColor = PortableColor.FromColorType(Core.ColorTypes.RecipeHighlight);

                    StyleCookAssistantButton(button, backgroundAccentColor);

                    #region EventHandler
                    // TouchDown switches to the highlight color, and TouchUpInside switches back
                    // to the accent color.
                    button.TouchDown += delegate {
                        StyleCookAssistantButton(button, backgroundHighlightColor);
                    };

                    button.TouchUpInside += delegate {
                        StyleCookAssistantButton(button, backgroundAccentColor);
                    
                        // Notification permission is requested before the assistant starts, and
                        // the oven pre-heating notification is cancelled after it is set up.
                        NotificationManager.Instance.CreateNotificationPermission();
                        ViewModel.FireAssistantService.SetFavoriteEnabled(false);

                        circularAssistantViewVisibility(AssistantViewType.COOK);
                        NotificationManager.Instance.CancelNotification(NotificationType.OVEN_PRE_HEATING.Type);

                        Home.VisibleRecipesPageViewController.SharedInstance.GetVisibleChildVCFromType(typeof(DynamicHomeViewController))?.
                            Let(it => it as DynamicHomeViewController)?.ListenOnRecipeFavoriteIconTaps();
                    };
                    #endregion

                    stackView.AddContentToStackView(button);
                }
                else if (scenario is ThreeStageCookScenario threeStageCookScenario) {
                    var button = new UIButton { TranslatesAutoresizingMaskIntoConstraints = false };
                    var backgroundAccentColor = PortableColor.FromColorType(Core.ColorTypes.RecipeAccent);
                    var backgroundHighlightColor = PortableColor.FromColorType(Core.ColorTypes.RecipeHighlight);

                    StyleCookAssistantButton(button, backgroundAccentColor);

                    #region EventHandler
                    button.TouchDown += delegate {
                        StyleCookAssistantButton(button, backgroundHighlightColor);
                    };

                    button.TouchUpInside += delegate {
                        StyleCookAssistantButton(button, backgroundAccentColor);

                        ViewModel.SteamingAssistantService.SetFavoriteEnabled(false);

                        circularAssistantViewVisibility(AssistantViewType.THREE_STAGE_COOK);
                        NotificationManager.Instance.CancelNotification(NotificationType.OVEN_PRE_HEATING.Type);

                        // Each of the session's current three-stage hob assistants also receives
                        // the scenario's stage.
                        Session.Instance.CurrentThreeStageCookHobAssistants.Each(it => it.AddStage(threeStageCookScenario.ThreeStage));

                        Home.VisibleRecipesPageViewController.SharedInstance.GetVisibleChildVCFromType(typeof(DynamicHomeViewController))?.
                            Let(it => it as DynamicHomeViewController)?.ListenOnRecipeFavoriteIconTaps();
                    };
                    #endregion

                    stackView.AddContentToStackView(button);
                }
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Sets the title, white text and a rounded border and fill in the given color. The title
        /// depends on whether the view model reports the recipe as reorderable.
        /// </summary>
        private void StyleCookAssistantButton(UIButton button, PortableColor color)
        {
            try {
                var stringFrom = ViewModel.IsReorderable ? LocalizedString.CookAssistantDoOtherRecipeNow : LocalizedString.CookAssistantDoNow;

                button.SetTitle(stringFrom, UIControlState.Normal);
                button.SetTitleColor(UIColor.White, UIControlState.Normal);
                button.SetTitle(stringFrom, UIControlState.Normal);
                button.SetTitleColor(UIColor.White, UIControlState.Highlighted);
                button.TitleLabel.Font = UIFont.FromName(Constants.RECIPE_FONT, Constants.RECIPE_CONTENT_SIZE);

                // Border and background use the same color, so the border only shows as part of
                // the fill.
                button.Layer.BorderColor = color.ToColor().CGColor;
                button.Layer.BorderWidth = 1;
                button.BackgroundColor = color.ToColor();         
                button.Layer.CornerRadius = 18;
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }

        /// <summary>
        /// Each call adds another tap recognizer to the origin container.
        /// </summary>
        private void AddFeedbackButton()
        {
            try {
                var recipeEntityCrudId = FeedbackButton.GetViewController().GetAncestor<DynamicHomeViewController>()?.NavigationParameter as Guid?;

                // The origin item is looked up by the entity id first, then by the Guid navigation
                // parameter of the nearest DynamicHomeViewController ancestor. It is read once
                // here, not on each tap.
                var recipeOriginItem = RecipeOriginTransfer.Instance.Let(it => it?.TryRead(ViewModel.CookSetupRecipeEntity?.UserId, ViewModel.CookSetupRecipeEntity?.Id) ??
                                                                               it?.TryRead(ViewModel.CookSetupRecipeEntity?.UserId, recipeEntityCrudId));

                FeedbackOriginContainer.AddGestureRecognizer(new UITapGestureRecognizer(delegate {
                    UserInterface.Recipe.EntryOfOrigin.SuggestionViewController.Create(recipeOriginItem,
                                                                                       ViewModel.CookSetupRecipeEntity).
                    Let(it => PresentViewController(it, true, null));
                }));
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Presents the feedback flow for the current entity over the full screen.
        /// </summary>
        private void RecipeFeedbackButtonTouchUpInside(object sender, EventArgs e)
        {
            try {
                var feedbackModuleVC = FeedbackModuleNavigationController.Create(RecipeFeedbackViewController.Create(ViewModel.CookSetupRecipeEntity),
                    ViewModel.CookSetupRecipeEntity);

                feedbackModuleVC.ModalPresentationStyle = UIModalPresentationStyle.OverFullScreen;

                PresentViewController(feedbackModuleVC, true, null);
            }
            catch (Exception ex) { DisplayErrorMessage(ex); }
        }

        private void CookAssistantButtonTouchUpInside(object sender, EventArgs e)
        {
            try {
                // The pan recognizer is new and attached to no view; it only carries state to and
                // from the tab bar's pan handler.
                var temp = new UIPanGestureRecognizer();

                if (TabBarController is IStemViewController stemVC) {
                    stemVC.MainTabBar.HandleCircularAssistantPan(temp);

                    // The assistant view moves only when the handler leaves the recognizer in the
                    // Ended state; the translation is measured in the main tab bar.
                    if (temp.State == UIGestureRecognizerState.Ended) {
                        temp.TranslationInView(stemVC.MainTabBar).Let(it => CircularAssistantView.Instance.MovePoint = it);
                        CircularAssistantView.Instance.AnimateAssistantView(CircularAssistantView.Instance.MovePoint);
                    }
                }
            }
            catch (Exception ex) { DisplayErrorMessage(ex); }
        }

        /// <summary>
        /// Collapses the selector and hides the nutrition and feedback views before handing the
        /// chosen style to the view model. The spacing constraint that collapses depends on whether
        /// the path contains the cutting-styles section.
        /// </summary>
        private void CuttingStyleRowCuttingStyleSelected(object sender, CookSetupBaseRecipe e)
        {
            try {
                HideContainersForCuttingStyleSelector();
                ShowCuttingStyleSelector(false, ViewModel.CookSetupRecipeEntity.NavigationPath?.GetFastestPath().Contains(PickListRowHelper.SECTION_CUTTING_STYLES) == true);

                ViewModel.HandleSelectedCuttingStyle(e.CuttingStyle);
            }
            catch (Exception ex) { DisplayErrorMessage(ex); }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Distributes key/value pairs over cols vertical columns added to stackView. Nothing is
        /// added for a null or empty list or fewer than one column.
        /// </summary>
        private void LoadVisibleKeyValuesIntoStackView(List<VisibleKeyValue> list, UIStackView stackView, int cols, List<Parameter> parameters = null)
        {
            try {
                if (list == null || list.Count < 1)
                    return;

                // Also protects Aggregate below, which throws on an empty array.
                if (cols < 1)
                    return;

                var parameterStackViews = new UIStackView[cols];

                for (var i = 0; i < cols; i++) {
                    parameterStackViews[i] = new UIStackView();

                    parameterStackViews[i].Axis = UILayoutConstraintAxis.Vertical;
                    parameterStackViews[i].Alignment = UIStackViewAlignment.Top;
                    parameterStackViews[i].Distribution = UIStackViewDistribution.Fill;
                    parameterStackViews[i].Spacing = 16;

                    stackView.AddContentToStackView(parameterStackViews[i]);
                }

                for (var i = 0; i < list.Count; i++) {
                    var currentParameter = list[i];
                    // parameter is null whenever no parameters list is passed in; otherwise it is
                    // the entry whose key id matches.
                    var parameter = parameters?.FirstOrDefault(param => param.Key.ID == currentParameter.Key.ID);
                    var unitText = UnitFormatter.Format(parameter, "-");

                    // A non-empty unit is shown in brackets after the key unless the parameter is
                    // a timer, for example "Weight [g]".
                    var keyLabel = new UILabel() {
                        Font = UIFont.FromName(Constants.RECIPE_FONT, Constants.RECIPE_SMALL_LABEL_SIZE),
                        TextColor = UIColor.White,
                        TranslatesAutoresizingMaskIntoConstraints = false,
                        Lines = 1,
                        Text = currentParameter.Key.DefaultText + (!(parameter?.IsTimer ?? false) && unitText != null && unitText.Length > 0 ? " [" + unitText + "]" : "")
                    };

                    // Only the difficulty key shows the difficulty parameter's original string
                    // when there is one; every other key shows the value's default text.
                    var valueTextView = new UITextView() {
                        TranslatesAutoresizingMaskIntoConstraints = false,
                        Font = UIFont.FromName(Constants.RECIPE_FONT, Constants.RECIPE_LABEL_SIZE),
                        BackgroundColor = UIColor.Clear,
                        TextColor = UIColor.White,
                        TextContainerInset = UIEdgeInsets.Zero,
                        TextContainer = {
                            LineFragmentPadding = 0,
                            LineBreakMode = UILineBreakMode.WordWrap
                        },
                        TextAlignment = UITextAlignment.Left,
                        Selectable = false,
                        ScrollEnabled = false,
                        DataDetectorTypes = UIDataDetectorType.None,
                        Text = (currentParameter.Key.DefaultText != LocalizedString.RecipeOriginLabel && currentParameter.Key.DefaultText != LocalizedString.DifficultyLabel) ? currentParameter.Value.DefaultText :
                               (currentParameter.Key.DefaultText == LocalizedString.DifficultyLabel) ? ((parameter as DifficultyParameter)?.OriginalString ?? currentParameter.Value.DefaultText) : currentParameter.Value.DefaultText
                    };

                    // Picks the column with the fewest subviews, the earliest one on a tie. Every
                    // item adds a key and a value the same way, so columns fill in turn: with two
                    // columns and three items, items 0 and 2 go to the first column and item 1 to
                    // the second.
                    var targetStackView = parameterStackViews.Aggregate((min, next) => next.Subviews.Length < min.Subviews.Length ? next : min);

                    targetStackView.AddContentToStackView(keyLabel);
                    targetStackView.AddContentToStackView(valueTextView);
                }
            }
            catch (Exception e) { DisplayErrorMessage(e); }
        }
        #endregion
    }
}
