using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BrileRia.I18n;
using BrileRia.Views.Dialogs;

namespace BrileRia.Services
{
    /// <summary>
    /// Navigates between the app's pages; the platform hands in its implementation.
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// The key of the page on top.
        /// </summary>
        string CurrentPageId { get; }

        /// <summary>
        /// The page on top: its key, the data passed to it and its view model.
        /// </summary>
        NavigationEventArgs.Page CurrentPage { get; }

        /// <summary>
        /// The pages opened, the current one on top.
        /// </summary>
        Stack<NavigationEventArgs.Page> Pages { get; }

        /// <summary>
        /// Raised when a page is opened.
        /// </summary>
        event EventHandler<NavigationEventArgs> NavigateToEvent;

        /// <summary>
        /// Raised when the page on top is closed and the one below shows again.
        /// </summary>
        event EventHandler<NavigationEventArgs> NavigateBackToEvent;

        /// <summary>
        /// Opens the page with the given key, passing it the data.
        /// </summary>
        void NavigateTo(string pageKey, object parameter = null);

        /// <summary>
        /// Closes the page on top.
        /// </summary>
        void NavigateBack();

        /// <summary>
        /// Shows the messages in a dialog of the given type with the given buttons.
        /// </summary>
        Task ServeMessage(IEnumerable<I18nString> messages, IEnumerable<string> buttons, DialogType dialogType = DialogType.Info, bool closable = false);

        /// <summary>
        /// True while the pages ignore the user's clicks, e.g. while a menu entry opens its page.
        /// </summary>
        bool IgnoreClicks { get; set; }
    }
}
