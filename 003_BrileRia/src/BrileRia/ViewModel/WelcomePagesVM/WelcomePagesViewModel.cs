/*
 * Drives the welcome pager over twelve pages taken from PageProvider in a fixed order.
 * StartWelcomePages writes shared hob strings, the language list, the language setting row and
 * button titles onto those pages. It then picks the previous, current and next page by each page's
 * Active state, while ResetPager picks them by position instead. Button and swipe handlers forward
 * to the page delegate, and the start button also finishes the flow through LoadMain. Until
 * Cleanup detaches the handlers, repository altitude and stove changes are posted to the REST
 * service.
 */
#region Using

using System.Collections.Generic;
using System.Threading.Tasks;

using GalaSoft.MvvmLight;

using BrileRia.Device.Cooktop;
using BrileRia.Device.Hob;
using BrileRia.I18n;
using BrileRia.Security;
using BrileRia.Services;
using BrileRia.Storage;
using BrileRia.Storage.Settings;
using BrileRia.Utils.Params;
using BrileRia.ViewModel.SettingsVM;

using Newtonsoft.Json;

#endregion

namespace BrileRia.ViewModel.WelcomePagesVM { public class WelcomePagesViewModel : ViewModelBase {
        #region Member

        private readonly IRestService                 _restService;
        private readonly IMainThreadDispatcherService _dispatcherService;
        private          List<WelcomePage>            _pages;
        private          IWelcomePageDelegate         _welcomePageDelegate;
        private          int                          _currentPageIndex;

        private WelcomePage                        _currentPage;
        private Dictionary<string, string>         _languages;
        private string                             _centeredButtonTitle;
        private WelcomePage                        _previousPage;
        private WelcomePage                        _nextPage;

        #endregion

        #region Properties
        public IWelcomePageDelegate WelcomePageDelegate
        {
            set => _welcomePageDelegate = value;
        }

        /// <summary>
        /// Twelve, as filled by the constructor.
        /// </summary>
        public int NumberOfPages => _pages.Count;

        private int CurrentPageIndex
        {
            set => _currentPageIndex = value;
        }

        public I18nString MoreSuffix => I18nString.GetInstance().Get("Global_SetUp_MoreSuffix_Label", "More ↪");

        #endregion
            
        #region Contrutctor / Main

        /// <summary>
        /// The list order is the pager order that UpdatePagesForIndex indexes into. The two
        /// repository handlers subscribed here stay attached until Cleanup removes them.
        /// </summary>
        public WelcomePagesViewModel(IRestService restService, IMainThreadDispatcherService dispatcherService) { _restService = restService; _dispatcherService = dispatcherService; _pages = new List<WelcomePage>
        {
            PageProvider.WelcomePage1,
            PageProvider.WelcomePage2,
            PageProvider.WelcomePage3,
            PageProvider.WelcomePage4,
            PageProvider.WelcomePage5,
            PageProvider.WelcomePage6,
            PageProvider.WelcomePage7,
            PageProvider.WelcomePage8,
            PageProvider.WelcomePage9,
            PageProvider.WelcomePage10,
            PageProvider.WelcomePage11,
            PageProvider.WelcomePage12,
        };

        Repository.Instance.Altitude.PropertyChanged += AltitudePropertyChanged;
        Repository.Instance.Stove.PropertyChanged   += StovePropertyChanged;
        }

        public override void Cleanup()
        {
            base.Cleanup();

            Repository.Instance.Altitude.PropertyChanged -= AltitudePropertyChanged;
            Repository.Instance.Stove.PropertyChanged   -= StovePropertyChanged;
        }

        #endregion

        #region Public Methods
        public WelcomePage CurrentPage
        {
            get => _currentPage;
            set => _currentPage = value;
        }

        public Dictionary<string, string> Languages
        {
            set => _languages = value;
        }

        public string CenteredButtonTitle
        {
            set => _centeredButtonTitle = value;
        }

        public WelcomePage PreviousPage
        {
            set => _previousPage = value;
        }

        public WelcomePage NextPage
        {
            set => _nextPage = value;
        }

        public void StartWelcomePages()
        {
            // The delegate is told to advance before the pages are filled below.
            _welcomePageDelegate?.NextPage();

            var languages = Repository.Instance.AppLanguage.Setting.ContentData;

            // A fresh dictionary on every call, so starting again does not add the same language
            // key twice. It maps each language key of the first page to its display text from the
            // app-language setting.
            _languages = new Dictionary<string, string>();

            foreach (var lng in _pages[0].LanguageStrings)
            {
                _languages.Add(lng.Key, languages[lng.Key].ToString());
            }

            foreach (var page in _pages)
            {
                page.AltitudeString = HobParams.AltitudeString;
                page.HeatString     = HobParams.HeatString;
                page.PowerString    = HobParams.PowerString;

                if (page.HasLanguageStrings)
                {
                    // Every page with language strings shares this one dictionary instance, not a
                    // copy.
                    page.Languages = _languages;
                }

                // Show language setting
                if (page.PageType == WelcomePageType.Language)
                {
                    var settings                = Repository.Instance.AppLanguage;
                    // Marks the current language as the selected entry so the list opens on it;
                    // the page gets a new collection holding only this row.
                    settings.CollectionSelected = settings.Index;

                    page.Settings = new System.Collections.ObjectModel.ObservableCollection<SettingKindDict> { settings };
                }

                // Show Next or Start Button
                if (page.HasLastButton)
                {
                    _centeredButtonTitle = I18nString.GetInstance().Get("Global_Start_Label");

                    // Each time a last-button page is met, all pages are walked again to set the
                    // back text of the cookware and setup pages.
                    foreach (var potPage in _pages)
                    {
                        if (potPage.PageType == WelcomePageType.Cookware)
                        {
                            potPage.PreviousPageString = HobParams.DetailHob5String;
                        }

                        if (potPage.PageType == WelcomePageType.SetUp
                            || potPage.PageType == WelcomePageType.ExituneSetUp)
                        {
                            potPage.PreviousPageString = HobParams.DetailHob4String;
                        }
                    }
                }

                // Show Next or Setup Cooktop Button
                if (page.PageType == WelcomePageType.Welcome)
                {
                    _centeredButtonTitle = I18nString.GetInstance().Get("Global_SetUpCooktop_Label", "Set Up Cooktop");
                    page.NextPageString = HobParams.DetailHob2String;
                }
            }

            // List.Find returns the first match or null, so the previous page is the first Visited
            // page in list order, which need not be the page just before the current one.
            _previousPage = _pages.Find(x => x.Active == PageProvider.ActiveState.Visited);
            _currentPage  = _pages.Find(x => x.Active == PageProvider.ActiveState.Current);
            _nextPage     = _pages.Find(x => x.Active == PageProvider.ActiveState.UnVisited);
        }

        public void OnPageSwipe(WelcomePage page)
        {
            _welcomePageDelegate?.SwipedOfPage(page);
        }

        public void OnLeftButtonClicked()
        {
            _welcomePageDelegate?.PreviousPage();
        }

        public void OnRightButtonClicked()
        {
            _welcomePageDelegate?.NextPage();
        }

        public void OnStartButtonClicked()
        {
            // The delegate moves on first; LoadMain then finishes asynchronously after this method
            // has returned.
            _welcomePageDelegate?.Next();
            LoadMain();
        }

        public void OnSetupCooktopClicked()
        {
            _welcomePageDelegate?.ConnectHob();
            new StoveConnectionSetup().DoStart(I18nString.GetInstance().Get("BLUETOOTH_SEARCHING", "Searching for your cooktop. Stop the setup?"),
                I18nString.GetInstance().Get("Global_SetUpCooktop_Label", "Set Up Cooktop"));
        }

        public void OnTextClicked()
        {
            _welcomePageDelegate?.PageMore();
        }

        /// <summary>
        /// Returns to the first page; at index 0 the previous page is that same page.
        /// </summary>
        public void ResetPager()
        {
            _currentPage = _pages[0];

            UpdatePagesForIndex(0);
        }

        #endregion

        #region Private Methods

        private void UpdatePagesForIndex(int index)
        {
            // Ends are clamped to the page itself: with 12 pages, index 0 gives previous 0,
            // current 0, next 1, and index 11 gives previous 10, current 11, next 11. An index
            // outside 0 to 11 throws from the list indexer.
            _previousPage = index > 0 ? _pages[index - 1] : _pages[index];

            _currentPage = _pages[index];

            _nextPage = index < _pages.Count - 1 ? _pages[index + 1] : _pages[^1];
        }

        private void AltitudePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change of Value posts, and what it sends is the Meters reading. A null
            // property name, which INotifyPropertyChanged uses to mean that all properties
            // changed, is ignored.
            if (e.PropertyName != null
                && e.PropertyName.Equals(nameof(Altitude.Value)))
            {
                _restService.PostAltitude(Repository.Instance.Altitude.Meters);
            }
        }

        private void StovePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != null)
            {
                // Only Stove.Value changes post the hob status; other property names fall through
                // the switch.
                switch (e.PropertyName)
                {
                    case nameof(Stove.Value):
                        _restService.PostHobStatus();
                        break;
                }
            }
        }

        /// <summary>
        /// Being async void, this runs on after OnStartButtonClicked has returned. After 200 ms the
        /// welcome pages are marked visited, and then the REST client is initialised on the main
        /// thread.
        /// </summary>
        private async void LoadMain()
        {
            await Task.Delay(200);

            var langs = Repository.Instance.AppLanguage;

            Repository.Instance.WelcomePages.Visited = true;

            _dispatcherService.Run(() =>
                 {
                     GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<LaunchViewModel>().InitializeRestClient(null, null);
                 });
        }

        #endregion
    }
}
