/*
 * Base of the cooking cookware. Initialize copies a server cookware's fields into this object, and
 * SupportedScenarios reports which scenario types the cookware suits.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.Cooking.Cookware
{
    public abstract class AbstractCookware : Models.Cookware
    {
        private readonly List<Type> _supportedScenarios;

        /// <summary>
        /// This reads a field that is never set here, so it is null unless a subclass overrides it;
        /// CookScenarioBuilder treats null as no scenario preference.
        /// </summary>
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
            // Every property to be copied must be listed here; a property added to Models.Cookware
            // but not listed here stays at its default.
            Id = cookware.Id;
            Label = cookware.Label;
            Created = cookware.Created;
            Modified = cookware.Modified;
            Url = cookware.Url;
            ImageBig = cookware.ImageBig;
            ImageSmall = cookware.ImageSmall;
            ImagePictogram = cookware.ImagePictogram;
            Identification = cookware.Identification;
            Description = cookware.Description;
            WebShopUrl = cookware.WebShopUrl;
            Variations = cookware.Variations;
            TotalRecipes = cookware.TotalRecipes;
            Order = cookware.Order;
            AppSettings = cookware.AppSettings;
            Type = cookware.Type;
        }
    }
}
