/*
 * Base of every parsed cooking parameter. Setting RawParameter keeps the server's parameter and
 * then runs Parse on it, and subclasses override Parse to fill their typed values.
 */
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient.Cooking.Parameters.Builder
{
    public abstract class AbstractParameter
    {
        private Parameter _rawParameter;

        public Parameter RawParameter
        {
            get => _rawParameter;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // This is stored before Parse runs, so an override can already read RawParameter.
                _rawParameter = value;
                Parse(value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Parse(Parameter parameter)
        {
        }
    }
}
