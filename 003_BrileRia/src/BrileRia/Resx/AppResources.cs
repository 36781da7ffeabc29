/*
 * Supplies two fixed English error texts about access to the recipe database, each returned
 * unchanged by a static expression-bodied property.
 */
namespace BrileRia.Resx
{
    /// <summary>
    /// The app's resource texts.
    /// </summary>
    public static class AppResources
    {
        public static string NotAuthorized => "This app is not authorized to access the recipe database.";

        public static string InvalidContract => "The contract with the recipe database is not valid.";
    }
}
