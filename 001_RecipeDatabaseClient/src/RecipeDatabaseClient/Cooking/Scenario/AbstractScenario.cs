using System;
using System.Collections.Generic;
using System.Linq;
using RecipeDatabaseClient.Cooking.Parameters;
using RecipeDatabaseClient.Cooking.Cookware;
using RecipeDatabaseClient.Cooking.Parameters.Builder;
using RecipeDatabaseClient.Models;
using RecipeDatabaseClient.RecipePresentation;

namespace RecipeDatabaseClient.Cooking.Scenario
{
    /// <summary>
    /// Base class used to define scenario for the cooking session.
    /// </summary>
    public abstract class AbstractScenario
    {
        /// <summary>
        /// Cook setup object.
        /// </summary>
        private CookSetup _cookSetup;

        /// <summary>
        /// The number of persons one execution of the recipe is written for; PersonsCalculated
        /// holds the number it is scaled to.
        /// </summary>
        private float _personsOriginal;
        private float _personsCalculated;
        private List<AbstractCookware> _cookwares;
        private List<AbstractParameter> _parameters;
        private readonly bool _bluetoothNeeded;
        private Models.Cookware _cookware;
        private CookwareVariation _cookwareVariation;
        private Recipe _recipe;
        private int? _number;

        /// <summary>
        /// Setter for cook setup object.
        /// </summary>
        public RecipePresentation.CookSetup CookSetup
        {
            get => _cookSetup;
            set => _cookSetup = value;
        }

        /// <summary>
        /// Setter for original amount of persons for one execution.
        /// </summary>
        public float PersonsOriginal
        {
            get => _personsOriginal;
            set => _personsOriginal = value;
        }

        /// <summary>
        /// Setter for amount of persons for one execution.
        /// </summary>
        public float PersonsCalculated
        {
            get => _personsCalculated;
            set => _personsCalculated = value;
        }

        /// <summary>
        /// Setter for cookwares used in the cooking session.
        /// </summary>
        public List<AbstractCookware> Cookwares
        {
            get => _cookwares;
            set => _cookwares = value;
        }

        /// <summary>
        /// Parameters used in the cooking session.
        /// </summary>
        public List<AbstractParameter> Parameters
        {
            get => _parameters;
            set => _parameters = value;
        }

        /// <summary>
        /// The parameter types this scenario needs, each looked up by its type in Parameters.
        /// </summary>
        public abstract List<Type> NeededParameters { get; }

        /// <summary>
        /// True in this base class, because the constructor always sets it; subclasses override
        /// this to change it.
        /// </summary>
        public virtual bool BluetoothNeeded
        {
            get => _bluetoothNeeded;
        }

        public Models.Cookware Cookware
        {
            get => _cookware;
            set => _cookware = value;
        }

        public CookwareVariation CookwareVariation
        {
            get => _cookwareVariation;
            set => _cookwareVariation = value;
        }

        public Recipe Recipe
        {
            get => _recipe;
            set => _recipe = value;
        }

        public int? Number
        {
            get => _number;
            set => _number = value;
        }

        protected AbstractScenario()
        {
            _bluetoothNeeded = true;
        }

        /// <summary>
        /// True if the parameters give no cooking time.
        /// </summary>
        public bool TimeIsUnknown => _parameters == null || !_parameters.OfType<CookTime>().Any();

        /// <summary>
        /// The cooking time of all the time parameters, in whole minutes.
        /// </summary>
        public int GetTotalMinutes()
        {
            // Partial minutes are summed first and then rounded up, e.g. 2.5 + 3.2 = 5.7 gives 6.
            // With no CookTime the result is 0. A null parameter list throws here, so check
            // TimeIsUnknown first.
            return (int)Math.Ceiling(_parameters.OfType<CookTime>().Sum(time => time.Time.TotalMinutes));
        }

        /// <summary>
        /// Adds the parameters shown in the recipe's section.
        /// </summary>
        public void GetSectionKeyValue(List<VisibleKeyValue> keyValues, CookSetup cookSetup)
        {
            AddKeyValues(keyValues, Parameter.ParameterVisibility.VisibleRecipe);
        }

        /// <summary>
        /// Adds the parameters shown in the popup.
        /// </summary>
        public void GetPopupKeyValue(List<VisibleKeyValue> keyValues, CookSetup cookSetup)
        {
            AddKeyValues(keyValues, Parameter.ParameterVisibility.VisiblePopup);
        }

        /// <summary>
        /// Appends to the caller's list without clearing it. Parameters marked VisibleBoth go into
        /// both the section and the popup.
        /// </summary>
        private void AddKeyValues(List<VisibleKeyValue> keyValues, Parameter.ParameterVisibility visibility)
        {
            // A null parameter list adds nothing.
            foreach (AbstractParameter parameter in _parameters ?? new List<AbstractParameter>())
            {
                Parameter raw = parameter.RawParameter;
                if (raw.Visibility != visibility && raw.Visibility != Parameter.ParameterVisibility.VisibleBoth)
                    continue;
                // A text value wins over the quantity. Otherwise quantity and unit are trimmed so
                // a missing part leaves no stray space, e.g. "200 g" or "3".
                string value = raw.ParameterValue ?? $"{raw.Quantity} {raw.QuantityUnit}".Trim();
                keyValues.Add(new VisibleKeyValue(raw.ParameterLabel, value) { Parameter = parameter });
            }
        }
    }
}
