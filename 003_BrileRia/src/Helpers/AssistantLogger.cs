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

        /// <summary>
        /// Logs a value of the cook controller assistant (the name its log calls take).
        /// </summary>
        public static void Trace(object message) => Log(message?.ToString());
    }
}
