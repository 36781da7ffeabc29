/*
 * The app is launched in a fresh data folder against the fixture's recipe server. The test asks
 * the REST service for the Duromatic Comfort's controller message with id 100 and expects the
 * server's text. A second identical request must return the very same object, which shows it came
 * from the cache and not from a new fetch.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrileRia.Model;
using BrileRia.Services;
using BrileRia.Start;
using RecipeDatabaseClient.Models;
using Xamarin.Forms;
using Xunit;

namespace Tests.CookAssistant
{
    public class ControllerMessageTests : IClassFixture<RecipeServerFixture>
    {
        private readonly RecipeServerFixture _server;

        public ControllerMessageTests(RecipeServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public async Task ControllerMessageOfACookwareIsFetchedByIdThenServedFromTheCache()
        {
            await AppStart.LaunchAsync(RecipeServerFixture.NewDataFolder(), _server.BaseUrl.ToString());
            var service = (RestService)DependencyService.Get<IRestService>();
            var comfort = service.AllCookwares.Single(cookware => cookware.Identification == "duromatic_comfort");

            var message = await service.EvaluateControllerMessageWithPagedResult<CookControllerErrorMessage>(100, comfort);

            Assert.Equal(100, message.MessageId);
            Assert.Equal("The Duromatic Comfort lid is out of Bluetooth range.", message.Text);
            Assert.Same(message, await service.EvaluateControllerMessageWithPagedResult<CookControllerErrorMessage>(100, comfort));
        }
    }
}
