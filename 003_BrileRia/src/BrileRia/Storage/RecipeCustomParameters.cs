/*
 * One custom numeric value for one parameter type of one part of a recipe. Repository makes one
 * per parameter, keeps them in a list and saves that list as JSON. It treats the pair of recipe
 * entity id and part order as the key to replace.
 */
namespace BrileRia.Storage
{
    public class RecipeCustomParameters
    {
        string _recipeEntityId;
        string _recipePartOrder;
        double _quantitiy;
        string _parameterType;

        public string RecipeEntityID { get => _recipeEntityId; set => _recipeEntityId = value; }
        public string RecipePartOrder { get => _recipePartOrder; set => _recipePartOrder = value; }
        public double Quantity { get => _quantitiy; set => _quantitiy = value; }
        public string ParameterType { get => _parameterType; set => _parameterType = value; }

        /// <summary>
        /// The class has no parameterless constructor, so when Repository.Load reads the file,
        /// Newtonsoft.Json builds each entry through this constructor. It matches the parameter
        /// names to JSON property names.
        /// </summary>
        public RecipeCustomParameters(string recipeEntityId, string recipePartOrder, double quantity, string parameterType)
        {
            RecipeEntityID = recipeEntityId;
            RecipePartOrder = recipePartOrder;
            Quantity = quantity;
            ParameterType = parameterType;
        }
    }
}
