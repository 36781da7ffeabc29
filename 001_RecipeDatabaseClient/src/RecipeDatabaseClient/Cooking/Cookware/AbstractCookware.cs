using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.Cooking.Cookware
{
    public abstract class AbstractCookware : Models.Cookware
    {
        private readonly List<Type> _supportedScenarios;

        public virtual List<Type> SupportedScenarios
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _supportedScenarios;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(Models.Cookware cookware)
        {
            
        }
    }
}
