/*
 * Plain cookware that CookwareBuilder uses when no special type matches.
 */
using System.Runtime.CompilerServices;

namespace RecipeDatabaseClient.Cooking.Cookware
{
    public class Cookware : AbstractCookware
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Cookware()
        {

        }
    }
}
