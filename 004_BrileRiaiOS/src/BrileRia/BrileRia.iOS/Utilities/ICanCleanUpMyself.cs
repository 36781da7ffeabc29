/*
 * Contract for objects that release their own resources when asked.
 */
namespace BrileRia.iOS.Utilities
{
    public interface ICanCleanUpMyself
    {
        #region Public Methods
        void CleanUp();

        #endregion
    }
}
