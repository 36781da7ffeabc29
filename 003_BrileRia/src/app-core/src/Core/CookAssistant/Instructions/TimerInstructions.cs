using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BrileRia.Core.CookAssistant.Instructions
{
    /// <summary>
    /// Parent class for all timed cooking recipes.
    /// </summary>
    public class TimerInstructions : CookInstructions
    {
        private readonly List<CookInstruction> _all;

        public override List<CookInstruction> AllInstructions => _all;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimerInstructions()
        {
            _all = new List<CookInstruction>
            {
                new CookInstruction(default, null),
                new CookInstruction(default, null),
                new CookInstruction(default, null),
                new CookInstruction(default, null),
                new CookInstruction(default, null)
            };
        }
    }
}
