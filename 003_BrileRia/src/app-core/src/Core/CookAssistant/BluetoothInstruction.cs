using System;
using static BrileRia.Core.CookAssistant.Instructions.CookAnimations;

namespace BrileRia.Core.CookAssistant
{
    /// <summary>
    /// A step of the cook controller that follows the pot's thermometer over Bluetooth.
    /// </summary>
    public class BluetoothInstruction : Instruction
    {
        public BluetoothInstruction(string title, TimeSpan? duration, string[] lines, string currentInfo, string lowerText, Animation animation)
            : base(title, duration, lines, currentInfo, lowerText)
        {
            // Both animation properties start as the same value. The three-line overload reaches
            // here with an empty currentInfo, and with lowerText such as "a\nb\nc".
            CurrentAnimation = animation;
            Animation = animation;
        }

        /// <summary>
        /// A step whose lower text says, in three lines, what it needs of the Bluetooth connection.
        /// </summary>
        public BluetoothInstruction(string title, TimeSpan? duration, string[] lines, string bluetoothLine1, string bluetoothLine2, string bluetoothLine3, Animation animation)
            : this(title, duration, lines, string.Empty, string.Join("\n", bluetoothLine1, bluetoothLine2, bluetoothLine3), animation)
        {
        }
    }
}
