using System;
using System.Collections.Generic;

namespace BrileRia.Views.DialogWindow
{
    /// <summary>
    /// A dialog a view model opens; the view shows the dialogs announced by <see cref="Opened"/> and reports
    /// the user's answer to the dialog.
    /// </summary>
    public abstract class DialogWindow
    {
        /// <summary>
        /// Kind of a dialog that asks the user.
        /// </summary>
        public const string Question = "Question";

        public enum ButtonPressed
        {
            LeftButton,
            RightButton,
        }

        /// <summary>
        /// Raised when a dialog opens.
        /// </summary>
        public static event EventHandler Opened;

        public string Title { get; }

        protected DialogWindow(string title)
        {
            Title = title;
        }

        protected void Open() => Opened?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// A dialog with a text and two buttons.
    /// </summary>
    public class YesNoDialog : DialogWindow
    {
        private readonly Action<ButtonPressed> _answered;

        public string Kind { get; }
        public string Text { get; }
        public string Yes { get; }
        public string No { get; }

        public YesNoDialog(string kind, string title, string text, string yes, string no, Action<ButtonPressed> answered) : base(title)
        {
            Kind = kind;
            Text = text;
            Yes = yes;
            No = no;
            _answered = answered;
            Open();
        }

        /// <summary>
        /// The user pressed a button.
        /// </summary>
        public void Press(ButtonPressed button) => _answered(button);
    }

    /// <summary>
    /// A dialog that lets the user choose one of several entries.
    /// </summary>
    public class MultipleChoiceDialog : DialogWindow
    {
        private readonly Action<int> _selected;

        public List<string> Choices { get; }

        /// <summary>
        /// Run when the dialog closes, with the entry chosen.
        /// </summary>
        public Action<int> Close { get; set; }

        public MultipleChoiceDialog(string title, List<string> choices, Action<int> selected) : base(title)
        {
            Choices = choices;
            _selected = selected;
            Open();
        }

        /// <summary>
        /// The user chose the entry at the index.
        /// </summary>
        public void Select(int index)
        {
            _selected(index);
            Close?.Invoke(index);
        }
    }
}
