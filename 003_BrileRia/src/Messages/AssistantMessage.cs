/*
 * Message data only: an Assistant reference and a termination flag, with no behavior.
 */
using BrileRia.Core.CookAssistant.Assistants;

namespace BrileRia.Messages
{
    public class AssistantMessage
    {
        /// <summary>
        /// Defaults to false unless the sender sets it.
        /// </summary>
        public bool AssistantInTermination;
        public Assistant Assistant;
    }
}
