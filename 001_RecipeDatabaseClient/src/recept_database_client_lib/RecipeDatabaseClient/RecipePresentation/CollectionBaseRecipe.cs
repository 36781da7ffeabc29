/*
 * Presents a base recipe. LoadRecipe builds one CookSetupBaseRecipe per combined cook-setup part,
 * a BaseRecipe from the single base-recipe part, and a facts list of links and times. The override
 * does not call the base LoadRecipe, so Categories and Accessories are not set. With the
 * two-argument constructor, the base constructor already runs this override.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Constants;
using RecipeDatabaseClient.I18N;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.RecipePresentation;

public partial class CollectionBaseRecipe : CollectionRecipe
{
    protected override List<RecipePartEntity.CategoryKind> PresentedCategories
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get;
    }


    public CollectionBaseRecipe()
    {
    }

    /// <summary>
    /// The presentation of the base recipe's first entity.
    /// </summary>
    public CollectionBaseRecipe(ITranslationProvider i18nProvider, Recipe recipe) : base(i18nProvider, recipe)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void LoadRecipe(ITranslationProvider i18nProvider, Recipe recipe, RecipeEntity recipeEntity)
    {
        // Cook setups load first, then the base recipe; the two steps share no state.
        LoadCookSetups(recipe, recipeEntity);
        LoadBaseRecipe(i18nProvider, recipe, recipeEntity);
    }

    public List<CookSetupBaseRecipe> CookSetups
    {
        get;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private set;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LoadCookSetups(Recipe recipe, RecipeEntity recipeEntity)
    {
        IEnumerable<RecipePartEntity> cookSetupPartEntities;
        cookSetupPartEntities = recipeEntity.RecipePartEntities.Where(it => it.Category == RecipePartEntity.CategoryKind.CombinedCookSetup);
        CookSetups = cookSetupPartEntities.Select(it => new CookSetupBaseRecipe(recipe, recipeEntity, it)).ToList();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LoadBaseRecipe(ITranslationProvider i18nProvider, Recipe recipe, RecipeEntity recipeEntity)
    {
        // Single throws InvalidOperationException when the entity has no base-recipe part or more
        // than one.
        var baseRecipePartEntity = recipeEntity.RecipePartEntities.Single(it => it.Category == RecipePartEntity.CategoryKind.BaseRecipe);
        BaseRecipe = new BaseRecipe(recipe, i18nProvider, baseRecipePartEntity);

        // Facts order: voiceover and video links when present, the image replacement always, then
        // total, active and passive minutes when present.
        List<VisibleKeyValue> keyValues = new List<VisibleKeyValue>();

        if (recipe.VoiceoverUrl != null)
        {
            keyValues.Add(new VisibleKeyValue(title: "Voiceover URL", value: recipe.VoiceoverUrl));
        }

        if (recipe.VideoUrl != null)
        {
            keyValues.Add(new VisibleKeyValue(title: "Video URL", value: recipe.VideoUrl));
        }

        // Added unconditionally, so recipe.Image must be non-null.
        keyValues.Add(new VisibleKeyValue(title: "Image URL", value: recipe.Image.Replacement));

        AddMinutesToList(keyValues, recipe.TotalTime, ContentLoaderConstants.Constonly, i18nProvider);
        AddMinutesToList(keyValues, recipe.ActiveTime, ContentLoaderConstants.Active, i18nProvider);
        AddMinutesToList(keyValues, recipe.PassiveTime, ContentLoaderConstants.Passive, i18nProvider);

        FactsList = keyValues;
    }

    /// <summary>
    /// Null minutes add nothing. Otherwise the title, the minutes as text and the translated
    /// ConstOnly string go to ContentLoaderHelper.CombineForDisplay, and its pair becomes one fact.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddMinutesToList(List<VisibleKeyValue> keyValues, int? nullableMinutes, string title, ITranslationProvider i18nProvider)
    {
        if (nullableMinutes == null)
        {
            return;
        }

        int minutes = nullableMinutes.GetValueOrDefault();
        var consOnly = i18nProvider.GetString(ContentLoaderConstants.ConstOnly);
        Tuple<string, string> combinedKeyValue = ContentLoaderHelper.CombineForDisplay(title, minutes.ToString(), consOnly);
        keyValues.Add(new VisibleKeyValue(combinedKeyValue.Item1, combinedKeyValue.Item2));
    }
}
