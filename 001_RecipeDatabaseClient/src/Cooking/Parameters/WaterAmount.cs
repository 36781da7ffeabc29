/*
 * Parses a value label into a WaterAmountEnum through a five-entry table.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    public class WaterAmount : ValueListParameter<WaterAmountEnum>
    {
        private readonly Dictionary<string, WaterAmountEnum> _waterAmounts;

        protected override Dictionary<string, WaterAmountEnum> Values
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _waterAmounts;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WaterAmount()
        {
            // Labels don't follow the order Low, Mid, High: the second label gives High and the
            // third gives Mid. Niet and Yes come after them, and an unknown label leaves Value at
            // the enum default.
            _waterAmounts = new Dictionary<string, WaterAmountEnum>
            {
                {"<0>", WaterAmountEnum.Low},
                {"<1>", WaterAmountEnum.High},
                {"<2>", WaterAmountEnum.Mid},
                {"<3>", WaterAmountEnum.Niet},
                {"<4>", WaterAmountEnum.Yes}
            };
        }
    }
}
