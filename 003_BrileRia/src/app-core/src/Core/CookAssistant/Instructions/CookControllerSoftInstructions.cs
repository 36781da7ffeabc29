using RecipeDatabaseClient.Cooking.Parameters;
using ComfortControl.Facade;
#if OTHER_APP_FRAMEWORK
using BrileRia.Core.CookAssistant.Instructions.CookAssistant.Instructions;
#endif
using static BrileRia.Core.CookAssistant.Instructions.CookAnimations;
using State = ComfortControl.Facade.CookProcess.State;
using CCInstructions = ComfortControl.Facade.CookInstructions;
using System.Runtime.CompilerServices;


namespace BrileRia.Core.CookAssistant.Instructions
{
    public class CookControllerSoftInstructions : CookControllerInstructions
    {
        public CookControllerSoftInstructions(bool guidedCooking)
        : base(guidedCooking)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void SetLowerText(Instruction instruction, State state)
        {
            if (state != State.Block)
                return;
            if (instruction.CurrentAnimation == Animation.DCLidOpen)
                instruction.LowerText = "Waiting for stove to heat up…";
            else
                instruction.LowerText = "Waiting for cooking controller…";
        }
    }
}
