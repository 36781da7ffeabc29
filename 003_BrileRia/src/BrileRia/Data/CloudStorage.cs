namespace BrileRia.Data
{
    /// <summary>
    /// The addresses of the app's pages and documents on its web site.
    /// </summary>
    public static class CloudStorage
    {
        public const string HomeAddress = "https://www.brileria.example";
        public const string FeedbackPageUrl = "feedback";
        public const string HelpPageUrl = "help";
    }
}
