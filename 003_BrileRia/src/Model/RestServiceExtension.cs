using BrileRia.Core.AppOfflineState;
using BrileRia.ExceptionHandling;
using BrileRia.Notification;
using BrileRia.Resx;
using BrileRia.Services;
using BrileRia.Storage;
using Newtonsoft.Json;
using RecipeDatabaseClient;
using RecipeDatabaseClient.Filters;
using RecipeDatabaseClient.Models;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BrileRia.Model
{
    /// <summary>
    /// Looks up a cook controller message by id for one cookware, answering from the RestService's
    /// per-cookware cache when the id is there, and otherwise querying the server and refilling
    /// that cache.
    /// </summary>
    internal static class RestServiceExtension
    {
        internal static async Task<T> EvaluateControllerMessageWithPagedResult<T>(this RestService service, int messageId, Cookware cookware) where T : CookControllerMessage
        {
            if (service._cachedControllerMessages.TryGetValue(cookware.Identification, out var cachedMessage))
            {
                var result = cachedMessage.FirstOrDefault(m => m.MessageId == messageId);
                if (result != null)
                {
                    // A cached message that is not a T yields null through the as cast.
                    return result as T;
                }
            }

            // Region and language ids are both set to the app language value.
            var filter = new CookControllerMessageFilter() { CookwareIdentification = cookware.Identification, RegionId = Repository.Instance.AppLanguage.Value, LanguageId = Repository.Instance.AppLanguage.Value, MessageId = messageId };
            var page = await service._client.GetPagedResultAsync<T>(filter, CancellationToken.None, 1000);
            if (page.IsValid)
            {
                // Replaces the cookware's whole cached list with this page, so a later id missing
                // from it queries the server again.
                service._cachedControllerMessages[cookware.Identification] = new ObservableCollection<CookControllerMessage>(page.Items);
                return page.Items.FirstOrDefault();
            }
            // An invalid page returns null and leaves the cache unchanged.
            return null;
        }
    }
}
