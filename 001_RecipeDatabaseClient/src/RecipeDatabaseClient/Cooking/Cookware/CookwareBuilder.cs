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
            _specialScenarioCookware = new Dictionary<string, Type>
            {
                {DuromaticComfort.CookwareIdentification, typeof(DuromaticComfort)},
                {"duromatic_cooker", typeof(DuromaticCooker)},
                {"duromatic_frying_pan", typeof(DuromaticFryingPan)},
                {"durotherm_hotpan", typeof(DurothermHotpan)},
                {Models.Cookware.NorwegianPotId.ToString(), typeof(DurothermHotpan)}
            };
            _defaultCookwareType = typeof(Cookware);
        }

        /// <summary>
        /// Returns the cooking cookware for a cookware of the server: the one with its own scenarios where there is
        /// one for its identification (or, for the norwegian pot, its id), else a plain one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AbstractCookware GetCookware(Models.Cookware cookware)
        {
            if (!_specialScenarioCookware.TryGetValue(cookware.Identification ?? cookware.Id.ToString(), out Type type))
            {
                type = _defaultCookwareType;
            }

            var abstractCookware = (AbstractCookware)Activator.CreateInstance(type);
            abstractCookware.Initialize(cookware);
            return abstractCookware;
        }
    }
}
