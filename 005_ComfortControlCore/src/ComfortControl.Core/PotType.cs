namespace ComfortControl
{
    /// <summary>
    /// Used to differenciate between the pot type for lid recognition.
    /// So, Duromatic and Hotpan
    /// Origin set to no source.
    /// </summary>
    public enum PotType
    {
        NoSource,
        Duromatic,
        Hotpan
    }
}
