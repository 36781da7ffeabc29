using System.Threading.Tasks;
using RecipeDatabaseClient.Filters;
using RecipeDatabaseClient.Models;

namespace BrileRia.Services
{
    /// <summary>
    /// Provides the data of the recipe database server.
    /// </summary>
    public interface IRestService
    {
        /// <summary>
        /// Connects to the server and loads its API root, regions, cookware and tags.
        /// </summary>
        Task InitializeAsync();

        /// <summary>
        /// Initializes again when the last initialization did not complete, e.g. after a lost connection.
        /// </summary>
        Task TryReInitializeAsync();

        /// <summary>
        /// Loads a page of cookware with the given filter.
        /// </summary>
        Task<PagedResult<Cookware>> LoadAllCookware(BaseFilter filter);

        /// <summary>
        /// Loads the first page of the recipes that pass the filter.
        /// </summary>
        Task<PagedResult<Recipe>> LoadRecipes(BaseFilter filter, int pageSize);

        /// <summary>
        /// Loads the page of recipes that follows the given one, or null when it is the last.
        /// </summary>
        Task<PagedResult<Recipe>> LoadNextRecipes(PagedResult<Recipe> page);

        /// <summary>
        /// Posts the feedback to the server's feedback form; returns the text key of the outcome, which contains
        /// "success" when the server took it.
        /// </summary>
        Task<string> PostFeedback(Feedback feedback);

        /// <summary>
        /// Sends the altitude (in m) of the place the stove stands to the server.
        /// </summary>
        Task PostAltitude(int altitude);

        /// <summary>
        /// Sends the stove chosen or paired (its kind and serial number) and the altitude to the server.
        /// </summary>
        Task PostHobStatus();

        /// <summary>
        /// Whether the device has a network connection.
        /// </summary>
        bool IsInternetAvailable();

        /// <summary>
        /// Whether the server answers.
        /// </summary>
        bool IsServerAvailable();

        /// <summary>
        /// Loads a page of tags with the given filter.
        /// </summary>
        Task<PagedResult<Tag>> LoadAllTags(BaseFilter filter);

        /// <summary>
        /// Loads the recipe's detail with the amounts for the given number of persons and sends it in a
        /// <see cref="BrileRia.Messages.RestClientMessage.RecipeDownload"/> message.
        /// </summary>
        Task<RecipeDetail> LoadRecipeDetail(Recipe recipe, int persons);

        /// <summary>
        /// Loads the videos whose identification starts with the prefix, of the language and topic, from the version on;
        /// the latest version first.
        /// </summary>
        Task<PagedResult<Video>> GetVideoStartsWithLatestVersionAsync(string identificationPrefix, string language, string topic, int minimumVersion, int pageSize);
    }
}
