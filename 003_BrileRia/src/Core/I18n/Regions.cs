namespace BrileRia.I18n
{
    /// <summary>
    /// Script regions the language settings offer.
    /// </summary>
    public static class Regions
    {
        /// <summary>
        /// These are identifiers, not display text. As const values they are compiled into their
        /// callers.
        /// </summary>
        public const string WESTERN = "western";
        public const string CHINESE = "chinese";
        public const string JAPANESE = "japanese";
    }
}
