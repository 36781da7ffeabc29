/*
 * These tests check three client rules through their public calls alone: how filters and search
 * text render as query strings, how the file cache evicts entries and reloads them, and how the
 * parameter builder turns raw parameters into typed ones. The tests share no state, so each one
 * stands on its own.
 */
using System;
using System.IO;
using RecipeDatabaseClient.Cooking.Parameters;
using RecipeDatabaseClient.Cooking.Parameters.Builder;
using RecipeDatabaseClient.Filters;
using RecipeDatabaseClient.LRUCache;
using RecipeDatabaseClient.Models;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// The rules the client's jobs rest on: filter queries, the cache's eviction, parameter parsing.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void FiltersRenderTheQueryTheServerReads()
        {
            var cookware = new FilterCookware();
            cookware.Add(new Cookware { Type = CookwareType.DurothermHotpan });
            cookware.Add(new Cookware { Type = CookwareType.DuromaticComfort });
            // With recipeFilter false the same cookware renders under the plain key "cookware" and
            // not under the recipe-entity key.
            var messages = new FilterCookware(recipeFilter: false);
            messages.Add(new Cookware { Type = CookwareType.DuromaticCooker });
            var difficulty = new FilterDifficulty();
            // Two EqualTo calls leave only the last one, Medium, in the query, and the upper bound
            // adds a separate difficulty_max pair.
            difficulty.EqualTo(RecipeDifficulty.Easy);
            difficulty.EqualTo(RecipeDifficulty.Medium);
            difficulty.LessThanOrEqualTo(RecipeDifficulty.Difficult);
            var tag = new FilterTag();
            tag.Add(new Tag { Identification = "soup" });
            tag.Add(new Tag { Identification = "rice" });
            var favorites = new FilterFavorites(new System.Collections.Generic.List<string> { "a", "b" });

            // The cookware types render as their numeric values, in the order they were added.
            Assert.Equal("recipeentity__supported_cookware=3&recipeentity__supported_cookware=0", cookware.ToQueryString());
            Assert.Equal("cookware=1", messages.ToQueryString());
            Assert.Equal("difficulty=Medium&difficulty_max=Difficult", difficulty.ToQueryString());
            Assert.Equal("tags=soup&tags=rice", tag.ToQueryString());
            Assert.Equal("favorites=a&favorites=b", favorites.ToQueryString());
            // The search text is percent-encoded as UTF-8: ü becomes %C3%BC, the space becomes %20
            // and the ampersand becomes %26, so it cannot split the query.
            Assert.Equal("search=s%C3%BCppe%20%26%20more", new SearchText("süppe & more").ToQueryString());
        }

        [Fact]
        public void CacheEvictsTheLeastRecentlyUsedBeyondItsSize()
        {
            var root = Path.Combine(Path.GetTempPath(), "lru-" + Guid.NewGuid());
            // The cache holds 10 bytes. Two 4-byte entries fit in 8 bytes, and a third would need
            // 12, so one entry has to go.
            var cache = new LruFileCache(root, 10, new LruFileCacheHandler());

            cache.Add("a", new byte[4]);
            cache.Add("b", new byte[4]);
            // Reading "a" makes it more recent than "b", so adding "c" evicts "b" and not "a".
            cache.Get("a");
            cache.Add("c", new byte[4]);

            Assert.Null(cache.Get("b"));
            Assert.Equal(4, cache.Get("a").Length);
            // The most recently used key comes first: "a" was read last, at the assertion above,
            // and "c" was added before that read.
            Assert.Equal(new[] { "a", "c" }, cache.OrderedKeys);
            // The assertion allows for three files in the root besides the two entry files.
            Assert.Equal(2, Directory.GetFiles(root, "*", SearchOption.AllDirectories).Length - 3);

            // A second cache over the same root picks up the stored entries and their order, so
            // adding "d" evicts "c", the least recent, and keeps "a".
            var reloaded = new LruFileCache(root, 10, new LruFileCacheHandler());
            reloaded.Add("d", new byte[4]);
            Assert.Null(reloaded.Get("c"));
            Assert.NotNull(reloaded.Get("a"));
            Directory.Delete(root, true);
        }

        [Fact]
        public void ParametersAreParsedFromTheirValues()
        {
            var builder = new ParameterBuilder();

            // 360 seconds parse to a six-minute TimeSpan, and the unit label "s" is kept as given.
            var time = Assert.IsType<CookTimeBoil>(builder.GetParameter(new Parameter { ParameterIdentification = "cook_time_with_boil", Quantity = 360, QuantityUnit = "s" }));
            var release = Assert.IsType<PressureRelease>(builder.GetParameter(new Parameter { ParameterIdentification = "haus_relase", ParameterValueLabel = "<2>" }));
            var hotStart = Assert.IsType<HotStart>(builder.GetParameter(new Parameter { ParameterIdentification = "hot_start", ParameterValueLabel = "<1>" }));
            // An unknown value label falls back to BeforeReach and does not fail.
            var unknownValue = Assert.IsType<FoodAddPoint>(builder.GetParameter(new Parameter { ParameterIdentification = "food_add", ParameterValueLabel = "<9>" }));
            var volume = Assert.IsType<VolumeFactor>(builder.GetParameter(new Parameter { ParameterIdentification = "volume_factor", Quantity = 1.5f }));

            Assert.Equal(TimeSpan.FromMinutes(6), time.Time);
            Assert.Equal("s", time.UnitLabel);
            Assert.Equal(PressureReleaseKind.Slow, release.Value);
            Assert.False(hotStart.Value);
            Assert.Equal(FoodAddPointEnum.BeforeReach, unknownValue.Value);
            Assert.Equal(1.5, volume.Quantity);
            // An identification that the builder does not know yields null.
            Assert.Null(builder.GetParameter(new Parameter { ParameterIdentification = "steam_fast" }));
        }
    }
}
