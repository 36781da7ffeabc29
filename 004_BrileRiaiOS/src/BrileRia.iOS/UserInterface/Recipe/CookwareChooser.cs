/*
 * Fills a stack view with one button per cookware, tags each button with the cookware Id, and
 * turns taps into a selection. A tap looks the Id up in the global synced list, enlarges that
 * button while resetting the rest, invokes the action set through SetSelectedAction, stores the
 * global selected cookware and records the button's index so the stack view scrolls to it on
 * layout. The Visible setter collapses the height constraint to zero or restores the value
 * captured at construction. SetSelectedAction must be called before the first tap, since
 * SelectButton invokes the action without a check.
 */
using System;
using CoreGraphics;
using BrileRia.Views.Components;
using RecipeDatabaseClient.Models;
using System.Collections.Generic;
using BrileRia.iOS.Support;
using Microsoft.AppCenter.Crashes;
using UIKit;
using static BrileRia.Services.GlobalSettings;

namespace BrileRia.iOS.UserInterface.Recipe
{
    public class CookwareChooser : ICookwareChooser, IDisposable
    {
		
	    private nfloat _heightContraintOriginalConstant;
	    private NSLayoutConstraint _heightContraint;
	    private CookwareChooserButton _selectedButton;
	    private CookwareChooserStackView _stackView;
	    private List<Cookware> _cookwares;
	    private Action<Cookware> _selectedAction;
	    private Action<bool> _showActivityIndicator;
	    private bool _isLoading;
	    private bool _visible;

	    public bool Visible
	    {
		    set
		    {
			    _visible = value;
			    // Restores the constant read in the constructor, so any change made to the
			    // constraint after construction is overwritten when the chooser is shown again.
			    _heightContraint.Constant = _visible ? _heightContraintOriginalConstant : 0;
			    _stackView.ContainerScrollView.Hidden = !_visible;
		    }
	    }

		public CookwareChooser(CookwareChooserStackView stackView, NSLayoutConstraint heightContraint, Action<bool> showActivityIndicator)
		{
			_stackView = stackView;
			_stackView.ContainerScrollView.ScrollEnabled = false;
			_heightContraint = heightContraint;
			_heightContraintOriginalConstant = heightContraint.Constant;
			_showActivityIndicator = showActivityIndicator;
		}

		public void AddCookwareList(List<Cookware> cookwares)
		{
			_isLoading = true;
			try
			{
				_showActivityIndicator(true);
				_cookwares = cookwares;
				BuildStackView();
			}
			catch (Exception exception)
			{
				Crashes.TrackError(exception);
			}
			// These lines run whether or not the build threw, because the catch only reports the
			// exception, so the indicator is switched off even after a failed build.
			_isLoading = false;
			_showActivityIndicator(false);
		}

		public void SetSelectedAction(Action<Cookware> selected)
		{
			_selectedAction = selected;
		}

		public void Select(Cookware cookware)
		{
			if (_stackView?.ArrangedSubviews == null) return;
			
			foreach (var subView in _stackView.ArrangedSubviews)
			{
				// The cast expects only chooser buttons in the stack, and those are the only views
				// BuildStackView adds.
				var cookwareChooserButton = (CookwareChooserButton) subView;
				cookwareChooserButton.SelectedButton = false;
				cookwareChooserButton.Transform = CGAffineTransform.MakeScale(1.0f, 1.0f);
				// Tag holds the cookware Id set in BuildStackView. For Id 7, only the button
				// tagged 7 ends at scale 1.25, and every other button ends at 1.0.
				if (cookwareChooserButton.Tag == cookware.Id)
				{
					cookwareChooserButton.SelectedButton = true;
					cookwareChooserButton.Transform = CGAffineTransform.MakeScale(1.25f, 1.25f);
				}
			}
		}
		
		public void ClearStackView()
		{
			var subviews = _stackView?.ArrangedSubviews;
			if (subviews == null) return;
			foreach (var child in subviews)
			{
				// Removing a view from the arrangement alone would leave it in the view hierarchy,
				// so it is also removed from its superview.
				_stackView.RemoveArrangedSubview(child);
				child.RemoveFromSuperview();
			}
		}

		private void BuildStackView()
		{
			ClearStackView();
			foreach (var cookware in _cookwares)
			{
				var cookWareChooserButton = new CookwareChooserButton
				{
					Tag = cookware.Id
				};

				cookWareChooserButton.SetImage();

				_stackView?.AddArrangedSubview(cookWareChooserButton);

				cookWareChooserButton.TouchUpInside += ButtonTouchupInside;
			}
		}

		private void ButtonTouchupInside(object sender, EventArgs e)
		{
			var button = (CookwareChooserButton) sender;
			SelectButton(button);
		}

		private void SelectButton(CookwareChooserButton button)
		{
			if (_stackView?.ArrangedSubviews == null || button == null) return;
			
			// Looks the Id up in the global synced list rather than in the list passed to
			// AddCookwareList. A tag with no match there makes the tap do nothing.
			var cookware = SyncedCookwares.Find(c => c.Id == (int)button.Tag);
			if(cookware is null) return;
			
			Select(cookware);
			
			_selectedAction(cookware);
			SelectedCookware = cookware;
			// Saved so that the stack view's next layout pass scrolls this button into view.
			_stackView.SelectedPosition = Array.IndexOf(_stackView.ArrangedSubviews, button);
		}

		public void Dispose()
		{
			if (_stackView != null)
			{
				_stackView.Dispose();
				_stackView = null;
			}
		}
	}
}
