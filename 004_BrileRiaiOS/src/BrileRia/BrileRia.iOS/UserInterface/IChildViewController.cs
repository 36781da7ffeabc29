/*
 * Contract for child view controllers that receive a navigation parameter and a visibility flag.
 */
namespace BrileRia.iOS.UserInterface
{
    public interface IChildViewController
    {
        #region Properties
        object NavigationParameter { get; set; }

        bool Visible { set; }
        #endregion
    }
}
