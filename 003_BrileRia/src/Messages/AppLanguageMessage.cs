namespace BrileRia.Messages
{
    /// <summary>
    /// Asks the app to apply a language (sent when the stored language was loaded).
    /// </summary>
    public class AppLanguageMessage
    {
        public AppLanguageMessage(string language)
        {
            Language = language;
        }

        /// <summary>
        /// The language to apply, passed on unchanged from the constructor.
        /// </summary>
        public string Language { get; }
    }
}
