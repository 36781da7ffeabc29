using System;
using System.Collections.Generic;
using RecipeDatabaseClient.Models;

namespace BrileRia.Views.Components
{
    /// <summary>
    /// The chooser of the cookware a recipe is cooked in; the view implements it.
    /// </summary>
    public interface ICookwareChooser
    {
        /// <summary>
        /// Called with the cookware the user chose.
        /// </summary>
        Action<Cookware> ChoseCookwareEvent { get; set; }

        /// <summary>
        /// The text the chooser shows for the chosen cookware.
        /// </summary>
        string DisplayedValue { get; set; }

        /// <summary>
        /// The cookware selected in the chooser.
        /// </summary>
        Cookware SelectedItem { get; set; }

        /// <summary>
        /// Whether the cookware is among those the chooser lists.
        /// </summary>
        bool IsPotInfoItemListed(Cookware cookware);

        /// <summary>
        /// Lists the cookware to choose from, in this order.
        /// </summary>
        void Sort(IEnumerable<Cookware> cookwares);

        /// <summary>
        /// Raised when the chooser is shown or hidden.
        /// </summary>
        event EventHandler VisibilityChanged;
    }
}
