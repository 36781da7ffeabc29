using System.Collections.Generic;
using System.Linq;
using BrileRia.Services;
using Xamarin.Forms;

namespace BrileRia.Analytics
{
    /// <summary>
    /// Sends the app's events, with their data, to the analytics services the platform registered.
    /// </summary>
    public static class EventTracking
    {
        public enum Id
        {
            RecipeFavoriteCookwareSet,
            RecipeChangedSetTime,
            Activate_HobAdaptor,
            Activate_CookAdaptor,
        }

        /// <summary>
        /// Sends the event with the public properties of <paramref name="data"/> as its parameters.
        /// </summary>
        public static void SendEvent(Id id, object data)
        {
            var parameters = data?.GetType().GetProperties()
                .ToDictionary(property => property.Name, property => property.GetValue(data)?.ToString() ?? string.Empty)
                ?? new Dictionary<string, string>();

            DependencyService.Get<IAppCenterAnalyticsService>()?.LogEvent(id.ToString(), parameters);
            DependencyService.Get<IFirebaseAnalyticsService>()?.LogEvent(id.ToString(), parameters.ToDictionary(p => (object)p.Key, p => (object)p.Value));
        }
    }
}
