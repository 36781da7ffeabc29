/*
 * Gathers what cooking one recipe entity needs: person counts, ordered parameters and supported
 * cookware. The constructor splits the given parameters into cookware entries and the rest. The
 * two key-value lists are filled lazily by Scenario, which is passed this setup.
 */
using System.Collections.Generic;
using System.Linq;

using RecipeDatabaseClient.Cooking.Scenario;
using RecipeDatabaseClient.Models;
using System;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace RecipeDatabaseClient.RecipePresentation
{


    public partial class CookSetup : IVisibleKeyValues
    {
        public readonly float PersonsOriginal;
        public readonly float PersonsCalculated;

        public readonly List<Parameter> Parameters;
        public readonly List<Cookware> SupportedCookwares;

        public readonly int? RecipePartEntityNumber;

        public readonly Recipe Recipe;
        public readonly RecipeEntity RecipeEntity;


        /// <summary>
        /// Filled on first read and then reused; callers get this same instance, so any changes
        /// they make to it persist.
        /// </summary>
        private readonly List<VisibleKeyValue> m_visibleSectionKeyValue = new List<VisibleKeyValue>();

        private readonly List<VisibleKeyValue> m_visiblePopupKeyValue = new List<VisibleKeyValue>();



        [MethodImpl(MethodImplOptions.NoInlining)]
        public CookSetup(Recipe recipe, RecipeEntity entity, List<Parameter> parameters, int? entityPartNumber = null)
        {
            Recipe = recipe;
            RecipeEntity = entity;

            RecipePartEntityNumber = entityPartNumber;
            // Both counts are 0 when the entity is null.
            PersonsOriginal = entity?.Persons ?? 0;
            PersonsCalculated = entity?.PersonsCalculated ?? 0;

            // With null parameters, Parameters and SupportedCookwares stay null; Section always
            // passes a list.
            if (parameters != null)
            {
                // Cookwares are sorted again by their own Order below, so parameter order only
                // breaks ties between them.
                var cookwareParameters = parameters.Where(param => param.Type == Parameter.ParameterType.SupportedCookware).OrderBy(param => param.Order).ToList();

                var cookwares = new List<Cookware>();

                foreach (var param in cookwareParameters)
                {
                    if (param.Type == Parameter.ParameterType.SupportedCookware)
                    {
                        cookwares.Add(param.Cookware);
                    }
                }

                // Builds a new list without cookware entries, so the caller's list is left
                // unchanged.
                parameters = parameters.Where(param => param.Type != Parameter.ParameterType.SupportedCookware).OrderBy(param => param.Order).ToList();

                // Only the first cookware after this sort is tested: with Orders 2 and 1, the one
                // with Order 1 decides, and if it is not pressure cook the list becomes one pot.
                cookwares = cookwares.OrderBy(cw => cw.Order).ToList();

                // cooking environments other than pressure cook dont need cookware so the cookware just gets set to norwegian pot
                if (cookwares.Count > 0 && !cookwares[0].IsPressureCook)
                {
                    cookwares.Clear();
                    cookwares.Add(new Cookware() { Id = Cookware.NorwegianPotId });
                }

                SupportedCookwares = cookwares;

                Parameters = parameters;
            }

        }


        public List<VisibleKeyValue> VisibleSectionKeyValues
        {
            get
            {
                // If the scenario adds nothing, the list stays empty and the scenario is asked
                // again on the next read; with no scenario, an empty list is returned.
                if (m_visibleSectionKeyValue.Count == 0 && Scenario != null)
                {
                    Scenario.GetSectionKeyValue(m_visibleSectionKeyValue, this);
                }

                return m_visibleSectionKeyValue;
            }

        }

        public List<VisibleKeyValue> VisiblePopupKeyValues
        {
            get
            {
                if (m_visiblePopupKeyValue.Count == 0 && Scenario != null)
                {
                    Scenario.GetPopupKeyValue(m_visiblePopupKeyValue, this);
                }

                return m_visiblePopupKeyValue;
            }

        }
     
    }

}
