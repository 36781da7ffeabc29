namespace ComfortControl
{
    /// <summary>
    /// Only used on application side to differenciate pot indication.
    /// Does not have any effect on ComfortControl.
    /// </summary>
    public enum PotSize : short
    {
        HP18_2_L=2,
        HP22_3_L=3,
        DM22_4_L=4,
        HP22_5_L=5,
        DM22_6_L=6,
        DM22_8_L=8
    }
}
