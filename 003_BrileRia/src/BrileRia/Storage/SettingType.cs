namespace BrileRia.Storage
{
    /// <summary>
    /// What a click on a setting opens: its values, a page of content, a toggle, a list or a slider.
    /// </summary>
    public enum SettingType { Value, Content, Toggle, List, Slider }
}
