/*
 * Pairs a cooking-sequence state with the Instruction shown for it; the instruction sets build
 * lists of these pairs, one per step, in step order.
 */
using System.Runtime.CompilerServices;
using RecipeDatabaseClient.Cooking.Parameters;

namespace BrileRia.Core.CookAssistant.Instructions
{
    public class CookInstruction
    {
        /// <summary>
        /// Initial is the first member and so the default value, which the timer base uses for its
        /// empty placeholder slots. Not every state appears in the sequences shown.
        /// </summary>
        public enum CookState
        {
            Initial,
            Running,
            Paused,
            End,
            PressureRelease,
            Boiling,
            TakeInUnder,
            SoftCooking,
            WaitingController,
            HobSetupZoneSelect,
            HobSetupZoneSelected,
            HobSetupZoneSelectedWait,
            HobSetupPowerOff,
            HobSetupPowerOn,
            HobSetupExtOff,
            HobSetupExtOn,
            PotSetupPress,
            PotSetupConnecting,
            HobInstruction,
        }

        private CookState _state;
        private Instruction _instruction;
        public CookState State
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _state;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _state = value;
        }
        public Instruction Instruction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _instruction;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _instruction = value;
        }

        /// <summary>
        /// Stores both values as given; a null instruction is accepted and marks a placeholder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CookInstruction(CookState state, Instruction instruction)
        {
            State = state;
            Instruction = instruction;
        }
    }
}
