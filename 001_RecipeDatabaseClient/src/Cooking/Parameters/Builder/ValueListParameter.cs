/*
 * Maps a parameter's value label to a typed value through a table that each subclass supplies by
 * overriding Values.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.Cooking.Parameters.Builder
{
    public class ValueListParameter<T> : AbstractParameter
    {
        private T _value;
        private readonly Dictionary<string, T> _valuesLookup;

        public T Value
        {
            get => _value;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this._value = value;
            }
        }

        protected virtual Dictionary<string, T> Values
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _valuesLookup;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Parse(Parameter parameter)
        {
            // Values is read through the override, so the subclass table must exist before
            // RawParameter is set; a null or unknown label leaves Value unchanged, which is
            // default(T) on a fresh instance.
            if (parameter.ParameterValueLabel != null && Values.TryGetValue(parameter.ParameterValueLabel, out T value))
            {
                Value = value;
            }
        }

    }
}
