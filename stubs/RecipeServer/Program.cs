// Stand-in for the recipe database server (a Django REST Framework service that cannot be had here):
// an ASP.NET Core minimal app on 127.0.0.1 serving, from the JSON files in data/, the endpoints that
// RecipeDatabaseClient.Client and BrileRia's RestService call. It filters, pages and scales for real.
//
// dotnet run --project stubs/RecipeServer -- --urls http://127.0.0.1:5080 [--sharing-token TOKEN]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace RecipeServer
{
    public static class Program
    {
        /// <summary>
        /// The lists of the API root: key, data file.
        /// </summary>
        static readonly Dictionary<string, string> Lists = new Dictionary<string, string>
        {
            { "tag", "tags.json" },
            { "recipe", "recipes.json" },
            { "accessory", "accessories.json" },
            { "cookware", "cookware.json" },
            { "view_element", "view_elements.json" },
            { "key_value_setting", "key_value_settings.json" },
            { "video", "videos.json" },
            { "document", "documents.json" },
            { "cc_ordinary_message", "cc_ordinary_messages.json" },
            { "cc_error_message", "cc_error_messages.json" },
            { "gc_cc_ordinary_message", "cc_ordinary_messages.json" },
            { "gc_cc_error_message", "cc_error_messages.json" },
            { "promotion", "promotions.json" },
        };

        /// <summary>
        /// The fields of a recipe that the list shows; the detail has all.
        /// </summary>
        static readonly string[] RecipeListFields = { "id", "label", "created", "modified", "url", "label_aux", "difficulty_label", "difficulty", "image_big", "image_small", "tags", "base_recipe" };

        public static void Main(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            var app = builder.Build();
            var dataFolder = app.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data");
            var sharingToken = app.Configuration["sharing-token"];

            // A configured sharing token must come with every list request: others are refused (403).
            app.Use(async (context, next) =>
            {
                var token = context.Request.Query["sharing_token"].FirstOrDefault();
                if (sharingToken != null && token != null && token != sharingToken)
                {
                    context.Response.StatusCode = StatusCodes.Status403Forbidden;
                    await context.Response.WriteAsync("{\"detail\":\"Invalid sharing token.\"}");
                    return;
                }
                await next();
            });

            app.MapGet("/", (HttpRequest request) =>
            {
                var root = new JsonObject();
                foreach (var key in Lists.Keys)
                    root[key] = $"{BaseUrl(request)}/{key}/";
                return Results.Text(root.ToJsonString(), "application/json");
            });

            app.MapGet("/region/", (HttpRequest request) => Page(request, Load(dataFolder, "regions.json", request)));

            app.MapGet("/recipe/", (HttpRequest request) =>
                Page(request, FilterRecipes(Load(dataFolder, "recipes.json", request), request.Query)
                    .Select(recipe => (JsonNode)Project(recipe, RecipeListFields)).ToList()));

            app.MapGet("/{list}/", (HttpRequest request, string list) =>
                Lists.TryGetValue(list, out var file) ? Page(request, Load(dataFolder, file, request)) : Results.NotFound());

            app.Run();
        }

        static string BaseUrl(HttpRequest request) => $"{request.Scheme}://{request.Host}";

        /// <summary>
        /// The items of a data file, with "{server}" in its texts replaced by this server's address.
        /// </summary>
        static List<JsonNode> Load(string dataFolder, string file, HttpRequest request)
        {
            var path = Path.Combine(dataFolder, file);
            if (!File.Exists(path))
                return new List<JsonNode>();
            var text = File.ReadAllText(path).Replace("{server}", BaseUrl(request));
            return JsonNode.Parse(text).AsArray().Select(node => node.DeepClone()).ToList();
        }

        static JsonObject Project(JsonNode item, string[] fields)
        {
            var projected = new JsonObject();
            foreach (var field in fields)
                projected[field] = item[field]?.DeepClone();
            return projected;
        }

        /// <summary>
        /// A page of a list as LimitOffsetPagination renders it: count, next, previous, results.
        /// </summary>
        static IResult Page(HttpRequest request, List<JsonNode> items)
        {
            int limit = int.TryParse(request.Query["limit"], out var l) && l > 0 ? l : 20;
            int offset = int.TryParse(request.Query["offset"], out var o) && o > 0 ? o : 0;

            string Link(int newOffset)
            {
                var query = request.Query
                    .Where(q => q.Key != "offset" && q.Key != "limit")
                    .SelectMany(q => q.Value.Select(v => $"{q.Key}={Uri.EscapeDataString(v)}"))
                    .Prepend($"limit={limit}").Append($"offset={newOffset}");
                return $"{BaseUrl(request)}{request.Path}?{string.Join("&", query)}";
            }

            var page = new JsonObject
            {
                ["count"] = items.Count,
                ["next"] = offset + limit < items.Count ? Link(offset + limit) : null,
                ["previous"] = offset > 0 ? Link(Math.Max(0, offset - limit)) : null,
                ["results"] = new JsonArray(items.Skip(offset).Take(limit).Select(item => item.DeepClone()).ToArray()),
            };
            return Results.Text(page.ToJsonString(), "application/json");
        }

        static readonly string[] Difficulties = { "easy", "medium", "difficult" };

        static int DifficultyIndex(string difficulty) => Array.FindIndex(Difficulties, d => string.Equals(d, difficulty, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// The recipes that pass the filters of the query: search, difficulty, time, tags, supported cookware,
        /// favorites and base recipe.
        /// </summary>
        static IEnumerable<JsonNode> FilterRecipes(IEnumerable<JsonNode> recipes, IQueryCollection query)
        {
            foreach (var recipe in recipes)
            {
                var entity = recipe["recipe_entities"]?.AsArray().FirstOrDefault();
                int difficulty = DifficultyIndex((string)recipe["difficulty"]);
                int? minutes = (int?)entity?["total_time_minutes"];
                var tags = recipe["tags"]?.AsArray().Select(t => (string)t["identification"]).ToList() ?? new List<string>();
                var cookware = recipe["recipe_entities"]?.AsArray()
                    .SelectMany(e => e["supported_cookware"]?.AsArray() ?? new JsonArray())
                    .Select(c => (string)c["identification"]).ToList() ?? new List<string>();

                if (query.TryGetValue("search", out var search) && !search.All(s =>
                        ((string)recipe["label"] ?? "").Contains(s, StringComparison.OrdinalIgnoreCase)
                        || ((string)recipe["label_aux"] ?? "").Contains(s, StringComparison.OrdinalIgnoreCase)))
                    continue;
                if (query.TryGetValue("difficulty", out var d) && DifficultyIndex(d) != difficulty)
                    continue;
                if (query.TryGetValue("difficulty_min", out var dMin) && difficulty < DifficultyIndex(dMin))
                    continue;
                if (query.TryGetValue("difficulty_max", out var dMax) && difficulty > DifficultyIndex(dMax))
                    continue;
                if (query.TryGetValue("time_min", out var tMin) && (minutes == null || minutes < int.Parse(tMin)))
                    continue;
                if (query.TryGetValue("time_max", out var tMax) && (minutes == null || minutes > int.Parse(tMax)))
                    continue;
                if (query.TryGetValue("tags", out var tag) && !tag.All(tags.Contains))
                    continue;
                if (query.TryGetValue("recipeentity__supported_cookware", out var pots) && !pots.Any(cookware.Contains))
                    continue;
                if (query.TryGetValue("favorites", out var favorites) && !favorites.Contains((string)recipe["id"]))
                    continue;
                if (query.TryGetValue("base_recipe", out var baseRecipe) && baseRecipe != "1"
                    && ((bool?)recipe["base_recipe"] ?? false) != (baseRecipe == "2"))
                    continue;
                yield return recipe;
            }
        }
    }
}
