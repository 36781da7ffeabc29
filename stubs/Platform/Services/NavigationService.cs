// Stand-in for the iOS app's navigation (its UINavigationController): keeps the stack of the pages opened,
// with the data passed to each, and raises the navigation events; no page is drawn. It keeps the messages
// of the dialogs it was asked to show.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrileRia.I18n;
using BrileRia.Services;
using BrileRia.Views.Dialogs;

namespace BrileRia.Platform.Services
{
    public class NavigationService : INavigationService
    {
        private readonly object _lock = new object();

        public Stack<NavigationEventArgs.Page> Pages { get; } = new Stack<NavigationEventArgs.Page>();

        public NavigationEventArgs.Page CurrentPage
        {
            get
            {
                lock (_lock)
                    return Pages.Count > 0 ? Pages.Peek() : null;
            }
        }

        public string CurrentPageId => CurrentPage?.PageKey;

        public event EventHandler<NavigationEventArgs> NavigateToEvent;

        public event EventHandler<NavigationEventArgs> NavigateBackToEvent;

        public void NavigateTo(string pageKey, object parameter = null)
        {
            NavigationEventArgs args;
            lock (_lock)
            {
                var page = new NavigationEventArgs.Page { PageKey = pageKey, Parameter = parameter };
                args = new NavigationEventArgs(Pages.Count > 0 ? Pages.Peek() : null, page);
                Pages.Push(page);
            }
            NavigateToEvent?.Invoke(this, args);
        }

        public void NavigateBack()
        {
            NavigationEventArgs args;
            lock (_lock)
            {
                if (Pages.Count == 0)
                    return;
                var previous = Pages.Pop();
                args = new NavigationEventArgs(previous, Pages.Count > 0 ? Pages.Peek() : null);
            }
            NavigateBackToEvent?.Invoke(this, args);
        }

        /// <summary>
        /// The texts of the dialogs shown, the last one at the end.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();

        public Task ServeMessage(IEnumerable<I18nString> messages, IEnumerable<string> buttons, DialogType dialogType = DialogType.Info, bool closable = false)
        {
            lock (_lock)
                Messages.Add(string.Join(Environment.NewLine, messages.Select(message => (string)message)));
            return Task.CompletedTask;
        }

        public bool IgnoreClicks { get; set; }
    }
}
