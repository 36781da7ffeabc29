/*
 * Parses a value label into a FoodAddPointEnum: BeforeReach, AfterReach or DuringCook.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    public class FoodAddPoint : ValueListParameter<FoodAddPointEnum>
    {
        private readonly Dictionary<string, FoodAddPointEnum> _foodAddPoints;

        protected override Dictionary<string, FoodAddPointEnum> Values
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _foodAddPoints;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FoodAddPoint()
        {
            // Three labels are known, in the order BeforeReach, AfterReach, DuringCook. An unknown
            // label leaves Value at the enum default, so a new server label needs its own entry
            // here.
            _foodAddPoints = new Dictionary<string, FoodAddPointEnum>
            {
                {"<0>", FoodAddPointEnum.BeforeReach},
                {"<1>", FoodAddPointEnum.AfterReach},
                {"<2>", FoodAddPointEnum.DuringCook}
            };
        }
    }
}
