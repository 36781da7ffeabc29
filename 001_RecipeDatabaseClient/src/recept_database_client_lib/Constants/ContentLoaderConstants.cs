namespace RecipeDatabaseClient.Constants
{
    /// <summary>
    /// Translation keys of the recipe facts the content loader shows.
    /// </summary>
    public static class ContentLoaderConstants
    {
        public const string Constonly = "total_time";
        public const string Active = "active_time";
        public const string Passive = "passive_time";
        public const string ConstOnly = "minutes_short";
    }
}
