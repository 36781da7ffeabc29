using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// Class contains all the relevant information to display the recipe and the details.
    /// </summary>
    public class RecipeDetail : Recipe
    {
        [JsonProperty("recipe_entities")]
        public List<RecipeEntity> RecipeEntities { get; set; }

        [JsonProperty("allergens_tags")]
        public List<Tag> Allergens { get; set; }
        
        /// <summary>
        /// The recipe the detail is of: the detail itself.
        /// </summary>
        public Recipe Recipe => this;

        /// <summary>
        /// The recipe's image, as loaded through the client.
        /// </summary>
        [JsonIgnore]
        public System.IO.Stream File { get; set; }

        public class RecipeEntityEmptyException : Exception
        {
            public Cookware Cookware;
        }

        /// <summary>
        /// Throws if RecipeEntities or any entity's SupportedCookware is null. Duplicates are
        /// dropped through Cookware equality, and each cookware stays in the position where it
        /// first appears. The list is rebuilt on every read.
        /// </summary>
        public List<Cookware> AllSupportedCookware
        { 
            get
            {
                List<Cookware> allSupportedCookware = new List<Cookware>();

                RecipeEntities.ForEach(recipeEntity =>
                {

                    recipeEntity.SupportedCookware.ForEach(cookware =>
                    {
                        if (allSupportedCookware.Contains(cookware))
                        {
                            return;
                        }

                        allSupportedCookware.Add(cookware);
                    });
                });

                return allSupportedCookware;
            }
        }
    }
}
