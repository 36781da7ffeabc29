/*
 * Shows one node of a filter tree as a nib-backed row with a title label, a check image and a
 * bottom separator line. The Outlet setters store the nib's views in private fields, which the
 * public members then use. Setup fills the title, shows the checked state that the delegate
 * reports, and wires taps on the image and the label to the delegate. After each tap the check
 * image is refreshed from the delegate's answer.
 */
using System;
using CoreGraphics;
using Foundation;
using RecipeDatabaseClient.Filters;
using UIKit;

namespace BrileRia.iOS.UserInterface.Components.TreeNode
{
	[Foundation.Register("TreeNodeView")]
	public class TreeNodeView : CustomView
	{
		#region Constants
		private const int LevelIdentMultiplicator = 6;

		private const int LabelHeight = 18;
		private const int LabelRightPadding = 8;
		private const int LabelLeftPadding = 28;

		private const string ImageNameUnHooked = "filter_unhooked_grey";
		private const string ImageNameHooked = "filter_hooked_green";

		public const int MinimalHeight = 36;
		#endregion

		#region Private Variables
		private static UINib Nib;

		private UIView _bottomLineView;
		private UIImageView _hookImageView;
		private NSLayoutConstraint _leftPaddingConstraint;
		private UILabel _titleLabel;
		#endregion

		#region Computed Properties
		public UILabel Label => _titleLabel;
		public UIImageView CheckBox => _hookImageView;
		#endregion

		#region Outlets
		[Outlet]
		private UIView BottomLineView { set => _bottomLineView = value; }

		[Outlet]
		private UIImageView HookImageView { set => _hookImageView = value; }

		[Outlet]
		private NSLayoutConstraint LeftPaddingConstraint { set => _leftPaddingConstraint = value; }

		[Outlet]
		private UILabel TitleLabel { set => _titleLabel = value; }
		#endregion

		#region Constructors
		public TreeNodeView(IntPtr handle) : base(handle) { }
		#endregion

		#region Public Methods
		/// <summary>
		/// The delegate owns the checked state. The view only mirrors IsChecked and forwards taps.
		/// </summary>
		public void Setup(FilterTreeNode node, IFilterTreeNodeDelegate nodeDelegate)
		{
			SetTreeNodeText(node);
			Checked = nodeDelegate.IsChecked(node);

			// UIImageView and UILabel ignore touches by default, so without these lines the tap
			// recognizers would never fire.
			_hookImageView.UserInteractionEnabled = true;
			_titleLabel.UserInteractionEnabled = true;

			UpdateChecked(nodeDelegate, node);
			// The delegate handles the tap first, and IsChecked is read again afterwards, so the
			// image shows whatever state the delegate settled on.
			var tapImageRecognizer = new UITapGestureRecognizer(() => { nodeDelegate.TreeNodeViewDidTap(node); UpdateChecked(nodeDelegate, node); });
			var tapLabelRecognizer = new UITapGestureRecognizer(() => { nodeDelegate.TreeNodeViewDidTap(node); UpdateChecked(nodeDelegate, node); });

			_hookImageView.AddGestureRecognizer(tapImageRecognizer);
			_titleLabel.AddGestureRecognizer(tapLabelRecognizer);
		}

		public void SetTreeNodeText(FilterTreeNode node)
		{
			// The label shows the node value's translated text, not its raw value.
			_titleLabel.Text = node.Value.Translated();
		}

		public bool Checked
		{
			// Write-only. It swaps between the green hooked image and the grey unhooked image from
			// the bundle.
			set => _hookImageView.Image = UIImage.FromBundle(value ? ImageNameHooked : ImageNameUnHooked);
		}

		/// <summary>
		/// Passing false hides the separator line.
		/// </summary>
		public bool BottomLine { set => _bottomLineView.Hidden = !value; }

		private void UpdateChecked(IFilterTreeNodeDelegate nodeDelegate, FilterTreeNode node)
		{
			Checked = nodeDelegate.IsChecked(node);
		}

		#endregion

		#region Private Methods
		/// <summary>
		/// Disposes each outlet and sets it to null. After this, Label and CheckBox return null.
		/// </summary>
		private void ReleaseDesignerOutlets()
		{
			if (_bottomLineView != null)
			{
				_bottomLineView.Dispose();
				_bottomLineView = null;
			}

			if (_hookImageView != null)
			{
				_hookImageView.Dispose();
				_hookImageView = null;
			}

			if (_leftPaddingConstraint != null)
			{
				_leftPaddingConstraint.Dispose();
				_leftPaddingConstraint = null;
			}

			if (_titleLabel != null)
			{
				_titleLabel.Dispose();
				_titleLabel = null;
			}
		}
		#endregion
	}
}
