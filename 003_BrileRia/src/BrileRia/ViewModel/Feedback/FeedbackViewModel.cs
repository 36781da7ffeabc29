/*
 * Sends user feedback, with or without a recipe, to the recipe service and reacts to the reply.
 * SendFeedback builds the record, posts it and returns at once. A continuation then checks the
 * reply and navigates and shows dialogs through the main-thread dispatcher. It logs the send and,
 * after a success, clears the recipe and entry that callers set through the write-only Recipe and
 * RecipeEntity properties, which are the state carried from one call to the next.
 */
using System;
namespace BrileRia.ViewModel.FeedbackVM
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography;
    using BrileRia.I18n;
    using BrileRia.Services;
    using BrileRia.Storage;
    using RecipeDatabaseClient.Models;

    public class FeedbackViewModel : BaseViewModel
    {
        const string OptionalMark = "*";

        private readonly IMainThreadDispatcherService _dispatcher;
        private readonly INavigationService _navigationService;
        private readonly IRestService _restService;

        public override string PageKey => "Feedback";
        public override I18nString PageTitle => I18nString.GetInstance().Get("feedback_title", "Feedback");
        public I18nString Title => I18nString.GetInstance().Get("feedback_title", "Feedback");
        public string Name { get; }
        public string Email { get; }
        public I18nString Message { get; }
        public I18nString ButtonTitle { get; }
        public I18nString Optional { get; }
        public I18nString PrivacyHint { get; }
        /// <summary>
        /// Set before SendFeedback; the post carries whatever is stored at that moment.
        /// </summary>
        public Recipe Recipe { set => _recipe = value; }
        public RecipeEntity RecipeEntity { set => _recipeEntity = value; }

        /// <summary>
        /// Raised only with false, from inside the continuation: when the send fails, or when it
        /// succeeds with answer false.
        /// </summary>
        public EventHandler<bool> IsSending;

        private Recipe _recipe;

        private RecipeEntity _recipeEntity;

        public FeedbackViewModel(IMainThreadDispatcherService dispatcher, INavigationService navigationService,
                                 IRestService restService)
        {
            _dispatcher = dispatcher;
            _navigationService = navigationService;
            _restService = restService;
        }

        public void SendFeedback(string name, string email, string message, bool answer = true)
        {
            // Null or empty input falls back to placeholders, and given values get a trailing
            // space, so a name "a" is sent as "a ".
            string suppliedName = string.IsNullOrEmpty(name) ? "Anonymous " : name + " ";
            string suppliedEmail = string.IsNullOrEmpty(email) ? "unknown (anonymous)" : email + " ";

            var feedback = new RecipeDatabaseClient.Models.Feedback
            {
                Id = Guid.NewGuid().ToString(),
                Name = suppliedName,
                Email = suppliedEmail,
                Message = message,
                Recipe = _recipe,
                RecipeEntry = _recipeEntity,
            };

            // The continuation isn't awaited, so SendFeedback returns before the reply arrives.
            _restService.PostFeedback(feedback).ContinueWith(async (t) =>
            {
                // Success means the task finished without fault and the reply contains "success"
                // in any case: "Success" passes, "failed" does not. A faulted task takes the else
                // branch without reading Result.
                if (t.IsCompletedSuccessfully && t.Result.ToLowerInvariant().Contains("success"))
                {
                    // Copied now because the field is cleared at the end of this continuation,
                    // possibly before the main thread runs the navigation.
                    var recipeEntity = _recipeEntity;
                    _dispatcher.BeginInvokeOnMainThread(() =>
                    {
                        if (recipeEntity == null)
                        {
                            _navigationService.NavigateTo("SettingsPage");
                        }
                        else
                        {
                            _navigationService.NavigateTo("RecipePage", new Dictionary<string, object>
                            {
                                { "recipeEntity", recipeEntity },
                            });
                        }
                    });


                    if (answer)
                    {
                        // The reply text itself is passed to the localization lookup as the
                        // dialog's message.
                        _dispatcher.BeginInvokeOnMainThread(async () =>
                            await _navigationService.ServeMessage(
                                new List<I18nString>() { I18nString.GetInstance().Get(t.Result) }, new List<string>() { I18nString.GetInstance().StringForKey("ok_button", "OK") },
                                Views.Dialogs.DialogType.Info, true));
                    }
                    else
                    {
                        IsSending?.Invoke(this, false);
                    }
                }
                else
                {
                    IsSending?.Invoke(this, false);
                    _dispatcher.BeginInvokeOnMainThread(async () =>
                        await _navigationService.ServeMessage(
                            new List<I18nString>() { I18nString.GetInstance().Get("feedback_send_error", "Your feedback could not be sent.") }, new List<string>() { I18nString.GetInstance().StringForKey("ok_button", "OK") }));
                }

                // Logged before the fields are cleared, so the hash still refers to this
                // feedback's recipe.
                this.LogFeedbackSent();
                if (t.IsCompletedSuccessfully && t.Result.ToLowerInvariant().Contains("success"))
                {
                    // the recipe was this feedback's: a later one without a recipe goes back to the settings
                    _recipe = null;
                    _recipeEntity = null;
                }
            });
        }

        private void LogFeedbackSent()
        {
            // Nothing is tracked while the stored analytics setting is off.
            if (!Repository.Instance.Analytics.Boolean)
                return;
            // The recipe goes out only as the SHA-1 of its id's bytes in hex, or as null without a
            // recipe.
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Feedback Sent", new Dictionary<string, string>
            {
                { "Recipe hash", _recipe == null ? null : Convert.ToHexString(SHA1.HashData(_recipe.Id.ToByteArray())) },
            });
        }
    }
}
