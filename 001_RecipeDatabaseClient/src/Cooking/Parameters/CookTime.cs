/*
 * A numeric cook time whose quantity is read as seconds.
 */
using System;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    public class CookTime : DiscreteParameter
    {
        public override string UnitIdentification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return "<s>";
            }
        }

        public TimeSpan Time
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Quantity is taken as seconds, so a quantity of 90 gives one minute and thirty
                // seconds, and a missing quantity gives zero.
                return TimeSpan.FromSeconds(Quantity);
            }
        }
    }
}
