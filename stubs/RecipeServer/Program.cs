// Stand-in for the recipe database server (a Django REST Framework service that cannot be had here):
// an ASP.NET Core minimal app on 127.0.0.1 serving, from the JSON files in data/, the endpoints that
// RecipeDatabaseClient.Client and BrileRia's RestService call. It filters, pages and scales for real.
//
// dotnet run --project stubs/RecipeServer -- --urls http://127.0.0.1:5080 [--sharing-token TOKEN]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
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
            var feedbackChallenges = new HashSet<string>();
            var receivedFeedback = new JsonArray();
            var receivedDeviceStatus = new JsonArray();

            app.UseRouting();

            // A configured sharing token must come with every list request and the feedback form (which names it
            // "sharingtoken"): others are refused (403).
            app.Use(async (context, next) =>
            {
                var token = context.Request.Query["sharing_token"].FirstOrDefault() ?? context.Request.Query["sharingtoken"].FirstOrDefault();
                var path = context.Request.Path.Value ?? "";
                bool list = path.Length > 1 && path.IndexOf('/', 1) == path.Length - 1; // /{list}/
                if (sharingToken != null && (list || token != null) && token != sharingToken)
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

            // The recipe detail, with the ingredient amounts scaled to the persons asked for.
            app.MapGet("/recipe/{id}/", (HttpRequest request, string id) =>
            {
                var recipe = Load(dataFolder, "recipes.json", request).FirstOrDefault(r => (string)r["id"] == id);
                if (recipe == null)
                    return Results.NotFound();
                if (int.TryParse(request.Query["persons"], out var persons) && persons > 0)
                    ScaleToPersons(recipe, persons);
                return Results.Text(recipe.ToJsonString(), "application/json");
            });

            // Images: those the data names, a few bytes of their own for each, so that each image can be told from the others.
            var images = Directory.GetFiles(dataFolder, "*.json")
                .SelectMany(file => Regex.Matches(File.ReadAllText(file), "media/([^\"/?]+)").Select(match => match.Groups[1].Value)).ToHashSet();
            app.MapGet("/media/{name}", (string name) => !images.Contains(name) ? Results.NotFound() :
                Results.Bytes(SHA256.HashData(Encoding.UTF8.GetBytes(name)).Concat(Encoding.UTF8.GetBytes("image " + name)).ToArray(), "image/jpeg"));

            // Feedback: a challenge to answer, then the form posted with the answer.
            app.MapGet("/release/main", () =>
            {
                var challenge = Guid.NewGuid().ToString("N");
                lock (feedbackChallenges)
                    feedbackChallenges.Add(challenge);
                var parameters = new JsonObject { ["challengeResponse"] = challenge, ["formId"] = "feedback" };
                return Results.Text(new JsonObject { ["parameters"] = parameters }.ToJsonString(), "application/json");
            });
            app.MapPost("/release/main", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                lock (feedbackChallenges)
                {
                    if (!feedbackChallenges.Remove(form["challengeResponse"].ToString()) || string.IsNullOrEmpty(form["message"]))
                        return Results.BadRequest();
                    var feedback = new JsonObject();
                    foreach (var field in form)
                        feedback[field.Key] = field.Value.ToString();
                    receivedFeedback.Add(feedback);
                }
                return Results.Text("{\"status\":\"success\"}", "application/json");
            });
            // What the feedback form received, for whoever checks it.
            app.MapGet("/feedback/", () =>
            {
                lock (feedbackChallenges)
                    return Results.Text(receivedFeedback.ToJsonString(), "application/json");
            });

            // The device status the app sends (altitude, stove), listed for whoever checks it.
            app.MapPost("/device/", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                var status = new JsonObject();
                foreach (var field in form)
                    status[field.Key] = field.Value.ToString();
                lock (receivedDeviceStatus)
                    receivedDeviceStatus.Add(status);
                return Results.Text("{\"status\":\"success\"}", "application/json");
            });
            app.MapGet("/device/", () =>
            {
                lock (receivedDeviceStatus)
                    return Results.Text(receivedDeviceStatus.ToJsonString(), "application/json");
            });

            // Videos: those whose identification starts with the prefix asked for, of the language, topic and versions asked for, the latest first.
            app.MapGet("/video/", (HttpRequest request) => Page(request, Load(dataFolder, "videos.json", request)
                .Where(video => ((string)video["identification"]).StartsWith(request.Query["identification_startswith"].ToString())
                    && (!request.Query.ContainsKey("language") || request.Query["language"] == (string)video["language"])
                    && (!request.Query.ContainsKey("topic") || request.Query["topic"] == (string)video["topic"])
                    && (int)video["version"] >= (int.TryParse(request.Query["min_version"], out var version) ? version : 0))
                .OrderByDescending(video => (int)video["version"]).ToList()));

            app.MapGet("/{list}/", (HttpRequest request, string list) =>
                Lists.TryGetValue(list, out var file)
                    ? Page(request, FilterMessages(Load(dataFolder, file, request), Load(dataFolder, "cookware.json", request), request.Query).ToList())
                    : Results.NotFound());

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

            // Unlike DRF's LimitOffsetPagination, which drops the offset parameter from the
            // previous link once it would reach 0 and replaces limit and offset where they already
            // stand in the query, this stub always writes offset, 0 included, and puts limit first
            // and offset last.
            var page = new JsonObject
            {
                ["count"] = items.Count,
                ["next"] = offset + limit < items.Count ? Link(offset + limit) : null,
                ["previous"] = offset > 0 ? Link(Math.Max(0, offset - limit)) : null,
                ["results"] = new JsonArray(items.Skip(offset).Take(limit).Select(item => item.DeepClone()).ToArray()),
            };
            return Results.Text(page.ToJsonString(), "application/json");
        }

        /// <summary>
        /// The bit number of a cookware's type flag: what the cookware filters send.
        /// </summary>
        static int TypeBit(JsonNode cookware) => (int)Math.Log2((int?)cookware["type"] ?? 0);

        /// <summary>
        /// The cook-controller messages of the cookware asked for (by identification, or by its type's bit number)
        /// with the message id asked for; other lists pass whole.
        /// </summary>
        static IEnumerable<JsonNode> FilterMessages(IEnumerable<JsonNode> items, List<JsonNode> cookwares, IQueryCollection query)
        {
            foreach (var item in items)
            {
                if (query.TryGetValue("cookware", out var cookware) && item["cookware"] != null
                    && !cookware.Any(c => c == (string)item["cookware"]
                        || cookwares.Any(cw => (string)cw["identification"] == (string)item["cookware"] && TypeBit(cw).ToString() == c)))
                    continue;
                if (query.TryGetValue("message_id", out var messageId) && item["message_id"] != null
                    && !messageId.Contains(((int)item["message_id"]).ToString()))
                    continue;
                yield return item;
            }
        }

        /// <summary>
        /// Scales the ingredient amounts of a recipe's entities with a variable number of persons to the given number.
        /// </summary>
        static void ScaleToPersons(JsonNode recipe, int persons)
        {
            foreach (var entity in recipe["recipe_entities"]?.AsArray() ?? new JsonArray())
            {
                if (!((bool?)entity["variable_person_number"] ?? false) || ((double?)entity["persons"] ?? 0) <= 0)
                    continue;
                double factor = persons / (double)entity["persons"];
                var ingredientEntities = (entity["ingredient_entities"]?.AsArray() ?? new JsonArray())
                    .Concat((entity["recipe_part_entities"]?.AsArray() ?? new JsonArray())
                        .SelectMany(part => part["ingredient_entities"]?.AsArray() ?? new JsonArray()));
                foreach (var ingredientEntity in ingredientEntities)
                {
                    var ingredient = ingredientEntity["ingredient"];
                    if (ingredient?["amount"] != null)
                        ingredient["amount"] = Math.Round((double)ingredient["amount"] * factor, 2);
                }
                entity["persons_calculated"] = persons;
            }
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
                    .Select(c => TypeBit(c).ToString()).ToList() ?? new List<string>();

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
