using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BrileRia.Storage;

namespace BrileRia.Core.CookAssistant.Instructions
{
    public abstract class CookInstructions : IEnumerable<CookInstruction>
    {
        public abstract List<CookInstruction> AllInstructions { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InsertNewInstructionAfter(CookInstruction.CookState state, CookInstruction newInstruction)
        {
            if (AllInstructions.Count <= 0)
            {
                return;
            }

            var index = AllInstructions.FindIndex(x => x.State == state);
            
            if (index == -1)
            {
                return;
            }

            try
            {
                var oldInstruction = AllInstructions[index];
                AllInstructions.Insert(index + 1, newInstruction);
                newInstruction.Instruction.NextInstruction = oldInstruction.Instruction.NextInstruction;
                oldInstruction.Instruction.NextInstruction = newInstruction.Instruction;
            }
            catch (Exception e)
            {
#if APP_CENTER
                ExceptionStorage.StoreException(e);
                AnalyticsHelper.TrackException(e);
#endif
            }
        }

        public IEnumerator<CookInstruction> GetEnumerator() => AllInstructions.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
