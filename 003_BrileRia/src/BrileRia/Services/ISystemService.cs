namespace BrileRia.Services
{
    /// <summary>
    /// The system of the device; the iOS app hands in its implementation.
    /// </summary>
    public interface ISystemService
    {
        /// <summary>
        /// The model of the device the app runs on.
        /// </summary>
        string DeviceModel { get; }
    }
}
