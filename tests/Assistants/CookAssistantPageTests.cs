/*
 * Drives the cook-assistant screen end to end from a recipe page. The RecipePageTests helpers open
 * the start screen and the "Vegetable soup" page, then the test picks the page's cook scenario and
 * starts the assistant. It reads the navigation service from SimpleIoc and the notification and
 * video services from DependencyService to check what the app did. The view model passed to
 * navigation is then pressed like its buttons, and the test answers the presenter's events in
 * place of a view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrileRia.Core.CookAssistant;
using BrileRia.Core.CookAssistant.Assistants;
using BrileRia.Core.CookAssistant.Instructions;
using BrileRia.Platform.Services;
using BrileRia.Services;
using BrileRia.ViewModel;
using BrileRia.ViewModel.CookAssistantVM;
using GalaSoft.MvvmLight.Ioc;
using Tests.RecipePage;
using Xamarin.Forms;
using Xunit;

namespace Tests.Assistants
{
    /// <summary>
    /// The cook-assistant page started from a recipe page opened on the start screen, through the start's
    /// registration against the recipe server stand-in; the test plays the page's view.
    /// </summary>
    public class CookAssistantPageTests : IClassFixture<RecipeServerFixture>
    {
        /// <summary>
        /// The fixture's BaseUrl also forms the expected video address at the end.
        /// </summary>
        private readonly RecipeServerFixture _server;

        public CookAssistantPageTests(RecipeServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public async Task TimerRecipeStartedFromItsPageRunsOnTheAssistantPageAndShowsTheAssistantsVideo()
        {
            var (start, filter) = await RecipePageTests.OpenRecipesAsync(_server);
            var page = await RecipePageTests.OpenAsync(start, filter, "Vegetable soup", new RecipePageTests.Chooser());
            // The casts to the concrete notification and video services expose the Scheduled,
            // Played and Downloaded records that the asserts below read.
            var navigation = SimpleIoc.Default.GetInstance<INavigationService>();
            var notifications = (LocalNotificationService)DependencyService.Get<ILocalNotificationService>();
            var videos = (VideoService)DependencyService.Get<IVideoService>();

            // Single throws unless exactly one section across all categories has a cook scenario.
            // That scenario is set before the click, so the assistant starts for it.
            page.BaseRecipeViewModel.Scenario = page.Collection.Categories.SelectMany(category => category.Sections).Single(section => section.HasCookScenario).CookScenario;
            page.BaseRecipeViewModel.OnStartCookAssistantClicked();

            Assert.Equal(ViewModelLocator.CookAssistantPageKey, navigation.CurrentPageId);
            // Navigation's current page parameter is the assistant page's view model; for this
            // recipe its Assistant must be a TimerAssistant.
            var assistantPage = Assert.IsType<CookAssistantViewModel>(navigation.CurrentPage.Parameter);
            var assistant = Assert.IsType<TimerAssistant>(assistantPage.Assistant);
            Assert.True(page.AssistantElegible);
            Assert.True(page.ViewAssistantButtonSectionController.LowerButton.Config.IsEnabled);
            var presenter = Assert.IsType<AssistantPresenter>(assistant.Presenter);
            var shown = new List<string>();
            // Shown is locked here and in the Until conditions because ticks may arrive on a
            // thread other than the test's. Each tick records the current instruction title, or
            // null when there is none.
            presenter.Ticked += (sender, args) => { lock (shown) shown.Add(assistant.CurrentInstruction?.Instruction?.Title); };
            // Every time-picker request is answered at once with two seconds and replaceExisting
            // false, so each timer runs about two seconds.
            presenter.TimePickerShown += (parameters, picked) => picked((TimeSpan.FromSeconds(2), false));

            // The lower button starts the timer; the upper button then pauses it to Standby and
            // resumes it to Timer.
            assistantPage.OnLowerButtonClicked();
            Assert.Equal(AssistantStateEnum.Timer, assistant.CurrentState.State);
            Assert.Equal("Cooking", assistant.CurrentInstruction.Instruction.Title);
            assistantPage.OnUpperButtonClicked();
            Assert.Equal(AssistantStateEnum.Standby, assistant.CurrentState.State);
            assistantPage.OnUpperButtonClicked();
            Assert.Equal(AssistantStateEnum.Timer, assistant.CurrentState.State);
            // Two ticks titled "Cooking" show that the resumed timer keeps counting on the same
            // step.
            await TimerAssistantTests.Until(() => { lock (shown) return shown.Count(title => title == "Cooking") >= 2; });

            // Until polls every 50 ms for up to 200 rounds, about 10 s, which leaves ample margin
            // for the two-second timer.
            await TimerAssistantTests.Until(() => assistant.CurrentState.State == AssistantStateEnum.Idle);
            Assert.Equal(CookInstruction.CookState.End, assistant.CurrentInstruction.State);
            Assert.False(presenter.UpperButtonIsEnabled);
            // Besides the type and body, this start also expects the recipe label as the
            // notification's Description.
            await TimerAssistantTests.Until(() => notifications.Scheduled.Any(n => n.Type == NotificationType.TimerDone && n.Body == "Cooking time is over" && n.Description == "Vegetable soup"));
            await TimerAssistantTests.Until(() => { lock (shown) return shown.Contains("Cooking time is over"); });

            // The information icon raises the modal flag on the recipe page's view model; clicking
            // the title leads to a video being played.
            assistantPage.OnInformationIconClicked();
            Assert.True(page.AssistantInformationModalEnabled);
            assistantPage.OnTitleClicked();
            await TimerAssistantTests.Until(() => videos.Played.Any());
            var video = Assert.Single(videos.Played);
            // Assert.Single requires exactly one playback. Its download record must refer to that
            // same video and have a nonzero byte count.
            Assert.Equal(new Uri(_server.BaseUrl, "media/cook_assistant_timer_en_v2.mp4"), video.Url);
            Assert.Contains(videos.Downloaded, downloaded => downloaded.Video == video && downloaded.Bytes > 0);
        }
    }
}
