using BrileRia.Services;

namespace BrileRia.iOS.Services
{
    /// <inheritdoc />
    /// <summary>
    ///     Service to provide localized resources on iOS platform
    /// </summary>
    public class LocalTranslationService : ILocalTranslationService
    {
        
    }
}
