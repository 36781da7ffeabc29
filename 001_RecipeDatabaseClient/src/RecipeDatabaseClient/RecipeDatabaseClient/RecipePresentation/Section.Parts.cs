using System.Collections.Generic;
using System.Linq;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.RecipePresentation
{
    public partial class Section
    {
        private readonly List<RecipePartEntity> _entities = new List<RecipePartEntity>();
        private List<IngredientEntity> _ingredients;

        /// <summary>
        /// The section of a recipe part: its ingredients and steps, titled by its category, with the cook setup of
        /// its parameters.
        /// </summary>
        public Section(Recipe recipe, ITranslationProvider i18nProvider, RecipePartEntity recipePartEntity)
            : this(EntriesOf(recipePartEntity), ContentLoaderHelper.GetTitle(i18nProvider, recipePartEntity), null,
                recipePartEntity.Parameters, recipe, EntityOf(recipe, recipePartEntity), recipePartEntity.Order)
        {
            _entities.Add(recipePartEntity);
            _ingredients = recipePartEntity.IngredientEntities;
        }

        /// <summary>
        /// The section that joins two sections: their entries, parts, ingredients and parameters.
        /// </summary>
        public Section(Recipe recipe, Section first, Section second)
            : this(first.Entries.Concat(second.Entries).ToList(), first.Title, first.Hint,
                first.Entities.Concat(second.Entities).SelectMany(it => it.Parameters ?? new List<Parameter>()).ToList(),
                recipe, first.RecipeEntity, first.OrderNumber)
        {
            _entities.AddRange(first.Entities);
            _entities.AddRange(second.Entities);
            if (first.Ingredients != null || second.Ingredients != null)
            {
                _ingredients = (first.Ingredients ?? new List<IngredientEntity>()).Concat(second.Ingredients ?? new List<IngredientEntity>()).ToList();
            }
        }

        /// <summary>
        /// The recipe parts the section shows.
        /// </summary>
        public List<RecipePartEntity> Entities => _entities;

        /// <summary>
        /// The ingredients of the section, or <c>null</c> if it has none.
        /// </summary>
        public List<IngredientEntity> Ingredients => _ingredients;

        /// <summary>
        /// The order of the section's first part.
        /// </summary>
        public int OrderValue => _entities.Count > 0 ? _entities.Min(it => it.Order) : 0;

        /// <summary>
        /// The number of the recipe part the section's cook setup belongs to.
        /// </summary>
        public int OrderNumber => _cookSetup?.RecipePartEntityNumber ?? OrderValue;

        /// <summary>
        /// True if the section shows cooking parameters.
        /// </summary>
        public bool HasKeyValues => _cookSetup != null && _cookSetup.VisibleSectionKeyValues.Count > 0;

        /// <summary>
        /// The preparation the section describes, if it is a preparation part with a name.
        /// </summary>
        public PreparationStep Preparation
        {
            get
            {
                var part = _entities.FirstOrDefault(it => it.Category == RecipePartEntity.CategoryKind.Preparation);
                return part == null ? null : new PreparationStep(part.RecipePart);
            }
        }

        /// <summary>
        /// Takes the given ingredients when the section has none of its own.
        /// </summary>
        public void IngredientsFrom(List<IngredientEntity> ingredients)
        {
            if (_ingredients == null || _ingredients.Count == 0)
            {
                _ingredients = ingredients;
            }
        }

        public Section Clone()
        {
            return (Section)MemberwiseClone();
        }

        private static List<ISectionEntry> EntriesOf(RecipePartEntity recipePartEntity)
        {
            return (recipePartEntity.IngredientEntities ?? new List<IngredientEntity>()).OrderBy(it => it.Order).Cast<ISectionEntry>()
                .Concat((recipePartEntity.CookSteps ?? new List<CookStep>()).OrderBy(it => it.Order))
                .ToList();
        }

        private static RecipeEntity EntityOf(Recipe recipe, RecipePartEntity recipePartEntity)
        {
            return (recipe as RecipeDetail)?.RecipeEntities?.FirstOrDefault(it => it.RecipePartEntities != null && it.RecipePartEntities.Contains(recipePartEntity));
        }

        /// <summary>
        /// A preparation step of a recipe, by name.
        /// </summary>
        public class PreparationStep
        {
            public PreparationStep(string name)
            {
                Name = name;
            }

            public string Name { get; }
        }
    }
}
