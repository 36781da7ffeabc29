using System.Collections.Generic;
using RecipeDatabaseClient.Constants;
using RecipeDatabaseClient.RecipePresentation;

namespace RecipeDatabaseClient.I18N
{
    /// <summary>
    /// Looks up the texts of the recipe presentation by key.
    /// </summary>
    public static class TranslationProviderExtension
    {
        private static readonly Dictionary<string, string> DefaultTexts = new Dictionary<string, string>
        {
            { ContentLoaderConstants.Constonly, "Total time" },
            { ContentLoaderConstants.Active, "Active time" },
            { ContentLoaderConstants.Passive, "Passive time" },
            { ContentLoaderConstants.ConstOnly, "min" }
        };

        /// <summary>
        /// Returns the text of the given key: the provider's own where it has one, else the default text, else
        /// the key.
        /// </summary>
        public static string GetString(this ITranslationProvider i18nProvider, string key)
        {
            switch (key)
            {
                case "accessories":
                    return i18nProvider.Accessories;
                case "cook_time":
                    return i18nProvider.CookTime;
                case "preparation_time":
                    return i18nProvider.PreparationTime;
                case "persons":
                    return i18nProvider.Persons;
                default:
                    return DefaultTexts.TryGetValue(key, out string text) ? text : key;
            }
        }
    }
}
