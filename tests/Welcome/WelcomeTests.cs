/*
 * Plays a first start through the welcome pages, with WelcomeView standing in for the view's page
 * movements. The launch on a folder not yet visited opens the welcome pages. The test swipes to
 * the settings pages, sets language, altitude and stove, and presses start, which must navigate to
 * main. It then checks the saved values and the device data posted to the server, and that a
 * second launch goes straight to main.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using BrileRia.Services;
using BrileRia.Start;
using BrileRia.ViewModel;
using BrileRia.Storage;
using BrileRia.ViewModel.WelcomePagesVM;
using GalaSoft.MvvmLight.Ioc;
using Xunit;

namespace Tests.Welcome
{
    public class WelcomeTests : IClassFixture<RecipeServerFixture>
    {
        private readonly RecipeServerFixture _server;

        public WelcomeTests(RecipeServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// The view of the welcome pages: it counts the pages it is told to show.
        /// </summary>
        private class WelcomeView : IWelcomePageDelegate
        {
            /// <summary>
            /// The net count of NextPage calls minus PreviousPage calls, which the view model makes
            /// to move the view.
            /// </summary>
            public int PagesShown;
            public void NextPage() => PagesShown++;
            public void PreviousPage() => PagesShown--;
            public void Next() { }
            public void SwipedOfPage(WelcomePage page) { }
            public void ConnectHob() { }
            public void PageMore() { }
        }

        [Fact]
        public async Task AFirstStartGoesThroughTheWelcomePagesSavesTheChoicesAndTheNextStartOpensMain()
        {
            var data = RecipeServerFixture.NewDataFolder();
            AppStart.InitData(data);
            // Repository.Init keeps the first instance of the process, so values left by other
            // tests are reset here explicitly.
            Repository.Instance.WelcomePages.Visited = false;
            Repository.Instance.AppLanguage.Value = "en";
            Assert.Equal(AppStart.WelcomePagesScreen, (await AppStart.LaunchAsync(data, _server.BaseUrl.ToString())).Name);

            var main = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            // Completes with whether the first navigation goes to the main page; it is subscribed
            // before any page is shown.
            SimpleIoc.Default.GetInstance<INavigationService>().NavigateToEvent += (s, e) =>
                main.TrySetResult(e.UpcomingPage.PageKey == ViewModelLocator.MainPageKey);
            var welcome = SimpleIoc.Default.GetInstance<WelcomePagesViewModel>();
            var view = new WelcomeView();
            welcome.WelcomePageDelegate = view;
            welcome.StartWelcomePages();
            Assert.Equal(WelcomePageType.Welcome, welcome.CurrentPage.PageType);

            // the view shows each page; the user chooses on the pages of the settings
            foreach (var page in new[] { PageProvider.WelcomePage2, PageProvider.WelcomePage7, PageProvider.WelcomePage8 })
            {
                welcome.OnPageSwipe(page);
                var setting = page.Settings[0];
                if (setting is BrileRia.Storage.Settings.AppLanguage)
                {
                    Assert.Equal(new[] { "English", "Deutsch" }, page.Languages.Values);
                    setting.Index = 1;
                }
                else
                    setting.Value = setting is BrileRia.Storage.Settings.Altitude ? "1500" : "CTI4T64";
                welcome.OnRightButtonClicked();
            }
            // German was chosen, so the final page's text is already in German.
            Assert.Equal("Los geht's mit dem Kochen", PageProvider.WelcomePage12.Text.ToString());
            welcome.OnStartButtonClicked();

            Assert.True(await main.Task.WaitAsync(TimeSpan.FromSeconds(10)));
            // The whole walk moved the view forward four pages in net.
            Assert.Equal(4, view.PagesShown);
            // Altitude.Meters gives the saved "1500" as the number 1500.
            Assert.Equal(("de", 1500, "CTI4T64"), (Repository.Instance.AppLanguage.Value, Repository.Instance.Altitude.Meters, Repository.Instance.Stove.Value));
            // The server records the device data the app posted, which must include the chosen
            // altitude and stove.
            var sent = await new HttpClient().GetStringAsync(new Uri(_server.BaseUrl, "device/"));
            Assert.Contains("\"altitude\":\"1500\"", sent);
            Assert.Contains("\"stove\":\"CTI4T64\"", sent);

            // Language is reset for later tests; Visited is now true, so the relaunch opens main.
            Repository.Instance.AppLanguage.Value = "en";
            var next = await AppStart.LaunchAsync(data, _server.BaseUrl.ToString());
            Assert.Equal(AppStart.MainScreen, next.Name);
        }
    }
}
