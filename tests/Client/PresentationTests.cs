/*
 * Checks how CollectionRecipe, CollectionBaseRecipe and CookSetup turn recipe details into
 * categories, sections, facts, cookware and cook scenarios, without a running server or app start.
 * Recipe reads the server's recipes.json from the source tree and returns the one recipe with the
 * given label. Cooking loads that recipe into a CollectionRecipe and returns its category that
 * holds a cook scenario.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using RecipeDatabaseClient.Cooking.Parameters;
using RecipeDatabaseClient.Cooking.Scenario;
using RecipeDatabaseClient.Models;
using RecipeDatabaseClient.RecipePresentation;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// The recipe presentation of the server stand-in's recipes: categories, sections, cook setups and scenarios.
    /// </summary>
    public class PresentationTests
    {
        private class Texts : ITranslationProvider
        {
            public string Accessories => "Utensils:";
            public string CookTime => "Cooking time:";
            public string PreparationTime => "Preparation time:";
            public string Persons => "Persons:";
        }

        private static RecipeDetail Recipe(string label)
        {
            // TrimEnd drops the trailing separator, so Parent starts from the output folder
            // itself. Four Parent steps then climb to the folder that holds the stubs directory.
            var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            var file = Path.Combine(output.Parent.Parent.Parent.Parent.FullName, "stubs", "RecipeServer", "data", "recipes.json");
            // The {server} placeholders become a loopback base so the URLs in the file parse.
            // Single throws unless exactly one recipe has the label.
            var text = File.ReadAllText(file).Replace("{server}", "http://127.0.0.1");
            return JsonConvert.DeserializeObject<List<RecipeDetail>>(text).Single(recipe => recipe.Label == label);
        }

        private static Category Cooking(RecipeDetail recipe)
        {
            var collection = new CollectionRecipe();
            collection.LoadRecipe(new Texts(), recipe, recipe.RecipeEntities[0]);
            return collection.Categories.Single(category => category.Sections.Any(section => section.HasCookScenario));
        }

        [Fact]
        public void RecipeBecomesCategoriesWithSectionsAndTheScenarioOfItsCookSetup()
        {
            var recipe = Recipe("Beef stew");

            var collection = new CollectionRecipe();
            collection.LoadRecipe(new Texts(), recipe, recipe.RecipeEntities[0]);

            // Categories without sections are dropped, and the remaining ones come in the order
            // Ingredients, Preparation, Cooking.
            var withSections = collection.Categories.Where(category => category.Sections.Count > 0).ToList();
            Assert.Equal(new[] { "Ingredients", "Preparation", "Cooking" }, withSections.Select(category => category.Title));
            // Ingredient titles carry HTML bold markup around the ingredient name.
            Assert.Contains("<b>Beef</b>", withSections[0].Sections[0].Entries[0].Title);
            var cooking = withSections[2].Sections.Single();
            var scenario = Assert.IsType<DuromaticScenario>(cooking.CookScenario);
            Assert.Equal(PressureLevelRing.High, scenario.PressureLevel.Value);
            Assert.Equal(PressureReleaseKind.Natural, scenario.PressureRelease.Value);
            Assert.Equal(TimeSpan.FromMinutes(35), scenario.CookTime.Time);
            // The cooking section's TitleAux includes the 35-minute cook time.
            Assert.Contains("35 min", cooking.TitleAux);
        }

        [Theory]
        [InlineData("Vegetable soup", typeof(TimerScenario))]
        [InlineData("Basmati rice", typeof(SoftCookingScenario))]
        [InlineData("Soft boiled eggs", typeof(BoilCookingScenario))]
        public void CookSetupGetsTheScenarioThatTakesItsParameters(string label, Type scenario)
        {
            // Each label's cook section must yield the scenario type given for it in InlineData.
            var section = Cooking(Recipe(label)).Sections.Single(it => it.HasCookScenario);

            Assert.IsType(scenario, section.CookScenario);
        }

        [Fact]
        public void CookSetupOfARecipeWithoutPressureGetsTheNorwegianPot()
        {
            var recipe = Recipe("Steamed broccoli");
            // The parameters come from the first entity's third recipe part, at index 2.
            var setup = new CookSetup(recipe, recipe.RecipeEntities[0], recipe.RecipeEntities[0].RecipePartEntities[2].Parameters);

            Assert.Equal(Cookware.NorwegianPotId, setup.SupportedCookwares.Single().Id);
            Assert.IsType<RecipeDatabaseClient.Cooking.Cookware.DurothermHotpan>(setup.Cookware);
            var scenario = Assert.IsType<CookControllerScenario>(setup.Scenario);
            Assert.Equal(CookStrategyKind.Softcook, scenario.CookStrategy.Value);
            Assert.Equal(40, scenario.FillingAmount.Quantity);
            Assert.Contains(setup.VisiblePopupKeyValues, keyValue => keyValue.Key == "filling amount");
            // The filling amount appears among the popup's key values, while neither it nor the
            // cook strategy appears among the section's.
            Assert.DoesNotContain(setup.VisibleSectionKeyValues, keyValue => keyValue.Key == "filling amount" || keyValue.Key == "cook strategy");
        }
    
        [Fact]
        public void BaseRecipeHasItsSectionFactsAndCookSetups()
        {
            var recipe = Recipe("Basic tomato sauce");

            var collection = new CollectionBaseRecipe();
            collection.LoadRecipe(new Texts(), recipe, recipe.RecipeEntities[0]);

            Assert.Equal("Tomato sauce", collection.BaseRecipe.Entities.Single().RecipePart);
            // The base recipe's cook setups give 25 and 45 minutes in that order, and all of them
            // are TimerScenario.
            Assert.Equal(new[] { 25, 45 }, collection.CookSetups.Select(setup => setup.Scenario.GetTotalMinutes()));
            Assert.All(collection.CookSetups, setup => Assert.IsType<TimerScenario>(setup.Scenario));
            // The facts list must hold the image URL and a total_time of "45 min".
            Assert.Contains(collection.FactsList, fact => fact.Key == "Image URL" && fact.Value == recipe.ImageBig.Url.ToString());
            Assert.Contains(collection.FactsList, fact => fact.Key == "total_time" && fact.Value == "45 min");
        }
    }
}
