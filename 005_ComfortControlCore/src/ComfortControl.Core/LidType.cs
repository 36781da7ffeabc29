/*
 * Lid variants for two pot lines, each single- or double-walled; Undefined is zero.
 */
namespace ComfortControl
{
    public enum LidType
    {
        Undefined,
        DuromaticSingleWall,
        DuromaticDoubleWall,
        HotpanSingleWall,
        HotpanDoubleWall
    }
}
