/*
 * Message categories with distinct, ascending numeric values; Undefined is zero.
 */
namespace ComfortControl
{
    public enum UserMessageKind
    {
        Undefined = 0,
        Status = 999,
        Alert=9999,
        Command=99999,
        Connection=100999
    }
}
