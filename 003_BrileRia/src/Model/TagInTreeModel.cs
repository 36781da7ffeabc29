/*
 * Holds one tag's place in a tag tree: the tag itself, its parent, its root and its sub tags. Each
 * setter raises PropertyChanged with its own property name only when given a different value, so
 * bound views refresh on real changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using RecipeDatabaseClient.Models;

namespace BrileRia.Model
{
    public class TagInTreeModel : INotifyPropertyChanged
    {
        private Tag _thisTag;

        /// <summary>
        /// The current Tag
        /// </summary>
        public Tag ThisTag
        {
            get => _thisTag;
            set
            {
                // Assigning the value already held raises no event.
                if (_thisTag != value)
                {
                    _thisTag = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ThisTag)));
                    
                }
            }

        }

        private Tag _parrent;

        /// <summary>
        /// The parent Tag
        /// </summary>
        public Tag Parent
        {
            get => _parrent;
            set
            {
                if (_parrent != value)
                {
                    _parrent = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Parent)));
                    
                }
            }
        }

        private Tag _root;
        /// <summary>
        /// The root Tag
        /// </summary>
        public Tag Root
        {
            get => _root;
            set
            {
                if (_root != value)
                {
                    _root = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Root)));

                }
            }
        }

        /// <summary>
        /// PropertyChanged fires only when a new list is assigned; adding to or removing from the
        /// current list raises nothing.
        /// </summary>
        private List<Tag> _sub_tags;
        /// <summary>
        /// A List of sub Tags
        /// </summary>
        public List<Tag> SubTags
        {
            get => _sub_tags;
            set
            {
                if (_sub_tags != value)
                {
                    _sub_tags = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SubTags)));
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
