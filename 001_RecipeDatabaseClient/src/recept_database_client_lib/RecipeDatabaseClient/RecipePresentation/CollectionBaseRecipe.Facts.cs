using System.Collections.Generic;

namespace RecipeDatabaseClient.RecipePresentation;

public partial class CollectionBaseRecipe
{
    /// <summary>
    /// The section of the base recipe's part.
    /// </summary>
    public BaseRecipe BaseRecipe { get; private set; }

    /// <summary>
    /// The facts of the base recipe: links and times.
    /// </summary>
    public List<VisibleKeyValue> FactsList { get; private set; }

    public List<CookSetupBaseRecipe> CookSetupBaseRecipes => CookSetups;
}
