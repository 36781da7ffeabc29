using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Models;
using Newtonsoft.Json;

namespace RecipeDatabaseClient.Cooking.Cookware
{
    public class CookwareBuilder
    {
        private readonly Dictionary<string, Type> _specialScenarioCookware;
        private readonly Type _defaultCookwareType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CookwareBuilder()
        {

        }
    }
}
