namespace BrileRia.Views.Components
{
    /// <summary>
    /// A bar of images the user selects a value in (difficulty, duration); the view implements it.
    /// </summary>
    public interface IImageBar
    {
        /// <summary>
        /// The index selected, -1 for none.
        /// </summary>
        int Value { get; set; }

        /// <summary>
        /// Called with the index the user taps.
        /// </summary>
        System.Action<int> SelectedAction { get; set; }
    }
}
