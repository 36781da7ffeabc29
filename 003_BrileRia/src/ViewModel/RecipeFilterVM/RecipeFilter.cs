using System;

namespace BrileRia.ViewModel.RecipeFilterVM
{
    public static class RecipeFilter
    {
        /// <summary>
        /// A search text and the page it was entered on.
        /// </summary>
        public class SelectedSearchEventArgs : EventArgs
        {
            public SelectedSearchEventArgs(string text, string source)
            {
                Text = text;
                Source = source;
            }

            public string Text { get; }

            public string Source { get; }
        }
    }
}
