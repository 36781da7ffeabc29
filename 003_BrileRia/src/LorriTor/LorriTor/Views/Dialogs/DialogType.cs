namespace BrileRia.Views.Dialogs
{
    /// <summary>
    /// Kinds of dialogs: how a dialog presents its message.
    /// </summary>
    public enum DialogType
    {
        Info,
        Question,
        Error,
    }
}
