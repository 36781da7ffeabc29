namespace BrileRia.Services
{
    /// <summary>
    /// Localized resources of the platform; the iOS app hands in its implementation.
    /// </summary>
    public interface ILocalTranslationService
    {
    }
}
