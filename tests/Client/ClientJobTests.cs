/*
 * Exercises the recipe client against the fixture server. It pages a filtered list by following
 * Next, fetches a recipe scaled to a person count, and reads an image through the client and its
 * file cache. It also posts feedback with the challenge answer. Each test gets its own client from
 * the constructor, and Dispose releases it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using RecipeDatabaseClient;
using RecipeDatabaseClient.Filters;
using RecipeDatabaseClient.LRUCache;
using RecipeDatabaseClient.Models;
using Xunit;
using RecipeClient = RecipeDatabaseClient.Client;

namespace Tests.Client
{
    /// <summary>
    /// The client's jobs against the recipe server stand-in.
    /// </summary>
    public class ClientJobTests : IClassFixture<RecipeServerFixture>, IDisposable
    {
        private readonly RecipeServerFixture _server;
        private readonly RecipeClient _client;

        public ClientJobTests(RecipeServerFixture server)
        {
            _server = server;
            _client = new RecipeClient(server.BaseUrl);
        }

        public void Dispose()
        {
            _client.Dispose();
        }

        /// <summary>
        /// The trailing slash makes the collection URL a directory, so URLs resolved against it go
        /// under the name.
        /// </summary>
        private Uri List(string name) => new Uri(_server.BaseUrl, name + "/");

        private async Task<Recipe> RecipeNamed(string label)
        {
            // Searches by label with a page size of 20; Single requires exactly one matching
            // recipe.
            var page = await _client.GetPagedResult<Recipe>(new SearchText(label), 20, List("recipe"), false, CancellationToken.None);
            return page.Items.Single();
        }

        [Fact]
        public async Task FilteredRecipesArePagedAndTheNextLinkGivesTheRest()
        {
            var easy = new FilterDifficulty();
            easy.EqualTo(RecipeDifficulty.Easy);

            var first = await _client.GetPagedResult<Recipe>(easy, 3, List("recipe"), false, CancellationToken.None);
            var second = await _client.GetPagedResult<Recipe>(easy, 3, first.Next, false, CancellationToken.None);

            // There are four easy recipes and the page size is 3. The first page reports Count 4
            // and holds 3 items; the page reached through first.Next holds the remaining one and
            // has no Next.
            Assert.Equal(4, first.Count);
            Assert.Equal(3, first.Items.Count);
            Assert.Single(second.Items);
            Assert.Null(second.Next);
            Assert.All(first.Items.Concat(second.Items), recipe => Assert.Equal(RecipeDifficulty.Easy, recipe.Difficulty));
            // Four distinct Ids across both pages show that no recipe appears twice.
            Assert.Equal(4, first.Items.Concat(second.Items).Select(recipe => recipe.Id).Distinct().Count());
        }

        [Fact]
        public async Task RecipeDetailScalesTheIngredientsToThePersons()
        {
            var soup = await RecipeNamed("Vegetable soup");

            var forTwo = await _client.GetRecipe(soup, 2, CancellationToken.None);
            var forFour = await _client.GetRecipe(soup, 4, CancellationToken.None);

            // The first ingredient doubles from 300g for 2 persons to 600g for 4, and
            // PersonsCalculated records 4.
            var carrotsForTwo = forTwo.RecipeEntities[0].RecipePartEntities[0].IngredientEntities[0];
            var carrotsForFour = forFour.RecipeEntities[0].RecipePartEntities[0].IngredientEntities[0];
            Assert.Equal("300g", carrotsForTwo.TitleAux);
            Assert.Equal("600g", carrotsForFour.TitleAux);
            Assert.Equal(4, forFour.RecipeEntities[0].PersonsCalculated);
            Assert.Equal(soup.Label, forFour.Label);
        }

        [Fact]
        public async Task ImageIsCachedAndReadBack()
        {
            var soup = await RecipeNamed("Vegetable soup");
            byte[] served;
            // Bytes fetched directly over HTTP are the reference for both the client's stream and
            // the cache entry.
            using (var http = new HttpClient())
                served = await http.GetByteArrayAsync(soup.ImageBig.Url);

            using var stream = await _client.GetImage(soup.ImageBig);
            using var read = new MemoryStream();
            await stream.CopyToAsync(read);

            Assert.Equal(served, read.ToArray());
            // A new LruFileCache instance finds the same bytes under the image URL string, so the
            // entry is not tied to the client.
            Assert.Equal(served, new LruFileCache().Get(soup.ImageBig.Url.ToString()));

            // a link to an image the server does not have is not found
            var unknown = new Image { Url = new Uri(soup.ImageBig.Url, "no_such_image.jpg") };
            await Assert.ThrowsAsync<HttpRequestException>(() => _client.GetImage(unknown));
        }

        [Fact]
        public async Task FeedbackAnswersTheChallengeAndIsPosted()
        {
            var regions = await _client.GetPagedResult<Region>(null, 20, List("region"), false, CancellationToken.None);
            // The Guid makes the message unique, so Contains on the server's feedback list matches
            // only this post, even if feedback was posted earlier.
            var feedback = new Feedback { Name = "Anna", Email = "anna@example.org", Message = "The soup was great " + Guid.NewGuid() };

            // SendFeedback returns the posted fields, including the challenge answer and the
            // region code.
            var sent = await _client.SendFeedback(regions.Items[0], feedback, CancellationToken.None);

            using var http = new HttpClient();
            string received = await http.GetStringAsync(new Uri(_server.BaseUrl, "feedback/"));
            Assert.Contains(feedback.Message, received);
            Assert.Contains(sent["challengeResponse"], received);
            Assert.Equal(regions.Items[0].Code, sent["regionIni[MealGenerator]"]);

            // a challenge the server does not give is an error of the request
            using var elsewhere = new RecipeClient(new Uri(_server.BaseUrl, "nowhere/"));
            await Assert.ThrowsAsync<HttpRequestException>(() => elsewhere.SendFeedback(regions.Items[0], feedback, CancellationToken.None));
        }
    }
}
