/*
 * Holds one displayed section of a recipe, either a list of entries with a cook setup or a plain
 * list of key values. The entry constructor builds a CookSetup from the recipe data and takes its
 * scenario, then composes the secondary title from the cooking time and cookware.
 */
using Newtonsoft.Json;
using RecipeDatabaseClient.Cooking.Scenario;
using RecipeDatabaseClient.Models;
using System.Collections.Generic;

namespace RecipeDatabaseClient.RecipePresentation
{
    public partial class Section
    {
        private readonly List<VisibleKeyValue> _keyValues = new List<VisibleKeyValue>();
        private readonly List<ISectionEntry> _entries = new List<ISectionEntry>();
        private readonly string _title;
        private readonly string _titleAux;
        private readonly string _hint;
        private readonly Recipe _recipe;
        private readonly RecipeEntity _recipeEntity;
        private readonly CookSetup _cookSetup;
        private readonly AbstractScenario _scenario;


        public Section(List<ISectionEntry> entries, string title = null, string hint = null, List<Parameter> parameters = null, Recipe recipe = null, RecipeEntity recipeEntity = null, int? number = null)
        {
            _entries = entries;
            _title = title;
            _hint = hint;
            _recipeEntity = recipeEntity;
            _recipe = recipe;
            // A null parameter list is replaced by an empty one, so the setup's Parameters and
            // SupportedCookwares are always lists here.
            _cookSetup = new CookSetup(recipe, recipeEntity, parameters ?? new List<Parameter>(), number);
            _scenario = _cookSetup.Scenario;

            // Without key values, the secondary title stays null rather than empty.
            if (!HasKeyValues) return;

            _titleAux = "";

            if (_cookSetup.Scenario != null && !_cookSetup.Scenario.TimeIsUnknown )
            {
                int minutes = _cookSetup.Scenario.GetTotalMinutes();
                _titleAux += " " + minutes + " min";
            }
            // The time gets a leading space and the cookware text joins after two spaces, so 45
            // minutes with cookware text X gives " 45 min  X".
            if (_cookSetup.Cookware != null)
            {
                _titleAux += (_titleAux == "") ? "" : "  ";

                _titleAux += _cookSetup.Cookware.Text;
            }
        }


        /// <summary>
        /// Sections built from key values alone have an empty entry list, no title and no scenario,
        /// so HasCookScenario is false.
        /// </summary>
        public Section(List<VisibleKeyValue> keyValues)
        {
            _keyValues = keyValues;
        }


        public List<VisibleKeyValue> KeyValues => _keyValues;

        public List<ISectionEntry> Entries => _entries;

        public string Title => _title;

        public string TitleAux => _titleAux;

        public string Hint
        {
            get
            {
                return _hint;
            }
        }

        public List<Parameter> Parameters => _cookSetup.Parameters;

        public List<Cookware> SupportedCookwares => _cookSetup.SupportedCookwares;

        public Recipe Recipe => _recipe;

        public RecipeEntity RecipeEntity => _recipeEntity;

        public bool HasCookScenario
        {
            get
            {
                return CookScenario != null;
            }
        }

        public AbstractScenario CookScenario
        {
            get
            {
                return _scenario;
            }
        }


    }
}
