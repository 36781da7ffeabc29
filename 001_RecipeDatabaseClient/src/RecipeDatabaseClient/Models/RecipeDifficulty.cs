namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// The language independent difficulty of a recipe, as the server names it.
    /// </summary>
    public enum RecipeDifficulty
    {
        Easy,
        Medium,
        Difficult
    }
}
