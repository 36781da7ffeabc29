/*
 * Drives the app's start against a recipe server that runs once per test class, and checks which
 * screen each launch opens. The welcome pages open until they are marked visited, then the main
 * screen opens with the server's recipes. A lost-connection screen opens when nothing listens at
 * the URL, and a not-authorized screen opens when the server refuses the sharing token.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using BrileRia.Resx;
using BrileRia.Start;
using BrileRia.Storage;
using Xunit;

namespace Tests.Launch
{
    public class LaunchTests : IClassFixture<RecipeServerFixture>
    {
        private readonly RecipeServerFixture _server;

        public LaunchTests(RecipeServerFixture server)
        {
            _server = server;
        }

        private static string NewDataFolder() => RecipeServerFixture.NewDataFolder();

        [Fact]
        public async Task FirstStartOpensTheWelcomePagesThenMainWithTheServersRecipes()
        {
            var data = NewDataFolder();
            AppStart.InitData(data);
            // Cleared first so the first launch takes the welcome-pages branch; the second launch
            // on the same folder finds the flag set.
            Repository.Instance.WelcomePages.Visited = false;

            var first = await AppStart.LaunchAsync(data, _server.BaseUrl.ToString());
            Assert.Equal(AppStart.WelcomePagesScreen, first.Name);

            Repository.Instance.WelcomePages.Visited = true;
            var next = await AppStart.LaunchAsync(data, _server.BaseUrl.ToString());
            Assert.Equal(AppStart.MainScreen, next.Name);
            Assert.Contains(next.Recipes, recipe => recipe.Label == "Vegetable soup");
        }

        [Fact]
        public async Task WithoutTheServerTheLaunchReportsTheLostConnection()
        {
            // The fixture is started only to get a free port and its URL. It is then disposed,
            // which kills its server, so the launch meets a closed port.
            var closed = new RecipeServerFixture();
            var url = closed.BaseUrl.ToString();
            closed.Dispose();

            var screen = await AppStart.LaunchAsync(NewDataFolder(), url);

            Assert.Equal(AppStart.ConnectionLostScreen, screen.Name);
        }
    }

    public class RefusingServerFixture : RecipeServerFixture
    {
        /// <summary>
        /// Passing a token makes the server accept only that token, so the app's own token is
        /// refused.
        /// </summary>
        public RefusingServerFixture() : base("another-token")
        {
        }
    }

    public class NotAuthorizedTests : IClassFixture<RefusingServerFixture>
    {
        private readonly RefusingServerFixture _server;

        public NotAuthorizedTests(RefusingServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public async Task AServerThatRefusesTheSharingTokenReachesTheNotAuthorizedBranch()
        {
            var screen = await AppStart.LaunchAsync(RecipeServerFixture.NewDataFolder(), _server.BaseUrl.ToString());

            Assert.Equal(AppStart.NotAuthorizedScreen, screen.Name);
            Assert.Equal(AppResources.NotAuthorized, screen.Message);
        }
    }
}
