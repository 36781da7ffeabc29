using System;

namespace BrileRia.Messages
{
    /// <summary>
    /// Sent when the filter to switch to was changed without being applied yet.
    /// </summary>
    public class FilterMessage
    {
        /// <summary>
        /// The name that FilterOptionallyChanged carries when the question dialog is involved.
        /// </summary>
        public const string QuestionDialog = "QuestionDialog";

        public class FilterOptionallyChanged
        {
            public FilterOptionallyChanged(string dialog)
            {
                Dialog = dialog;
            }

            public string Dialog { get; }
        }
    }

    /// <summary>
    /// As <see cref="FilterMessage"/>, for the favourites list.
    /// </summary>
    public class FilterFavoriteMessage
    {
        /// <summary>
        /// This separate type lets listeners register for favourites filter changes apart from the
        /// general filter messages.
        /// </summary>
        public class FilterOptionallyChanged : FilterMessage.FilterOptionallyChanged
        {
            public FilterOptionallyChanged(string dialog) : base(dialog)
            {
            }
        }
    }

    public class RecipeMessage
    {
        /// <summary>
        /// Sent when the filter changed, so that the next recipe opened checks the filter.
        /// </summary>
        public class RecipeSwitch
        {
            public RecipeSwitch(bool dialogShown)
            {
                DialogShown = dialogShown;
            }

            public bool DialogShown { get; }
        }
    }

    /// <summary>
    /// An event argument that carries one boolean.
    /// </summary>
    public class BoolEventArgs : EventArgs
    {
        public BoolEventArgs(bool value)
        {
            Value = value;
        }

        public bool Value { get; }
    }

    /// <summary>
    /// Tells receivers of a cook controller warning whether its sound is on.
    /// </summary>
    public class CookControllerWarningMessageEventArgs : EventArgs
    {
        public CookControllerWarningMessageEventArgs(bool soundActive)
        {
            SoundActive = soundActive;
        }

        public bool SoundActive { get; }
    }
}
