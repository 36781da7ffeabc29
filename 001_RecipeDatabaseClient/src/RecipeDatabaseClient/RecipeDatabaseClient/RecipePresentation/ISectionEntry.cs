/*
 * Declares what a section entry exposes: Title, TitleAux and its SectionEntryInfo details.
 */
using RecipeDatabaseClient.Models;
using System.Runtime.ExceptionServices;

namespace RecipeDatabaseClient.RecipePresentation
{
    public interface ISectionEntry
    {
        string Title { get; }
        string TitleAux { get; }

        SectionEntryInfo Info { get; }
    }
}
