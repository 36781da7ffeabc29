/*
 * A distinct CookTime subtype, so scenarios can tell it from a plain cook time.
 */
using System.Runtime.CompilerServices;

namespace RecipeDatabaseClient.Cooking.Parameters
{
    public class CookTimeBoil : CookTime
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CookTimeBoil()
        {

        }
    }
}
