// Duplicate of ComfortControl.StoveKind (ComfortControl.Core/StoveKind.cs is the copy in the build);
// this one belongs to another product and stays out of the build (Compile Remove).
namespace ComfortControl
{
    /// <summary>
    /// Stove kinds
    /// </summary>
    public enum StoveKind
    {
        WOK = 0, RHK, BRAZIER, GASSTOVE, VESTA, MARIA, GENERIC
    }
}
