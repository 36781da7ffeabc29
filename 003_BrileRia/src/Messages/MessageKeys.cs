namespace BrileRia.Messages
{
    /// <summary>
    /// Names of the messages sent through the MessagingCenter.
    /// </summary>
    public static class MessageKeys
    {
        /// <summary>
        /// Sender and receivers must use this same string, or the message is not delivered.
        /// </summary>
        public const string ApplyAppLanguageMessageKey = "ApplyAppLanguage";
    }
}
