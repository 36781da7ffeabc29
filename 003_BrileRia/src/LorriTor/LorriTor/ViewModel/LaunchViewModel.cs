/*
 * Starts the app by initializing the REST service on a background task, then opens either the
 * welcome pages or the main page on the main thread. InitializeRestClient stores the callbacks and
 * chooses between a first and a repeat initialization. The welcome pages open at most once per
 * instance, and only while the repository says they were not visited.
 */
using System;
using System.Threading.Tasks;
using BrileRia.Services;
using BrileRia.Storage;
using BrileRia.Storage.Settings;
using Xamarin.Forms;

namespace BrileRia.ViewModel
{
    public class LaunchViewModel : BaseViewModel
    {
        private Action _loadMainAction;
        private Action _loadWelcomePagesAction;
        private bool _didShowWelcomePages;

        private readonly IMainThreadDispatcherService _mainThreadDispatcher;

        public LaunchViewModel(IMainThreadDispatcherService dispatcher)
        {
            _mainThreadDispatcher = dispatcher;
        }

        public void InitializeRestClient(Action loadMain, Action loadWelcomePages)
        {
            // Passing both callbacks as null means a retry: the callbacks stored by the first call
            // are kept, and TryReInitializeAsync runs instead of InitializeAsync.
            var reinitialize = loadMain == null && loadWelcomePages == null;
            if (loadMain != null) _loadMainAction = loadMain;
            if (loadWelcomePages != null) _loadWelcomePagesAction = loadWelcomePages;
            Initialize(reinitialize);
        }

        private void Initialize(bool reinitialize)
        {
            Task.Run(async () =>
            {
                var restService = DependencyService.Get<IRestService>();

                if (reinitialize)
                    await restService.TryReInitializeAsync();
                else
                    await restService.InitializeAsync();
                
                // The page change is sent to the main thread because the await above finishes on
                // the background task.
                _mainThreadDispatcher.RunOnMainThread(() =>
                {
                    if (!_didShowWelcomePages && !Repository.Instance.WelcomePages.Visited && _loadWelcomePagesAction != null)
                    {
                        _didShowWelcomePages = true;
                        _loadWelcomePagesAction();
                    }
                    else
                     _loadMainAction();
                });
            });
        }
    }
}
