/*
 * Presents a recipe as one Category per kind in PresentedCategories, in that list's order, plus an
 * optional accessories section. The two-argument constructor casts the recipe to RecipeDetail and
 * loads its first entity. Subclasses change what is built by overriding LoadRecipe or
 * PresentedCategories.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Constants;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.RecipePresentation;

public class CollectionRecipe
{
    /// <summary>
    /// The order of this list is the order of Categories: ingredients, preparation, instructions,
    /// serving, hints.
    /// </summary>
    protected virtual List<RecipePartEntity.CategoryKind> PresentedCategories
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get;
    } = new List<RecipePartEntity.CategoryKind>
    {
        RecipePartEntity.CategoryKind.IngredientList,
        RecipePartEntity.CategoryKind.Preparation,
        RecipePartEntity.CategoryKind.Instruction,
        RecipePartEntity.CategoryKind.Serving,
        RecipePartEntity.CategoryKind.Hint
    };

    public CollectionRecipe()
    {
    }

    /// <summary>
    /// The presentation of the recipe's first entity.
    /// </summary>
    public CollectionRecipe(ITranslationProvider i18nProvider, Recipe recipe)
    {
        // Throws InvalidCastException unless the recipe is a RecipeDetail, and the detail needs at
        // least one entity.
        var recipeDetail = (RecipeDetail)recipe;
        // LoadRecipe is virtual, so a subclass's override runs here, before that subclass's
        // constructor body.
        LoadRecipe(i18nProvider, recipe, recipeDetail.RecipeEntities[0]);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void LoadAccessories(ITranslationProvider i18nProvider, Recipe recipe, RecipeEntity recipeEntity)
    {
        // A null list makes ?.Count null and the comparison false, so a null list and an empty one
        // both give null.
        Accessories = recipeEntity.Accessories?.Count > 0 ? new Section(recipeEntity.Accessories.Cast<ISectionEntry>().ToList(), i18nProvider.Accessories) : null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void LoadRecipe(ITranslationProvider i18nProvider, Recipe recipe, RecipeEntity recipeEntity)
    {
        Categories = new List<Category>();

        // A category is added for each kind even when the entity has no parts of it; such a
        // Category has empty Sections and a null Title.
        foreach (RecipePartEntity.CategoryKind category in PresentedCategories)
        {
            Category presentationCategory = new Category(recipe, recipeEntity, i18nProvider);
            presentationCategory.BuildCategoryFromKind(category);
            Categories.Add(presentationCategory);
        }

        LoadAccessories(i18nProvider, recipe, recipeEntity);
    }

    public string Origin
    {
        get;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private set;
    }

    public List<Category> Categories
    {
        get;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private set;
    }

    /// <summary>
    /// The section of the utensils the recipe's entity needs, titled "Utensils:"; <c>null</c> if it needs none.
    /// </summary>
    public Section Accessories { get; private set; }
}
