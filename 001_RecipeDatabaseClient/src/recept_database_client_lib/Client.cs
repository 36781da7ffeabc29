/*
 * Talks to the recipe server over one HttpClient whose base address comes from a one-entry server
 * table or from the caller's URL. GetResponse is the single text fetch. It keeps a connection-lost
 * flag and raises ClientStateChanged on network loss, on recovery, on 403 and on other failing
 * statuses. GetFile wraps it in up to five tries, and GetRecipe and the list helpers deserialize
 * its JSON. Images go through an LRU file cache keyed by their URL, and SendFeedback fetches a
 * parameter set from the feedback endpoint and posts it back as a form with the user's data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RecipeDatabaseClient.Filters;
using RecipeDatabaseClient.LRUCache;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient;

public class Client : IDisposable
{
    #region SERVER

    private const string SharingTokenQueryParam = "sharing_token";
    private const string PageSizeQueryParam = "limit";
    private const string SeedQueryParam = "seed";
    /// <summary>
    /// Page size GetListLink uses when it is given zero or a negative size.
    /// </summary>
    private const int DefaultPageSize = 20;
    /// <summary>
    /// GetFile makes at most this many tries and waits RetryIntervalMs after each failed one, so a
    /// full failure adds five waits of 200 ms to the requests' own time.
    /// </summary>
    private const int MaxRetryCount = 5;
    private const int RetryIntervalMs = 200;

    private string TokenPrefix => $"{SharingTokenQueryParam}=";
    /// <summary>
    /// Filled in the constructor with one entry, GuidedCooking, which is the enum's only member.
    /// </summary>
    private readonly Dictionary<ServerOrigin, ServerConnection> _serverConnections;

    public enum ServerOrigin
    {
        GuidedCooking
    }

    private struct ServerConnection
    {
        public String LiveUrl;
        public String StageUrl;
        public String SharingToken;
    }

    #endregion

    private HttpClient _client;
    private LruFileCache _fileCache;

    #region EVENT

    public event EventHandler<ClientEventArgs> ClientStateChanged;

    #endregion

    #region FEEDBACK

    private string FeedbackEndpoint
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get;
    }

    private string FeedbackToken
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get;
    }

    #endregion

    #region MANAGER

    public Uri BaseUrl { get; private set; }

    /// <summary>
    /// Always taken from the chosen server entry, even when the caller passes its own server URL.
    /// </summary>
    private string SharingToken
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get;
    }

    /// <summary>
    /// When non-null, GetListLink sends it as the seed query value; the constructor sets it to
    /// null, so no seed is sent until a caller sets one.
    /// </summary>
    public double? Seed { private get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    #endregion

    /// <summary>
    /// True from a request that threw HttpRequestException until the next request that gets any
    /// response, so ConnectionEstablished fires once per recovery.
    /// </summary>
    private bool _connectionLost;

    /// <summary>
    /// The API root, once a list was looked up through it.
    /// </summary>
    internal Root Root { get; set; }

    /// <summary>
    /// Sends one GET and returns the body text of a success status; network failures and failing
    /// statuses raise an event and then reach the caller without a retry.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public async Task<string> GetResponse(Uri url, CancellationToken cancelToken)
    {
        HttpResponseMessage responseMessage;
        try
        {
            // A timeout or cancellation surfaces as TaskCanceledException, which is not caught
            // here, so it neither sets _connectionLost nor raises an event.
            responseMessage = await _client.GetAsync(url, cancelToken);
        }
        catch (HttpRequestException ex)
        {
            _connectionLost = true;
            OnClientStateChanged(new ClientEventArgs(ClientEventArgs.ClientEventType.ConnectionClosed, ex));
            throw;
        }

        // Any response, even one with a failing status, counts as the connection being back.
        if (_connectionLost)
        {
            _connectionLost = false;
            OnClientStateChanged(new ClientEventArgs(ClientEventArgs.ClientEventType.ConnectionEstablished));
        }

        if (!responseMessage.IsSuccessStatusCode)
        {
            var error = new HttpRequestException($"Failed to load {url}: {(int)responseMessage.StatusCode} ({responseMessage.StatusCode})", null, responseMessage.StatusCode);
            // A 403 is reported as NotAuthorized and every other non-success status, such as 404
            // or 500, as ServerError; the same exception is then thrown.
            OnClientStateChanged(new ClientEventArgs(responseMessage.StatusCode == HttpStatusCode.Forbidden
                ? ClientEventArgs.ClientEventType.NotAuthorized
                : ClientEventArgs.ClientEventType.ServerError, error));
            throw error;
        }

        return await responseMessage.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// Retries GetResponse. A TaskCanceledException counts as a failed try only when cancelToken
    /// was not canceled, as after the 60-second HttpClient timeout; a real cancellation raises the
    /// Canceled state and ends the loop.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public async Task<string> GetFile(Uri url, CancellationToken cancelToken)
    {
        int tryCounter = 0;
        while (tryCounter < MaxRetryCount)
        {
            // Reset on each pass, so the message after the last failure holds only that try's
            // exception.
            Exception lastException = null;

            try
            {
                return await GetResponse(url, cancelToken);
            }
            catch (TaskCanceledException ex)
            {
                lastException = ex;
                if (cancelToken.IsCancellationRequested)
                {
                    OnClientStateChanged(new ClientEventArgs(ClientEventArgs.ClientState.Canceled));
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                lastException = ex;
            }

            tryCounter++;
            // The wait also runs after the fifth failure, and a cancellation during it throws
            // TaskCanceledException instead of LoadErrorException.
            await Task.Delay(RetryIntervalMs, cancelToken);
            // Trace: tries 1 to 4 fail and loop; after try 5 tryCounter is 5, so the failure
            // becomes a LoadErrorException carrying the last exception's text.
            if (tryCounter == MaxRetryCount)
            {
                String msg = $"Failed to load {url} - {lastException}";
                throw new LoadErrorException(msg);
            }
        }

        return null;
    }

    /// <summary>
    /// Returns image bytes from the file cache keyed by the URL text, and fetches and stores them
    /// on a miss; it bypasses GetResponse, so failures here raise no client events.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public async Task<Stream> GetImage(Image image)
    {
        string key = image.Url.ToString();
        byte[] data = _fileCache.Get(key);
        if (data == null)
        {
            HttpResponseMessage responseMessage = await _client.GetAsync(image.Url);
            responseMessage.EnsureSuccessStatusCode();
            data = await responseMessage.Content.ReadAsByteArrayAsync();
            _fileCache.Add(key, data);
        }

        // Each call wraps the bytes in a new stream, so each caller gets its own read position.
        return new MemoryStream(data);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public async Task<RecipeDetail> GetRecipe(Recipe recipe, int persons, CancellationToken cancelToken)
    {
        string response = await GetResponse(recipe.GetLink(persons), cancelToken);
        return JsonConvert.DeserializeObject<RecipeDetail>(response);
    }

    /// <summary>
    /// Does a two-step form submit. A GET returns a JSON object whose "parameters" object holds the
    /// form fields, including challengeResponse; the user's fields are added and the whole set is
    /// posted back to the same URL. A missing key throws KeyNotFoundException, a server field
    /// already named like an added one makes Add throw, and the posted dictionary is returned.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public async Task<Dictionary<string, string>> SendFeedback(Region region, Feedback feedback, CancellationToken cancelToken)
    {
        Uri url = new(FeedbackEndpoint + FeedbackToken);
        HttpResponseMessage response = await _client.GetAsync(url, cancelToken);
        response.EnsureSuccessStatusCode();
        string jsonPayloadStr = await response.Content.ReadAsStringAsync();
        var jsonPayload = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(jsonPayloadStr);
        Dictionary<string, string> parameters = jsonPayload["parameters"];
        string challengeResponse = parameters["challengeResponse"];
        parameters.Add("regionIni[MealGenerator]", region.GeneratorId);
        parameters.Add("personalData[Name]", feedback.Name);
        parameters.Add("personalData[Email]", feedback.Email);
        parameters.Add("personalData[Phone]", "");
        parameters.Add("message", feedback.Message);
        // Writes back the value read above, so the posted challengeResponse equals the one the
        // server sent.
        parameters["challengeResponse"] = challengeResponse;
        HttpResponseMessage posted = await _client.PostAsync(url, new FormUrlEncodedContent(parameters), cancelToken);
        posted.EnsureSuccessStatusCode();
        return parameters;
    }

    #region PUBLIC

    /// <summary>
    /// Nulling the fields makes a second Dispose do nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
        _client?.Dispose();
        _client = null;
        _fileCache?.Dispose();
        _fileCache = null;
    }

    #endregion

    /// <summary>
    /// When serverUrl is given it replaces the server's address; otherwise the live address is
    /// used. A null cacheRoot selects LruFileCache's parameterless setup; any other value selects a
    /// cache in that folder with the default maximum size.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Client(Uri serverUrl = null, string cacheRoot = null)
    {
        _serverConnections = new Dictionary<ServerOrigin, ServerConnection>
        {
            {
                ServerOrigin.GuidedCooking, new ServerConnection
                {
                    LiveUrl = "https://v2-live.recipes.example",
                    StageUrl = "https://v2-stage.recipes.example",
                    SharingToken = "<SHARING_TOKEN>"
                }
            }
        };
        
        string serverToUse = "GuidedCooking";
        bool live = true;
        
        // Enum.Parse turns the name into the dictionary key; a name that is not a ServerOrigin
        // member would throw here.
        ServerConnection serverConnection = _serverConnections[Enum.Parse<ServerOrigin>(serverToUse)];

        string url = serverUrl?.ToString() ?? (live ? serverConnection.LiveUrl : serverConnection.StageUrl);
        BaseUrl = new Uri(url);
        SharingToken = serverConnection.SharingToken;

        HttpClientHandler httpClientHandler = new()
        {
            AutomaticDecompression = DecompressionMethods.GZip
        };

        _client = new HttpClient(httpClientHandler)
        {
            BaseAddress = BaseUrl,
            Timeout = TimeSpan.FromSeconds(60)
        };

        _fileCache = cacheRoot == null ? new LruFileCache() : new LruFileCache(cacheRoot, LruFileCache.DefaultMaxSize, new LruFileCacheHandler());

        // Trailing slashes are trimmed before the path is added, so there is one slash in the join
        // whether or not the base address ends with one.
        FeedbackEndpoint = $"{BaseUrl.ToString().TrimEnd('/')}/release/main";
        FeedbackToken = $"?sharingtoken={SharingToken}";

        Seed = null;
    }

    /// <summary>
    /// Returns the link of a list page: the list's link with the page size, the seed, the sharing token and the
    /// filter as query. A link that already has a query (the <c>next</c> link of a page) is in this form already.
    /// </summary>
    internal Uri GetListLink(Uri list, BaseFilter filter, int pageSize)
    {
        if (!string.IsNullOrEmpty(list.Query))
            return list;

        // Trace: pageSize 0 or -3 gives limit=20, and pageSize 50 gives limit=50.
        var query = new List<string> { $"{PageSizeQueryParam}={(pageSize > 0 ? pageSize : DefaultPageSize)}" };
        if (Seed != null)
            query.Add($"{SeedQueryParam}={Seed.Value.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
        // The token is percent-escaped so that characters such as & or = in it cannot split the
        // query.
        query.Add(TokenPrefix + Uri.EscapeDataString(SharingToken));
        if (filter != null && filter.AnyFilterSet)
            query.Add(filter.ToQueryString());
        // Example with seed 0.25, page size 0 and no filter: the list link, then
        // ?limit=20&seed=0.25&sharing_token= and the escaped token.
        return new Uri($"{list}?{string.Join("&", query)}");
    }

    private void OnClientStateChanged(ClientEventArgs args)
    {
        // Handlers run synchronously on the calling thread, so a handler that throws fails the
        // request that raised the event.
        ClientStateChanged?.Invoke(this, args);
    }
}
