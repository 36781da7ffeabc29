/*
 * Settings table that lets the user pick which filter drives the recipe search. The table reloads
 * when the Categories collection changes or when a language message arrives over the MVVM Light
 * messenger. HandleSelected maps a row index to a filter, records an analytics event, loads search
 * options and the recipe list for that filter, then dismisses the screen.
 */
using System.CodeDom.Compiler;
using Foundation;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Helpers;
using BrileRia.Messages;
using BrileRia.Model;
using BrileRia.Services.Resources;
using BrileRia.ViewModel;
using SDWebImage;
using UIKit;
using System.Collections.Specialized;
using RecipeDatabaseClient.Filters;
using LorriTor.Utils;
using Microsoft.AppCenter.Analytics;

namespace BrileRia.iOS.UserInterface.Settings
{
    [Register("SettingsTableViewController")]
    public partial class SettingsTableViewController : UITableViewController
    {
        #region Life Cycle
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // Rows size themselves: AutomaticDimension relies on Auto Layout, and the 90-point
            // estimate only guides scrolling until real heights are measured.
            TableView.EstimatedRowHeight = 90f;
            TableView.RowHeight = UITableView.AutomaticDimension;
            // Subscribed before the first Reload, so any later change to Categories reloads the
            // table.
            Categories.CollectionChanged += SettingsCollectionChanged;
            Reload();
            // A language message from the REST client triggers Reload, redrawing every visible
            // row; the handler ignores the message contents.
            Messenger.Default.RegisterWithLog<RestClientMessage.Language>(this, HandleRestClientMessageLanguage);
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }
        #endregion

        #region Events
        private void HandleRestClientMessageLanguage(RestClientMessage.Language obj)
        {
            Reload();
        }
        #endregion

        #region DataSource and Delegates

        void SettingsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Reload();
        }

        void HandleSelected(int index)
        {
            string title;
            // Each row index is shifted by one into Filters: row 0 picks Filters[1] through row 3
            // picking Filters[4], so Filters[0] is never chosen here and Filters needs at least
            // five entries. For example, index 2 sends identifier type, uses label_filter_option3
            // and sets Filters[3].
            switch (index)
            {
                case 0:
                    Analytics.TrackEvent("filterSettingClicked", new System.Collections.Generic.Dictionary<string, string> { { "identifier", "author" } });
                    title = LanguageManager.Instance.GetStringForKey("label_filter_option1");
                    Locator.FiltersViewModel.CurrentFilter = Locator.FiltersViewModel.Filters[1];
                    break;
                case 1:
                    Analytics.TrackEvent("filterSettingClicked", new System.Collections.Generic.Dictionary<string, string> { { "identifier", "collection" } });
                    title = LanguageManager.Instance.GetStringForKey("label_filter_option2");
                    Locator.FiltersViewModel.CurrentFilter = Locator.FiltersViewModel.Filters[2];
                    break;
                case 2:
                    Analytics.TrackEvent("filterSettingClicked", new System.Collections.Generic.Dictionary<string, string> { { "identifier", "type" } });
                    title = LanguageManager.Instance.GetStringForKey("label_filter_option3");
                    Locator.FiltersViewModel.CurrentFilter = Locator.FiltersViewModel.Filters[3];
                    break;
                case 3:
                    Analytics.TrackEvent("filterSettingClicked", new System.Collections.Generic.Dictionary<string, string> { { "identifier", "theme" } });
                    title = LanguageManager.Instance.GetStringForKey("label_filter_option4");
                    Locator.FiltersViewModel.CurrentFilter = Locator.FiltersViewModel.Filters[4];
                    break;
                // Any other index, negatives included, falls back to the same filter and title as
                // row 0 but logs identifier unknown.
                default:
                    Analytics.TrackEvent("filterSettingClicked", new System.Collections.Generic.Dictionary<string, string> { { "identifier", "unknown" } });
                    title = LanguageManager.Instance.GetStringForKey("label_filter_option1");
                    Locator.FiltersViewModel.CurrentFilter = Locator.FiltersViewModel.Filters[1];
                    break;
            }

            // CurrentFilter was just assigned in the switch, so the search options load for the
            // new filter under the chosen localized title; after that the list is reloaded and the
            // screen is dismissed.
            Locator.SearchOptionViewModel.LoadSearchOptions(Locator.FiltersViewModel.CurrentFilter, title);
            Locator.RecipeListViewModel.LoadList();
            NavigationController.DismissViewController(true, null);
        }

        #endregion

        /// <summary>
        /// Reload this instance.
        /// </summary>
        void Reload()
        {
            // Reloads every row from the data source; no partial row update is done.
            TableView.ReloadData();
        }

        /// <summary>
        /// Releases the designer outlets.
        /// </summary>
        void ReleaseDesignerOutlets()
        {

        }
    }
}
