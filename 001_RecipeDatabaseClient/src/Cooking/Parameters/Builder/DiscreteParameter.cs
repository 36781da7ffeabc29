/*
 * Holds a numeric parameter: Parse copies the server's quantity and unit label, and subclasses add
 * a fixed unit identification and typed views such as a time span.
 */
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.Cooking.Parameters.Builder
{
    public class DiscreteParameter : AbstractParameter
    {
        private double _quantity;
        private string _unitLabel;
        private readonly string _unitSystem;

        public double Quantity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _quantity;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _quantity = value;
            }
        }

        public string UnitLabel
        {
            get => _unitLabel;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _unitLabel = value;
            }
        }

        /// <summary>
        /// The kind of the parameter: the identification the server gives it (e.g. cook_time).
        /// </summary>
        public string Type => RawParameter?.ParameterIdentification;

        /// <summary>
        /// This is get-only and never set here, so it is null unless a subclass overrides it, as
        /// CookTime, Temperature and FillingAmount do.
        /// </summary>
        public virtual string UnitIdentification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Parse(Parameter parameter)
        {
            // A missing quantity becomes 0, so Quantity can't tell an absent value from a real
            // zero.
            Quantity = parameter.Quantity ?? 0;
            UnitLabel = parameter.QuantityUnit;
        }
    }
}
