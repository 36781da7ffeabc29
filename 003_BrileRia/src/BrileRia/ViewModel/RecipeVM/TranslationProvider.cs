using System.Runtime.CompilerServices;
using BrileRia.I18n;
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
        public string Accessories { get; } = I18nString.GetInstance().StringForKey("Accessories", "Utensils") + ":";

        
        /// <summary>
        /// Returns "Cooking time:" in the current language.
        /// </summary>
        public string CookTime { get; }
            = I18nString.GetInstance().StringForKey("CookTime", "Cooking time") + ":";

        
        /// <summary>
        ///  Returns "Preparation Time:" in the current language.
        /// </summary>
        public string PreparationTime { get; }
            = I18nString.GetInstance().StringForKey("PreparationTime", "Preparation time") + ":";

        
        /// <summary>
        ///  Returns "Persons:" in the current language.
        /// </summary>
        public string Persons { get; }
            = I18nString.GetInstance().StringForKey("Persons", "Persons") + ":";
    }
}
