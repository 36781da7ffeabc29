/*
 * Adds paged list loading to Client. GetPagedResultAsync loads the API root the first time and
 * keeps it on the client, then picks the list link for the item type from RootLists.
 * GetPagedResult builds the query with Client.GetListLink, fetches it in one try through
 * GetResponse and deserializes the page. Because GetListLink returns links that already have a
 * query unchanged, GetPagedResult can also take a page's next link.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RecipeDatabaseClient.Constants;
using RecipeDatabaseClient.Filters;
using RecipeDatabaseClient.Models;

namespace RecipeDatabaseClient;

public static class ClientExtension
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static async Task<PagedResult<T>> GetPagedResult<T>(this Client client, BaseFilter filter, int pageSize, Uri uri, Boolean getStandard, CancellationToken cancelToken)
        where T : JsonModel
    {
        // One try only: unlike GetFile there is no retry, so any failure reaches the caller after
        // GetResponse has raised its event.
        string response = await client.GetResponse(client.GetListLink(uri, filter, pageSize), cancelToken);
        return JsonConvert.DeserializeObject<PagedResult<T>>(response);
    }

    /// <summary>
    /// The lists of the API root, by the type of their items.
    /// </summary>
    private static readonly Dictionary<Type, Func<Root, Uri>> RootLists = new Dictionary<Type, Func<Root, Uri>>
    {
        { typeof(Tag), root => root.Tag },
        { typeof(Recipe), root => root.Recipe },
        { typeof(Accessory), root => root.Accessory },
        { typeof(Cookware), root => root.Cookware },
        { typeof(ViewElement), root => root.ViewElement },
        { typeof(KeyValueSetting), root => root.KeyValueSetting },
        { typeof(Video), root => root.Video },
        { typeof(Document), root => root.Document },
        { typeof(CookControllerOrdinaryMessage), root => root.CookControllerOrdinaryMessage },
        { typeof(CookControllerErrorMessage), root => root.CookControllerErrorMessage },
        { typeof(GCControllerOrdinaryMessage), root => root.GCControllerOrdinaryMessage },
        { typeof(GCControllerErrorMessage), root => root.GCControllerErrorMessage },
    };

    /// <summary>
    /// Returns the first page of the list of <typeparamref name="T"/> that the API root links, filtered; the root is loaded once per client.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static async Task<PagedResult<T>> GetPagedResultAsync<T>(this Client client, BaseFilter filter, CancellationToken cancelToken, int pageSize)
        where T : JsonModel
    {
        // ??= fetches only while Root is null, so every later call on the same client reuses the
        // first root without a request.
        client.Root ??= JsonConvert.DeserializeObject<Root>(await client.GetResponse(client.BaseUrl, cancelToken));
        return await client.GetPagedResult<T>(filter, pageSize, RootLists[typeof(T)](client.Root), false, cancelToken);
    }
}
