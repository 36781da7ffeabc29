/*
 * Menu table source that turns each row tap into a settings-row selection, passing the tapped
 * row's index to the main menu view model taken from the application locator.
 */
using GalaSoft.MvvmLight.Helpers;
using BrileRia.ViewModel.MainVM;
using UIKit;

namespace BrileRia.iOS.UserInterface.Main.Menu
{
	public class MenuTableViewSource<T> : ObservableTableViewSource<T>
	{
		MainMenuViewModel _viewModel => Application.Locator.MainMenu;

		public MenuTableViewSource(MenuViewController menu)
		{
		}

		public override void RowSelected(UITableView tableView, Foundation.NSIndexPath indexPath)
		{
			_viewModel.Settings.SelectSettingsTableRow((int)indexPath.Item);
		}
	}
}
