namespace ComfortControl
{
    /// <summary>
    /// This is used only for the ComfortControl.
    /// Thus, all smaller sizes are treated equal.
    /// </summary>
    public enum FoodKind
    {
        liquid,
        small_pieces,
        big_pieces,
        pasty,
        big_in_liquid
    }  
}
