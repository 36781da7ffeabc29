/*
 * Turns a value label into a bool through a two-entry table that every subclass inherits
 * unchanged.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace RecipeDatabaseClient.Cooking.Parameters.Builder
{
    public abstract class BooleanParameter : ValueListParameter<bool>
    {
        private readonly Dictionary<string, bool> _booleanValues;

        protected override Dictionary<string, bool> Values
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _booleanValues;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected BooleanParameter()
        {
            // One label gives true and the other gives false; any other label, or a null one,
            // leaves Value at false, the bool default.
            _booleanValues = new Dictionary<string, bool>
            {
                {"<0>", true},
                {"<1>", false}
            };
        }
    }
}
