namespace RecipeDatabaseClient.RecipePresentation
{
    /// <summary>
    /// Gives the recipe presentation the texts of the app's current language.
    /// </summary>
    public interface ITranslationProvider
    {
        /// <summary>
        /// "Utensils:" in the current language.
        /// </summary>
        string Accessories { get; }

        /// <summary>
        /// "Cooking time:" in the current language.
        /// </summary>
        string CookTime { get; }

        /// <summary>
        /// "Preparation Time:" in the current language.
        /// </summary>
        string PreparationTime { get; }

        /// <summary>
        /// "Persons:" in the current language.
        /// </summary>
        string Persons { get; }
    }
}
