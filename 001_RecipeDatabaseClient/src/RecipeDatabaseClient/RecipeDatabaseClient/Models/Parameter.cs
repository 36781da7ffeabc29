using System;
using Newtonsoft.Json;
using RecipeDatabaseClient.RecipePresentation;

namespace RecipeDatabaseClient.Models
{
    /// <summary>
    /// Class to declare a parameter, it's value and the necessary labels according to the language setting in the app.
    /// </summary>
    public class Parameter : BaseModel, ISectionEntry
    {
        /// <summary>
        /// The varius ways a parameter can be visisble in the UI.
        /// <br />
        /// <see cref="Hidden"/>: The parameter has no impact on the UI.
        /// <br />
        /// <see cref="VisibleRecipe"/>:The parameter is visible on the recipe overview.
        /// <br />
        /// <see cref="VisiblePopup"/>: The parameter is visible in the steam release popup.
        /// <br />
        /// <see cref="VisibleBoth"/>: The parameter is visible in both views.
        /// </summary>
        public enum ParameterVisibility { Hidden, VisibleRecipe, VisiblePopup, VisibleBoth }

        /// <summary>
        /// The label for the parameter in the database standard language. 
        /// </summary>
        [JsonProperty("parameter")]
        public string ParameterLabel { get; set; }

        /// <summary>
        /// The language independend key to determine label of the parameter in different languages.
        /// </summary>
        [JsonProperty("parameter_identification")]
        public string ParameterIdentification { get; set; }

        /// <summary>
        /// An Icon or similar to represent visually represent the parameter.<br />
        /// Will be <c>null</c> if no image was provided in the model.
        /// </summary>
        [JsonProperty("parameter_img")]
        public Image ParameterImg { get; set; }

        /// <summary>
        /// The label for the parameter value in the database standard language. <br />
        /// For some parameters <see cref="ParameterValueLabel"/> will be <c>null</c>, e.g., Servings.
        /// </summary>
        [JsonProperty("parameter_value")]
        public string ParameterValue { get; set; }

        /// <summary>
        /// The language independend key to determine label(s) of the parameter value.
        /// </summary>
        [JsonProperty("parameter_value_label")]
        public string ParameterValueLabel { get; set; }

        /// <summary>
        /// An Icon or similar to represent visually represent the parameter value.<br />
        /// Will be <c>null</c> if no image was provided in the model.
        /// </summary>
        [JsonProperty("parameter_value_img")]
        public Image ParameterValueImg { get; set; }

        private float? _quantity;

        /// <summary>
        /// An ammount of to use with the given parameter ralated to
        /// </summary>
        [JsonProperty("quantity")]
        public float? Quantity
        {
            get
            {
                if (_quantity == null)
                {
                    return null;
                }
                // The getter rounds up again. This changes nothing for a value the setter already
                // rounded.
                return (float)(Math.Ceiling((decimal)_quantity * 10) / 10);
            }

            set
            {

                // Assigning null is ignored and the previous quantity stays, so once set it cannot
                // be cleared this way.
                if (value == null)
                {
                    return;
                }
                // Rounds up to one decimal, so 2.31 gives 2.4 and -2.31 gives -2.3. A NaN, an
                // infinity or a value outside the decimal range throws OverflowException on the
                // cast.
                _quantity = (float?)(Math.Ceiling((decimal)value * 10) / 10);
            }
        }

        [JsonProperty("quantity_unit")]
        public string QuantityUnit { get; set; }

        [JsonProperty("quantity_unit_identification")]
        public string QuantityUnitIdentification { get; set; }

        [JsonProperty("parameter_order")]
        public int Order { get; set; }

        /// <summary>
        /// Newtonsoft accepts either the member name or its number in declaration order, Hidden 0
        /// to VisibleBoth 3.
        /// </summary>
        [JsonProperty("parameter_visibility")]
        public ParameterVisibility Visibility { get; set; }

        /// <summary>
        /// The Quantity before the calculation of other referenced quantities (e.g. mealplans).<br/>
        /// This is the value that in the editor might be displayed to the editor.<br/>
        /// The client does not need to set this value.
        /// </summary>
        public float? OriginalQuantity { get; set; }

        /// <summary>
        /// What a parameter stands for: a value to cook with, or a cookware the recipe part supports.
        /// </summary>
        public enum ParameterType { Cooking, SupportedCookware }

        /// <summary>
        /// The cookware of a <see cref="ParameterType.SupportedCookware"/> parameter, otherwise <c>null</c>.
        /// </summary>
        [JsonProperty("cookware")]
        public Cookware Cookware { get; set; }

        /// <summary>
        /// Derived only from whether Cookware is present. There is no JSON field for the type.
        /// </summary>
        public ParameterType Type => Cookware != null ? ParameterType.SupportedCookware : ParameterType.Cooking;

        public string Title => ParameterLabel;

        /// <summary>
        /// A null Quantity or QuantityUnit leaves an empty slot, so 1.5 with "l" gives "1.5 l" and
        /// a missing quantity gives " l".
        /// </summary>
        public string TitleAux => $"{Quantity} {QuantityUnit}";

        /// <summary>
        /// Parameters have no entry info, unlike IngredientEntity.
        /// </summary>
        public SectionEntryInfo Info => null;

        /// <summary>
        /// Explicit numbers: Na is -1 and marks any identification that is not a steam release.
        /// </summary>
        public enum SteamReleaseState { Passiv = 0, Manual = 1, Fast = 2, Na = -1 }

        /// <summary>
        /// Returns the relase state enum of the releases steam.
        /// </summary>
        public SteamReleaseState GetSteamReleaseState
        {
            get
            {
                // Exact, case-sensitive match. Null or any other identification falls through to
                // Na.
                switch (ParameterIdentification)
                {
                    case "steam_passive":
                        return SteamReleaseState.Passiv;

                    case "steam_manual":
                        return SteamReleaseState.Manual;

                    case "steam_fast":
                        return SteamReleaseState.Fast;

                    default:
                        return SteamReleaseState.Na;
                }
            }
        }
    }
}
