/*
 * Turns a server parameter into a typed cooking parameter. Its identification picks a class from a
 * fixed table, then a new instance is created and handed the raw parameter, which it parses.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.Cooking.Parameters.Builder
{
    public class ParameterBuilder
    {
        private readonly Dictionary<string, Type> _supportedParameters;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParameterBuilder()
        {
            // Keys must equal the identification exactly, since the default comparer is
            // case-sensitive. Two identifications share PressureRelease, so either one gives the
            // same type, and each mapped type needs a public parameterless constructor for
            // Activator.
            _supportedParameters = new Dictionary<string, Type>
            {
                {"cook_time", typeof(CookTime)},
                {"volume_factor", typeof(VolumeFactor)},
                {"temperature", typeof(Temperature)},
                {"filling_amount", typeof(FillingAmount)},
                {"<19>", typeof(FoodKind)},
                {"pr_te_relase", typeof(PressureRelease)},
                {"haus_relase", typeof(PressureRelease)},
                {"sieve_reach", typeof(Sieve)},
                {"pressure_soft_lvl", typeof(CookTimeSoft)},
                {"cook_time_with_boil", typeof(CookTimeBoil)},
                {"water_amount", typeof(WaterAmount)},
                {"max_lvl_power", typeof(MaxHeatPower)},
                {"cookplate_cooking", typeof(CookStrategy)},
                {"hot_start", typeof(HotStart)},
                {"food_add", typeof(FoodAddPoint)},
                {"chewing", typeof(ExpandingFood)},
                {"super_fast", typeof(FragileFood)},
                {"pressure_lvl", typeof(PressureLevel)}
            };
        }

        /// <summary>
        /// Returns the cooking parameter that the given recipe parameter describes, parsed from its values,
        /// or <c>null</c> if the parameter is not one the cooking scenarios know.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AbstractParameter GetParameter(Parameter parameter)
        {
            // This is checked first because Dictionary.TryGetValue throws ArgumentNullException on
            // a null key; CookScenarioBuilder drops the null result.
            if (parameter.ParameterIdentification == null
                || !_supportedParameters.TryGetValue(parameter.ParameterIdentification, out Type type))
            {
                return null;
            }

            var cookParameter = (AbstractParameter)Activator.CreateInstance(type);
            // Setting RawParameter runs Parse, so the returned object already holds its values;
            // for example, the identification temperature gives a Temperature whose Quantity is
            // the parameter's quantity.
            cookParameter.RawParameter = parameter;
            return cookParameter;
        }
    }
}
