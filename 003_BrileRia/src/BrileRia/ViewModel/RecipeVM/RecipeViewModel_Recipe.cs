using System.Runtime.CompilerServices;
using BrileRia.Models;
using BrileRia.Resources;
using BrileRia.Storage.Settings;
using BrileRia.Util;
using RecipeDatabaseClient.Models;
using RecipeDatabaseClient.RecipePresentation;
using RecipeDatabaseClient.Storage.Settings;

namespace BrileRia.ViewModel.RecipeVM
{
    /// <summary>
    ///     Provides the translations used in the recipe presentation.
    /// </summary>
    public class TranslationProvider : ITranslationProvider
    {
        /// <summary>
        /// Returns "Utensils:" in the current language.
        /// </summary>
        public string Accessories { get; } = Resources.Localize.Accessories + ":";

        
        /// <summary>
        /// Returns "Cooking time:" in the current language.
        /// </summary>
        public string CookTime { get; }
            = Resources.Localize.CookTime + ":";

        
        /// <summary>
        ///  Returns "Preparation Time:" in the current language.
        /// </summary>
        public string PreparationTime { get; }
            = Resources.Localize.PreparationTime + ":";

        
        /// <summary>
        ///  Returns "Persons:" in the current language.
        /// </summary>
        public string Persons { get; }
            = Resources.Localize.Persons + ":";
    }
}
