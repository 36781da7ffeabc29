using System;

namespace BrileRia.Core.Cooktop
{
    /// <summary>
    /// The view that draws a cooktop and its zones; the platform hands in its implementation.
    /// </summary>
    public interface IPresenter
    {
        /// <summary>
        /// The cooktop drawn.
        /// </summary>
        BaseCooktop Cooktop { get; }

        /// <summary>
        /// A zone of the cooktop was clicked.
        /// </summary>
        event EventHandler<Zone> ZoneClicked;
    }
}
