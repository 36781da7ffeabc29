using System;
using System.Collections.Generic;
using BrileRia.I18n;
using BrileRia.ViewModel;

namespace BrileRia.Model
{
    /// <summary>
    /// Entry in main menu. If an entry has more than one view model, it it recommended that every other view model 
    /// declares the first entry of the main menu as parent in the constructor of <see cref="BaseViewModel"/>.
    /// </summary>
    public class MainMenuEntry
    {
        /// <summary>
        /// Creates an entry with its title, its icon, the action run when it is tapped and its id for Analytics.
        /// </summary>
        public MainMenuEntry(I18nString title, string iconPath, Action executeAction, string analyticsId)
        {
            // Only these four are set here. Kind, PageKey, Link, ViewModel and the other
            // properties are assigned after construction, so Kind stays Link (0) unless it is set.
            // AnalyticsId and ExecuteAction cannot change later; Title and IconPath have setters.
            Title = title;
            IconPath = iconPath;
            ExecuteAction = executeAction;
            AnalyticsId = analyticsId;
        }

        /// <summary>
        /// Action run when the user taps the entry.
        /// </summary>
        public Action ExecuteAction { get; }

        /// <summary>
        /// Id of the entry for Analytics.
        /// </summary>
        public string AnalyticsId { get; }

        /// <summary>
        /// Icon which shows up in the main menu.
        /// </summary>
        public string IconPath { get; set; }

        /// <summary>
        /// If true, the menu item shows a small icon.
        /// </summary>
        public bool SmallIcon { get; set; }

        /// <summary>
        /// Title of the menu entry.
        /// </summary>
        public I18nString Title { get; set; }

        /// <summary>
        /// View model coupled with this menu entry.
        /// </summary>
        public BaseViewModel ViewModel { get; set; }

        /// <summary>
        /// Key of the page to navigate. Page navigation service uses the action on this key by convention declared in <see cref="PageNavigationService"/>.
        /// </summary>
        public string PageKey { get; set; }

        /// <summary>
        /// Link to a web site if <see cref="Kind"/> is <see cref="MenuEntryKind.Link"/>.
        /// </summary>
        public string Link { get; set; }

        /// <summary>
        /// Kind of menu entry defining what happens when user taps it.
        /// </summary>
        public MenuEntryKind Kind { get; set; }

        /// <summary>
        /// String to identify menu entry for Analytics.
        /// </summary>
        public string TextIdentification { get; set; }

        /// <summary>
        /// Additional parameters to be transferred to Analytics when this item gets tapped.
        /// </summary>
        public Dictionary<object, object> AnalyticsEventParameters { get; set; }

        /// <summary>
        /// Kinds of menu entries.
        /// </summary>
        public enum MenuEntryKind
        {
            /// <summary>
            /// Menu entry opens weblink stored in <see cref="Link"/>.
            /// </summary>
            Link = 0,

            /// <summary>
            /// Menu entry navigates to page.
            /// </summary>
            Page = 1,

            /// <summary>
            /// Menu entry leads to help page.
            /// </summary>
            Help = 2
        }
    }
}
