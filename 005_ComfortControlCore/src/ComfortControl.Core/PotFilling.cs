namespace ComfortControl
{
    /// <summary>
    /// Only used on application side to indicate how much the pot is filled.
    /// Values for duple and triple minimum amount were not valid...
    /// Those were seemingly never tested.
    /// Thus, only 5 and 8 are valid values for the release.
    /// For debugging purpose 15 was selected.
    /// </summary>
    public enum PotFilling : short
    {
        filling_min = 15,
        filling_03 = 33,
        filling_05 = 50,
        filling_07 = 67,
        filling_max = 100
    }
}
