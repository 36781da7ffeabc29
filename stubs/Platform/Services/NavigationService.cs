// Stand-in for the iOS app's navigation (its UINavigationController): keeps the stack of the pages opened,
// with the data passed to each, and raises the navigation events; no page is drawn.
using System;
using System.Collections.Generic;
using BrileRia.Services;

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
    }
}
