using System;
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
        string response = await client.GetResponse(client.GetListLink(uri, filter, pageSize), cancelToken);
        return JsonConvert.DeserializeObject<PagedResult<T>>(response);
    }
}
