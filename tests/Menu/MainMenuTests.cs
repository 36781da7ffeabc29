/*
 * Exercises the main menu after a launch against the recipe server. Every menu entry is clicked
 * once, and the test checks the pages navigated to, the two dialogs opened and the URLs the system
 * service is asked to open. A second test checks that the fifth logo click in a row reaches the
 * settings page and the fourth does not. Services come from the SimpleIoc container that the
 * launch fills, and dialogs are caught through the static DialogWindow.Opened event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrileRia.Platform.Services;
using BrileRia.Services;
using BrileRia.Start;
using BrileRia.Storage;
using BrileRia.Storage.Settings;
using BrileRia.ViewModel;
using BrileRia.ViewModel.MainVM;
using BrileRia.Views.DialogWindow;
using GalaSoft.MvvmLight.Ioc;
using Xunit;

namespace Tests.Menu
{
    public class MainMenuTests : IClassFixture<RecipeServerFixture>
    {
        private readonly RecipeServerFixture _server;

        public MainMenuTests(RecipeServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public async Task EachEntryOpensItsPageAndHelpOpensTheManualOfTheStoveKindInTheAppLanguage()
        {
            await AppStart.LaunchAsync(RecipeServerFixture.NewDataFolder(), _server.BaseUrl.ToString());
            var menu = SimpleIoc.Default.GetInstance<MainMenuViewModel>();
            var navigation = (NavigationService)SimpleIoc.Default.GetInstance<INavigationService>();
            var system = (SystemService)SimpleIoc.Default.GetInstance<ISystemService>();
            var dialogs = new List<DialogWindow>();
            // Opened is static, so the handler is removed in the finally block; otherwise it would
            // keep collecting dialogs opened by later tests.
            EventHandler opened = (sender, args) => dialogs.Add((DialogWindow)sender);
            DialogWindow.Opened += opened;
            try
            {
                foreach (var entry in menu.MainMenuEntries)
                    menu.OnMenuEntryClicked(entry);
            }
            finally
            {
                DialogWindow.Opened -= opened;
            }

            // The expected pages are in click order and are compared with Pages reversed, without
            // its first item, which is the page open before any click.
            Assert.Equal(new[] { "DetectCookwareViewModel", "RecipeCamViewModel", "StoveViewModel", ViewModelLocator.MainPageKey, "SettingsPage" },
                navigation.Pages.Reverse().Skip(1).Select(page => page.PageKey));
            var feedback = Assert.IsType<YesNoDialog>(dialogs[0]);
            var help = Assert.IsType<MultipleChoiceDialog>(dialogs[1]);
            feedback.Press(DialogWindow.ButtonPressed.LeftButton);
            // Select(1) under English gives the gas manual in English; after the switch, Select(4)
            // gives the timer manual in German, so the language is read when the choice is made.
            help.Select(1);
            Repository.Instance.AppLanguage.Value = "de";
            help.Select(4);
            // Set back to English, since the language is held in the shared repository that later
            // tests read.
            Repository.Instance.AppLanguage.Value = "en";
            Assert.Equal(new[]
            {
                "https://www.brileria.example/feedback",
                "https://www.brileria.example/help/docs/Benutzerhandbuch_Gas_en.pdf",
                "https://www.brileria.example/help/docs/Benutzerhandbuch_Timer_de.pdf",
            }, system.OpenedUrls);

            // the text page shows the text it was given
            ViewModelLocator.Instance.Text.Text = "Terms of use";
            Assert.Equal("Terms of use", ViewModelLocator.Instance.Text.Text);
        }

        [Fact]
        public async Task FiveQuickClicksOnTheLogoOpenTheSettings()
        {
            await AppStart.LaunchAsync(RecipeServerFixture.NewDataFolder(), _server.BaseUrl.ToString());
            var menu = SimpleIoc.Default.GetInstance<MainMenuViewModel>();
            var navigation = SimpleIoc.Default.GetInstance<INavigationService>();

            // Four quick clicks leave the current page as it is; the fifth, made right after,
            // opens the settings page.
            for (int i = 0; i < 4; i++)
                menu.OnMenuLogoClicked();
            Assert.NotEqual("SettingsPage", navigation.CurrentPageId);
            menu.OnMenuLogoClicked();

            Assert.Equal("SettingsPage", navigation.CurrentPageId);
        }
    }
}
