namespace BrileRia.Device
{
    /// <summary>
    /// Properties of a device in the scan list whose changes are followed.
    /// </summary>
    public enum ScanProperty
    {
        Expanded,
    }

    public static class ScanPropertyExtension
    {
        /// <summary>
        /// The name of the device property the scan property stands for (as in PropertyChanged).
        /// </summary>
        public static string PropertyName(this ScanProperty property)
        {
            return property.ToString();
        }
    }
}
