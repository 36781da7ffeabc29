namespace BrileRia.Services
{
    /// <summary>
    /// The content types of the start screen's analytics events.
    /// </summary>
    public static class ContentTypes
    {
        public const string Screen = "screen";
        public const string Receipe = "recipe";
        public const string ReceipeError = "recipe_error";
        public const string BaseReceipe = "base_recipe";
    }

    /// <summary>
    /// The parameter names of the start screen's analytics events.
    /// </summary>
    public static class ParameterNames
    {
        public const string MainScreenAction = "main_screen_action";
        public const string LinkedCookingVesselName = "linked_cooking_vessel_name";
        public const string CookingVessel = "cooking_vessel";
        public const string RecipeName = "recipe_name";
        public const string RecipeUuid = "recipe_uuid";
        public const string SearchText = "search_text";
        public const string BaseRecipeName = "base_recipe_name";
        public const string BaseRecipeUuid = "base_recipe_uuid";
    }

    /// <summary>
    /// The start screen's actions that are logged.
    /// </summary>
    public static class StartScreenActions
    {
        public const string ChangeFavourite = "change_favourite";
        public const string LinkRecipes = "link_recipes";
        public const string LinkBaseRecipes = "link_base_recipes";
        public const string GoToCooktop = "go_to_cooktop";
    }
}
