namespace BrileRia.Utils
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;

    /// <summary>
    /// An enhanced version of ObservableCollection{T} in that allows:
    /// 1.- The adding of a range of items.
    /// 2.- Raising collection changed notifications.
    /// </summary>
    public class EnhancedObservableCollection<T> : ObservableCollection<T>
    {
        public EnhancedObservableCollection()
            : base()
        {
        }

        public EnhancedObservableCollection(IList<T> list)
            : base(list)
        {
        }

        public EnhancedObservableCollection(IEnumerable<T> enumerable)
            : base(enumerable)
        {
        }

        /// <summary>
        /// Raises the collection changed event by telling that a specific item has been changed.
        /// </summary>
        public void RaiseCollectionChanged(T item)
        {
            var index = this.Items.IndexOf(item);

            // raise event to telling a specific item has been changed.
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, item, index));
        }

        /// <summary>
        /// Raises the collection changed event by resetting the entire collection content. 
        /// </summary>
        public void RaiseCollectionChanged()
        {
            // raise event to telling the entire collection has been changed.
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Adds a range of items at once.
        /// Additionally, the underlying collection can be cleared and a notification flag SHOULD be raised.
        /// </summary>
        public void AddRange(IEnumerable<T> items, bool clear = false, bool raiseEvent = true)
        {
            AddRange_(clear);

            void AddRange_(bool cleared = false)
            {
                if (cleared)
                {
                    this.Clear();
                }

                foreach (var item in items)
                {
                    this.Add(item);
                }

                if (raiseEvent)
                {
                    var args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
                    this.OnCollectionChanged(args);
                }
            }
        }

        /// <summary>
        /// Removes a range of items at once.
        /// </summary>
        public void RemoveItems(IEnumerable<T> items, bool raiseEvent = true, bool clear = false)
        {
            var itemsList = items.ToList();
            if (itemsList.Count > 1 && this.Items.IndexOf(itemsList[0]) == 0)
            { // In case the first item was selected alongside with others:
                var firstItem = this.Items[0];
                this.Items[0] = items.First(); // swap it
                itemsList[0] = firstItem; // with its corresponding item
            }
            for (var i = 0; i < itemsList.Count; i++)
            {
                base.Remove(itemsList[i]);
            }
            if (raiseEvent)
            {
                var args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
                this.OnCollectionChanged(args);
            }
        }
    }
}
