/*
 * Checks that the cook parameter builder refuses a pot the food would overfill. A recipe for 2
 * that fills 40 % of a 4 l pot is scaled to the persons cooked for. The builder then either picks
 * a filling and a pot size or throws PotTooSmallException, which carries the limit that was broken
 * and the liters involved.
 */
using System.Collections.Generic;
using BrileRia.Core.CookAssistant.Assistants;
using ComfortControl;
using RecipeDatabaseClient.Cooking.Parameters.Builder;
using RecipeDatabaseClient.Cooking.Scenario;
using RecipeDatabaseClient.Models;
using Xunit;

namespace Tests.CookAssistant
{
    public class CookParameterBuilderTests
    {
        /// <summary>
        /// A recipe for 2 that fills 40 % of a 4 l pot, cooked for the persons given.
        /// </summary>
        private static CookControllerScenario Scenario(float persons, bool expandingFood)
        {
            // GetParameter turns each raw Parameter record into the AbstractParameter the
            // scenario's list holds.
            var builder = new ParameterBuilder();
            var scenario = new CookControllerScenario
            {
                PersonsOriginal = 2,
                PersonsCalculated = persons,
                CookwareVariation = new CookwareVariation { Volume = 4 },
                Parameters = new List<AbstractParameter> { builder.GetParameter(new Parameter { ParameterIdentification = "filling_amount", Quantity = 40 }) }
            };
            if (expandingFood)
            {
                // Adding this parameter is what moves the allowed filling from 68 % down to 50 %
                // in the test below.
                scenario.Parameters.Add(builder.GetParameter(new Parameter { ParameterIdentification = "chewing", ParameterValueLabel = "<0>" }));
            }
            return scenario;
        }

        [Fact]
        public void PotTooSmallAbove68PercentOrAbove50ForFoodThatExpands()
        {
            // for 3 the food fills 60 % of the pot: that fits, unless it expands
            var parameters = new CookParameterBuilder(Scenario(3, false)).Build();
            // At 60 % the filling is reported as filling_07, and the 4 l pot as DM22_4_L.
            Assert.Equal(PotFilling.filling_07, parameters.PotFilling);
            Assert.Equal(PotSize.DM22_4_L, parameters.PotSize);

            // The same 60 % is over the 50 % allowed for expanding food, and 60 % of 4 l gives the
            // 2.4 l reported as needed.
            var expanding = Assert.Throws<CookParameterBuilder.PotTooSmallException>(() => new CookParameterBuilder(Scenario(3, true)));
            Assert.Equal(50, expanding.MaxAllowedFillingPercent);
            Assert.Equal(2.4f, expanding.NeededLiters, 3);

            // For 4 persons the 40 % for 2 doubles to 80 %, which is 3.2 l of the 4 l pot and over
            // the 68 % limit.
            var tooMuch = Assert.Throws<CookParameterBuilder.PotTooSmallException>(() => new CookParameterBuilder(Scenario(4, false)));
            Assert.Equal(68, tooMuch.MaxAllowedFillingPercent);
            Assert.Equal(4, tooMuch.LitersOfPot);
            Assert.Equal(3.2f, tooMuch.NeededLiters, 3);
        }
    }
}
