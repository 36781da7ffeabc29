/*
 * A distinct CookTime subtype that scenarios match by its exact type.
 */
using System.Runtime.CompilerServices;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    public class CookTimeSoft : CookTime
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CookTimeSoft()
        {

        }
    }
}
