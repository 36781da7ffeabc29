namespace BrileRia.Views.Components
{
    /// <summary>
    /// The view of a recipe's cooking parameter that the user sets; the view implements it.
    /// </summary>
    public interface IParameterView
    {
        /// <summary>
        /// The value the view shows.
        /// </summary>
        string DisplayedValue { get; set; }
    }
}
