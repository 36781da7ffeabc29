/*
 * Parses a value label into a FoodKindEnum through a four-entry table built in the constructor.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    public class FoodKind : ValueListParameter<FoodKindEnum>
    {
        private readonly Dictionary<string, FoodKindEnum> _foodKinds;

        protected override Dictionary<string, FoodKindEnum> Values
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _foodKinds;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FoodKind()
        {
            // Vegetables, Macaronis, Rice and Others each have one label. A label outside the
            // table leaves Value at the enum default rather than falling back to Others.
            _foodKinds = new Dictionary<string, FoodKindEnum>
            {
                {"<0>", FoodKindEnum.Vegetables},
                {"<1>", FoodKindEnum.Macaronis},
                {"<2>", FoodKindEnum.Rice},
                {"<3>", FoodKindEnum.Others}
            };
        }
    }
}
