/*
 * Tests sending feedback through the feedback view model, both against a recipe server fixture
 * that records posts and against one that refuses them. After sending, a test waits for the single
 * message the navigation service shows, then checks which page it went back to. That is the
 * settings page, or the recipe page when the feedback was opened from a recipe. For accepted
 * feedback, the test also reads the server's list of received posts to check the fields that were
 * sent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using BrileRia.I18n;
using BrileRia.Platform.Services;
using BrileRia.Services;
using BrileRia.Start;
using BrileRia.ViewModel.FeedbackVM;
using GalaSoft.MvvmLight.Ioc;
using RecipeDatabaseClient.Models;
using Tests.Launch;
using Tests.RecipePage;
using Xunit;

namespace Tests.SendFeedback
{
    public class FeedbackTests : IClassFixture<RecipeServerFixture>
    {
        private readonly RecipeServerFixture _server;

        public FeedbackTests(RecipeServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// This is cast to the concrete NavigationService because the tests read its Messages,
        /// Pages and current page.
        /// </summary>
        internal static NavigationService Navigation => (NavigationService)SimpleIoc.Default.GetInstance<INavigationService>();

        internal static string NewDataFolder() => RecipeServerFixture.NewDataFolder();

        internal static string WaitForMessage()
        {
            // SpinUntil returns false after 30 s without a message, which fails the assert. Single
            // then throws if more than one message came.
            Assert.True(SpinWait.SpinUntil(() => Navigation.Messages.Count > 0, TimeSpan.FromSeconds(30)));
            return Navigation.Messages.Single();
        }

        [Fact]
        public async Task FeedbackWithoutNameIsPostedAsAnonymousAndTheSettingsShowTheThanks()
        {
            await AppStart.LaunchAsync(NewDataFolder(), _server.BaseUrl.ToString());
            // The Guid makes the message unique, so it can be found among the posts sent by other
            // tests to the same server.
            var message = "The menu is clear " + Guid.NewGuid();

            // The name and email are left empty.
            SimpleIoc.Default.GetInstance<FeedbackViewModel>().SendFeedback("", "", message);

            Assert.Equal(I18nString.GetInstance().StringForKey("feedback_send_success"), WaitForMessage());
            Assert.Equal("SettingsPage", Navigation.CurrentPageId);
            using var http = new HttpClient();
            // The relative "feedback/" is resolved against the server's base URL.
            var received = JsonNode.Parse(await http.GetStringAsync(new Uri(_server.BaseUrl, "feedback/"))).AsArray();
            var posted = received.Single(feedback => (string)feedback["message"] == message);
            // The expected name keeps its trailing space.
            Assert.Equal("Anonymous ", (string)posted["personalData[Name]"]);
            Assert.Equal("unknown (anonymous)", (string)posted["personalData[Email]"]);
        }

        [Fact]
        public async Task FeedbackOnARecipeGoesBackToTheRecipe()
        {
            var (start, filter) = await RecipePageTests.OpenRecipesAsync(_server);
            var page = await RecipePageTests.OpenAsync(start, filter, "Vegetable soup", new RecipePageTests.Chooser());
            // Opening the feedback from the recipe page is what sends it back to that recipe
            // afterwards.
            page.OnRecipeFeedback();
            var feedbackViewModel = SimpleIoc.Default.GetInstance<FeedbackViewModel>();

            feedbackViewModel.SendFeedback("Anna", "anna@example.org", "Too salty");

            WaitForMessage();
            Assert.Equal("RecipePage", Navigation.CurrentPageId);
            // The recipe page is reopened with the same entity, under the "recipeEntity" key of
            // its parameter dictionary.
            Assert.Same(page.RecipeEntity, ((Dictionary<string, object>)Navigation.CurrentPage.Parameter)["recipeEntity"]);

            // a later feedback without a recipe goes back to the settings
            Navigation.Messages.Clear();
            // The messages were cleared first because WaitForMessage expects exactly one.
            feedbackViewModel.SendFeedback("Anna", "anna@example.org", "Clear menu");
            WaitForMessage();
            Assert.Equal("SettingsPage", Navigation.CurrentPageId);
        }
    }

    public class RefusedFeedbackTests : IClassFixture<RefusingServerFixture>
    {
        private readonly RefusingServerFixture _server;

        public RefusedFeedbackTests(RefusingServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public async Task ARefusedPostShowsTheFailureMessageAndStays()
        {
            await AppStart.LaunchAsync(FeedbackTests.NewDataFolder(), _server.BaseUrl.ToString());
            var feedbackViewModel = SimpleIoc.Default.GetInstance<FeedbackViewModel>();
            var stoppedSending = false;
            // The flag ends true only if the last IsSending report was false.
            feedbackViewModel.IsSending += (sender, sending) => stoppedSending = !sending;

            feedbackViewModel.SendFeedback("Anna", "anna@example.org", "Too salty");

            Assert.Equal(I18nString.GetInstance().StringForKey("feedback_send_error"), FeedbackTests.WaitForMessage());
            Assert.True(stoppedSending);
            // No page was navigated to, so the current page id stays null after the launch.
            Assert.Null(FeedbackTests.Navigation.CurrentPageId);
        }
    }
}
