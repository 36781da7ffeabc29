/*
 * Wraps a recipe database Client for the app. InitializeAsync must run first: it creates the
 * client, subscribes to its state events and loads the API root, whose cookware, tag, recipe and
 * video links the list loaders then follow. Regions, cookware and tags are loaded eagerly into
 * fields, while recipes, details, videos and device status are fetched on each call. CleanUp tears
 * down the client and caches, and the _initialized flag lets TryReInitializeAsync redo a setup
 * that failed part way. The internal fields are shared with RestServiceExtension, which reads the
 * client and the controller message cache.
 */
using BrileRia.Core.AppOfflineState;
using BrileRia.ExceptionHandling;
using BrileRia.Notification;
using BrileRia.Resx;
using Newtonsoft.Json;
using RecipeDatabaseClient;
using RecipeDatabaseClient.Filters;
using RecipeDatabaseClient.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace BrileRia.Model
{
    /// <summary>
    /// Service providing recipe database data based on a web service.
    /// </summary>
    public class RestService : Services.IRestService
    {
        /// <summary>
        /// Maximum page size for paged requests.
        /// </summary>
        internal const int MaxPageSize = 100000;

        /// <summary>
        /// Regions keyed by their Code, filled by InitializeAsync; PostFeedback falls back to the
        /// first of them when no current region is set.
        /// </summary>
        private Dictionary<string, Region> _regions;
        private List<ViewElement> _viewElements;
        private List<Document> _documents;
        private List<Accessory> _accessories;
        /// <summary>
        /// Recipe details keyed by the recipe id as a string, written by LoadRecipeDetail; CleanUp
        /// creates it, so it exists only after CleanUp or InitializeAsync has run.
        /// </summary>
        private Dictionary<string, RecipeDetail> _recipeDetails;
        private List<Tag> _tags;

        /// <summary>
        /// API root loaded by InitializeAsync; its links are the start URIs of the list requests,
        /// so those methods need a completed initialization.
        /// </summary>
        internal Root _currentRoot;
        internal Client _client;
        /// <summary>
        /// Controller messages per cookware identification, filled and read by RestServiceExtension
        /// and emptied by CleanUp.
        /// </summary>
        internal Dictionary<string, IEnumerable<CookControllerMessage>> _cachedControllerMessages;
        internal Region _currentRegion;

        /// <summary>
        /// Translates client connection events into MessagingCenter messages sent by this service;
        /// event types not handled here are ignored.
        /// </summary>
        private void RecipeDBClientStateChanged(object sender, ClientEventArgs e)
        {
            switch (e.EventType)
            {
                case ClientEventArgs.ClientEventType.ConnectionClosed:
                        MessagingCenter.Instance.Send(this, BrileRia.Messages.SendMessages.ConnectionLost);
                    break;
                case ClientEventArgs.ClientEventType.ConnectionEstablished:
                        MessagingCenter.Instance.Send(this, BrileRia.Messages.SendMessages.ConnectionReestablished);
                    break;
                case ClientEventArgs.ClientEventType.NotAuthorized:
                    // The payload text depends on the exception message: one containing "403"
                    // sends AppResources.NotAuthorized, and any other sends
                    // AppResources.InvalidContract.
                    MessagingCenter.Instance.Send(this, BrileRia.Messages.SendMessages.NotAuthorized, e.Error.Exception.Message.Contains("403") ? AppResources.NotAuthorized : AppResources.InvalidContract);
                    break;
                // A server error is reported as not authorized only when its exception message
                // contains "455"; other server errors send nothing. The same "403" check then
                // picks the text, so a message with "455" and no "403" sends InvalidContract.
                case ClientEventArgs.ClientEventType.ServerError when e.Error.Exception.Message.Contains("455"):
                    MessagingCenter.Instance.Send(this, BrileRia.Messages.SendMessages.NotAuthorized, e.Error.Exception.Message.Contains("403") ? AppResources.NotAuthorized : AppResources.InvalidContract);
                    break;
            }
        } 

        private List<Cookware> _allCookwares;
        /// <summary>
        /// Contains all Cookwares
        /// </summary>    
        public List<Cookware> AllCookwares
        {
            get { return _allCookwares; }
            private set
            {
                _allCookwares = value;
            }
        }

        #region Other functions
        /// <summary>
        /// Base URL of the web service.
        /// </summary>
        public string BaseUrl { get; }

        /// <summary>
        /// Identifies this installation of the app, e.g. in Analytics.
        /// </summary>
        public string DeviceId => BrileRia.Storage.Repository.Instance.AnalyticsUserId.Value;


        /// <summary>
        /// Cleans up the service.
        /// </summary>
        public void CleanUp()
        {
            // Cleared first and set again only at the end of a complete InitializeAsync, so after
            // CleanUp a call to TryReInitializeAsync reloads.
            _initialized = false;
            if (_client != null)
            {
                // Unsubscribed before disposal, so the old client can no longer raise connection
                // messages through this service.
                _client.ClientStateChanged -= RecipeDBClientStateChanged;
                _client.Dispose();
                _client = null;
            }
            // Regions, cookware and tags are kept here; the next InitializeAsync replaces them.
            _currentRoot = null;
            _recipeDetails = new Dictionary<string, RecipeDetail>();
            _cachedControllerMessages = new Dictionary<string, IEnumerable<CookControllerMessage>>();
        } 
        /// <summary>
        /// Initializes a new instance of <see cref="RestService"/>.
        /// </summary>
        public RestService()
        {
            }

        /// <summary>
        /// Initializes a new instance of <see cref="RestService"/> for the web service at the given base URL.
        /// </summary>
        public RestService(string baseUrl) : this()
        {
            BaseUrl = baseUrl;
        }
        #endregion

        private bool _initialized;

        /// <summary>
        /// A client of the server at BaseUrl, keeping its file cache in the app's data folder.
        /// </summary>
        private Client CreateClient() => new Client(string.IsNullOrEmpty(BaseUrl) ? null : new Uri(BaseUrl), System.IO.Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "filecache"));

        /// <summary>
        /// Connects to the web service and loads its API root, the regions, all cookware and all tags.
        /// </summary>
        public async Task InitializeAsync()
        {
            // CleanUp runs first, so a repeated initialization disposes the previous client and
            // starts with empty caches.
            CleanUp();
            _client = CreateClient();
            _client.ClientStateChanged += RecipeDBClientStateChanged;

            // The root document is read first because the cookware and tag loads below take their
            // URIs from it.
            _currentRoot = JsonConvert.DeserializeObject<Root>(await _client.GetFile(_client.BaseUrl, CancellationToken.None));
            // Regions are not taken from the root but from "region/" resolved against the client's
            // base URI; ToDictionary throws if two regions share a Code.
            _regions = (await LoadAllPages<Region>(new Uri(_client.BaseUrl, "region/"))).ToDictionary(region => region.Code);
            AllCookwares = await LoadAllPages<Cookware>(_currentRoot.Cookware);
            _tags = await LoadAllPages<Tag>(_currentRoot.Tag);
            // Reached only when every load above succeeded; an exception leaves the flag false.
            _initialized = true;
        }

        /// <summary>
        /// Initializes again when the last initialization did not complete.
        /// </summary>
        public async Task TryReInitializeAsync()
        {
            if (!_initialized)
                await InitializeAsync();
        }

        /// <summary>
        /// Loads the items of a list, following the pages' next links.
        /// </summary>
        private async Task<List<T>> LoadAllPages<T>(Uri list) where T : JsonModel
        {
            var items = new List<T>();
            // Each request passes no filter and asks for MaxPageSize items; the first uses the
            // list URI and later ones the Next link, until a page has none. Example: a list spread
            // over 3 pages takes 3 requests and returns all items in page order.
            var page = await _client.GetPagedResult<T>(null, MaxPageSize, list, true, CancellationToken.None);
            items.AddRange(page.Items);
            while (page.Next != null)
            {
                page = await _client.GetPagedResult<T>(null, MaxPageSize, page.Next, true, CancellationToken.None);
                items.AddRange(page.Items);
            }
            return items;
        }

        /// <inheritdoc/>
        public Task<PagedResult<Cookware>> LoadAllCookware(BaseFilter filter)
        {
            // Unlike AllCookwares, this queries the server again with the caller's filter and
            // returns only one page.
            return _client.GetPagedResult<Cookware>(filter, MaxPageSize, _currentRoot.Cookware, true, CancellationToken.None);
        }

        /// <inheritdoc/>
        public Task<PagedResult<Recipe>> LoadRecipes(BaseFilter filter, int pageSize)
        {
            return _client.GetPagedResult<Recipe>(filter, pageSize, _currentRoot.Recipe, true, CancellationToken.None);
        }

        /// <inheritdoc/>
        public async Task<PagedResult<Recipe>> LoadNextRecipes(PagedResult<Recipe> page)
        {
            // Returns null without a request when there is no Next link; otherwise the Next URI
            // addresses the page, so no filter and a page size of 0 are passed.
            return page.Next == null ? null : await _client.GetPagedResult<Recipe>(null, 0, page.Next, true, CancellationToken.None);
        }

        /// <inheritdoc/>
        public async Task<string> PostFeedback(Feedback feedback)
        {
            try
            {
                // Region choice: the current region, else the first loaded region, else null when
                // regions were never loaded.
                await _client.SendFeedback(_currentRegion ?? _regions?.Values.FirstOrDefault(), feedback, CancellationToken.None);
                // Any exception from sending becomes the error key instead of being thrown to the
                // caller.
                return "feedback_send_success";
            }
            catch (Exception)
            {
                return "feedback_send_error";
            }
        }

        /// <inheritdoc/>
        public bool IsInternetAvailable()
        {
            return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
        }

        /// <inheritdoc/>
        public bool IsServerAvailable()
        {
            try
            {
                // A separate client is created so the check leaves the main client and its state
                // events alone; the using disposes it on return.
                using var client = CreateClient();
                // Blocks up to 10 seconds: Wait returns false on timeout and true on completion,
                // while a failed request throws the AggregateException caught below.
                return client.GetFile(client.BaseUrl, CancellationToken.None).Wait(TimeSpan.FromSeconds(10));
            }
            catch (AggregateException)
            {
                return false;
            }
        }

        /// <inheritdoc/>
        public Task PostAltitude(int altitude)
        {
            return PostDeviceStatus(new Dictionary<string, string> { { "altitude", altitude.ToString() } });
        }

        /// <inheritdoc/>
        public Task PostHobStatus()
        {
            var repository = Storage.Repository.Instance;
            // Stove, serial number and altitude in meters are read from the app's repository and
            // sent in one post.
            return PostDeviceStatus(new Dictionary<string, string>
            {
                { "stove", repository.Stove.Value },
                { "serialNumber", repository.StoveSerialNumber.Value },
                { "altitude", repository.Altitude.Meters.ToString() },
            });
        }

        /// <summary>
        /// Posts the fields to the server's device status endpoint.
        /// </summary>
        private async Task PostDeviceStatus(Dictionary<string, string> fields)
        {
            // A new HttpClient is used per post, but the base URI comes from _client, so this
            // needs a prior InitializeAsync.
            using (var http = new System.Net.Http.HttpClient())
            {
                var posted = await http.PostAsync(new Uri(_client.BaseUrl, "device/"), new System.Net.Http.FormUrlEncodedContent(fields));
                // A non-success status becomes an HttpRequestException for the caller.
                posted.EnsureSuccessStatusCode();
            }
        }

        /// <inheritdoc/>
        public Task<PagedResult<Tag>> LoadAllTags(BaseFilter filter)
        {
            // Page size is the filter's limit when positive, else MaxPageSize; a null filter makes
            // the comparison false. Example: limit 20 asks for 20 tags, limit 0 for 100000.
            return _client.GetPagedResult<Tag>(filter, filter?.PagingParams.Limit > 0 ? filter.PagingParams.Limit : MaxPageSize, _currentRoot.Tag, true, CancellationToken.None);
        }

        /// <inheritdoc/>
        public async Task<RecipeDetail> LoadRecipeDetail(Recipe recipe, int persons)
        {
            var detail = await _client.GetRecipe(recipe, persons, CancellationToken.None);
            // The image is fetched after the detail, so caching and the message below happen only
            // once both downloads finished.
            detail.File = await _client.GetImage(detail.Image);
            // Overwrites any earlier detail of the same recipe, including one fetched for a
            // different number of persons.
            _recipeDetails[recipe.Id.ToString()] = detail;
            // Completion goes out on the MvvmLight default messenger, not the MessagingCenter used
            // for connection events.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new BrileRia.Messages.RestClientMessage.RecipeDownload
            {
                Recipe = recipe,
                RecipeDetail = detail,
                Type = BrileRia.Messages.RestClientMessage.RecipeDownload.DownloadType.Finish
            });
            return detail;
        }

        /// <inheritdoc/>
        public Task<PagedResult<Video>> GetVideoStartsWithLatestVersionAsync(string identificationPrefix, string language, string topic, int minimumVersion, int pageSize)
        {
            return _client.GetPagedResult<Video>(new VideoFilter(identificationPrefix, language, topic, minimumVersion), pageSize, _currentRoot.Video, true, CancellationToken.None);
        }



    }
}
