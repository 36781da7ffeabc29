namespace BrileRia.Views.Components
{
    /// <summary>
    /// A row of a base recipe's page that shows one of its cook setups (a cutting style); the view implements it.
    /// </summary>
    public interface ICuttingStyleRow
    {
        /// <summary>
        /// Whether the row is shown as the selected one.
        /// </summary>
        bool Selected { get; set; }
    }
}
