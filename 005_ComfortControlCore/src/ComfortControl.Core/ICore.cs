namespace ComfortControl
{
    /// <summary>
    /// Marks the core layer of the comfort shell chain (Core ← Stove ← Pan ← Control ← Food).
    /// </summary>
    public interface ICore
    {
    }

    /// <summary>
    /// Marks a stove layer of the comfort shell chain.
    /// </summary>
    public interface IStove
    {
    }

    /// <summary>
    /// Marks a pan layer of the comfort shell chain.
    /// </summary>
    public interface IPan
    {
    }

    /// <summary>
    /// Marks a control layer of the comfort shell chain.
    /// </summary>
    public interface IControl
    {
    }
}
