using System.Collections.Generic;

namespace RecipeDatabaseClient.RecipePresentation
{
    /// <summary>
    /// Something that shows cooking parameters as key-values: in the recipe's section and in the popup.
    /// </summary>
    public interface IVisibleKeyValues
    {
        List<VisibleKeyValue> VisibleSectionKeyValues { get; }

        List<VisibleKeyValue> VisiblePopupKeyValues { get; }
    }
}
