namespace BrileRia.Services
{
    /// <summary>
    /// The system of the device; the iOS app hands in its implementation.
    /// </summary>
    public interface ISystemService
    {
        /// <summary>
        /// Opens the address in the system's browser or document viewer.
        /// </summary>
        void OpenUrl(string url);

        /// <summary>
        /// Removes the app's program notices shown by the system.
        /// </summary>
        void ProgramNoticesRemove();

        /// <summary>
        /// The model of the device the app runs on.
        /// </summary>
        string DeviceModel { get; }
    }
}
