/*
 * Names when food enters the pot: at the start, into hot liquid, or into boiling liquid.
 */
namespace ComfortControl
{
    public enum FoodAddingPoint
    {
        FromBeginning,
        InHotLiquid,
        InBoilingLiquid
    }
}
