namespace BrileRia.Resources
{
    /// <summary>
    /// The names of the app's images the view models name.
    /// </summary>
    public static class Images
    {
        public const string RecipeImage = "recipe_cell_small.png";
    }
}
