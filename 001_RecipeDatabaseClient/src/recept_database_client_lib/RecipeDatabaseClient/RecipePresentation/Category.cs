/*
 * Builds the presentation of one recipe-part category. BuildCategoryFromKind takes the entity's
 * parts of that kind, turns each into a Section sorted by OrderValue, and folds them into one
 * MergedSection. It then derives Title and bullet from the merged section's first entity. A
 * category with no parts keeps empty Sections and null MergedSection, Title and Bullet, and the
 * private collect helpers need MergedSection to be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Constants;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.RecipePresentation;

public class Category
{
    private readonly Recipe _recipe;
    private readonly RecipeEntity _recipeEntity;


    private readonly ITranslationProvider _titleProvider;

    public List<Section> Sections { get; private set; }
    public BulletKind? Bullet { get; private set; }

    public string BulletString { get; private set; }

    public string Title { get; private set; }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public Category(Recipe recipe, RecipeEntity recipeEntity, ITranslationProvider i18nProvider)
    {
        _recipe = recipe;
        _recipeEntity = recipeEntity;
        _titleProvider = i18nProvider;
    }

    public Section MergedSection
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get;
        private set;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void BuildCategoryFromKind(RecipePartEntity.CategoryKind categoryKind)
    {
        IEnumerable<RecipePartEntity> recipePartEntities;

        switch (categoryKind)
        {
            default:
                // Only parts whose Category equals the requested kind are taken; the query runs
                // when Sections is built.
                recipePartEntities = _recipeEntity.RecipePartEntities.Where(it => it.Category == categoryKind);
                Sections = recipePartEntities.Select(it => new Section(_recipe, _titleProvider, it)).OrderBy(it => it.OrderValue).ToList();
                // Leaves before the fold, because Sections[0] and MergedSection.Entities[0] need
                // at least one section.
                if (Sections.Count == 0)
                    break;
                // Left fold: sections A, B, C become Section(Section(A, B), C), and a single
                // section is its own merged section.
                MergedSection = Sections.Skip(1).Aggregate(Sections[0], (merged, section) => new Section(_recipe, merged, section));
                SetupBullet(categoryKind);
                break;
        }
    }

    /// <summary>
    /// Appends a section for each entity of the given kind, so Sections must already exist.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddEntities(IEnumerable<RecipePartEntity> recipePartEntities, RecipePartEntity.CategoryKind categoryKind)
    {
        foreach (RecipePartEntity recipePartEntity in recipePartEntities)
        {
            if (recipePartEntity.Category != categoryKind)
            {
                continue;
            }

            Sections.Add(new Section(_recipe, _titleProvider, recipePartEntity));
        }
    }

    /// <summary>
    /// Acts only on the first section whose Ingredients is null. It removes copies of the first and
    /// last sections from Sections, adds a section built from those copies and re-sorts by
    /// OrderNumber, at most once per call.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CollectCommonIngredients()
    {
        foreach (Section section in Sections)
        {
            // The continue skips every section that has ingredients.
            if ((section.Ingredients == null) != true)
            {
                continue;
            }

            Section firstSection = Sections[0];
            firstSection = firstSection.Clone(); 
                
            Sections.Remove(firstSection);

            Section lastSection = Sections[^1];
            lastSection = lastSection.Clone(); 
                
            Sections.Remove(lastSection);

            var newSection = new Section(_recipe, firstSection, lastSection);
            Sections.Add(newSection);

            Sections = Sections.OrderBy(it => it.OrderNumber).ToList();
            break;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CollectIngredientsOfOtherCategories()
    {
        // Gives every section the merged section's ingredients; MergedSection is null for a
        // category without parts.
        foreach (Section section in Sections)
        {
            section.IngredientsFrom(MergedSection.Ingredients);
        }
    }

    /// <summary>
    /// Bullet choice order: a non-empty translated bullet string wins. Otherwise a preparation with
    /// a name gives a String bullet with that name, and a preparation without a name leaves Bullet
    /// null. Otherwise non-null recipe measures give Enumeration, and in any other case Bullet
    /// stays null; BaseRecipe is never chosen here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetupBullet(RecipePartEntity.CategoryKind categoryKind)
    {
        switch (categoryKind)
        {
            default:
                Title = ContentLoaderHelper.GetTitle(_titleProvider, recipePartEntity: MergedSection.Entities[0]);
                var bulletStringValue = ContentLoaderHelper.GetBullet(_titleProvider, recipePartEntity: MergedSection.Entities[0]);

                // An empty string counts as no bullet string.
                BulletString = bulletStringValue.Length != 0 ? bulletStringValue : null;
                if (BulletString != null)
                {
                    Bullet = BulletKind.String;
                    break;
                }

                if (MergedSection.Preparation != null)
                {
                    if (MergedSection.Preparation.Name != null)
                    {
                        Bullet = BulletKind.String;
                        BulletString = MergedSection.Preparation.Name;
                        break;
                    }

                    break;
                }

                if (MergedSection.Recipe.Measures != null)
                {
                    Bullet = BulletKind.Enumeration;
                    break;
                }

                break;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CollectAccessories()
    {
        // Ingredients are spread to the sections before the common ones are collected.
        CollectIngredientsOfOtherCategories();
        CollectCommonIngredients();
    }

    public enum BulletKind
    {
        String,
        Enumeration,
        BaseRecipe
    }
}
