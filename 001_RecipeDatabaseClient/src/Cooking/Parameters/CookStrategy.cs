/*
 * Parses a value label into a CookStrategyKind, choosing between Boil and Softcook.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    public class CookStrategy : ValueListParameter<CookStrategyKind>
    {
        private readonly Dictionary<string, CookStrategyKind> _cookStrategys;

        protected override Dictionary<string, CookStrategyKind> Values
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _cookStrategys;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CookStrategy()
        {
            // Only two labels are known, the first giving Boil and the second Softcook; any other
            // label leaves Value at the enum default.
            _cookStrategys = new Dictionary<string, CookStrategyKind>
            {
                {"<0>", CookStrategyKind.Boil},
                {"<1>", CookStrategyKind.Softcook}
            };
        }
    }
}
