using System.Diagnostics;

namespace BrileRia.Helpers
{
    /// <summary>
    /// The cook assistants' log.
    /// </summary>
    public class AssistantLogger
    {
        private static readonly AssistantLogger Logger = new AssistantLogger();

        public static AssistantLogger Instance() => Logger;

        public void Log(string message) => Trace.WriteLine(message, "CookAssistant");
    }

    /// <summary>
    /// The assistant's log under the name Assistant uses.
    /// </summary>
    public static class Logging
    {
        public static void Log(string message) => AssistantLogger.Instance().Log(message);
    }
}
