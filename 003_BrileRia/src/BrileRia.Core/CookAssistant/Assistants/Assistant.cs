using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using BrileRia.Core.Cooktop;
#if CLASSIC_PRESENTERS
using BrileRia.Core.CookAssistant.ControlCenter;
#endif
using BrileRia.Core.CookAssistant.Instructions;
using BrileRia.Helpers;
using BrileRia.I18n;
#if CLASSIC_PRESENTERS
using BrileRia.Globals;
#endif
using BrileRia.Messages;
#if CLASSIC_PRESENTERS
using BrileRia.Permissions;
#endif
using BrileRia.Services;
using BrileRia.Storage.Settings;
using BrileRia.Utils;
using RecipeDatabaseClient.Cooking.Parameters.Builder;
using RecipeDatabaseClient.Cooking.Scenario;
using RecipeDatabaseClient.Models;
using Xamarin.Forms;
using static BrileRia.Core.Cooktop.Zone;

namespace BrileRia.Core.CookAssistant.Assistants
{
    public abstract partial class Assistant
    {
        #region Fields
        protected const int SoundRepeatIntervalStartMs = 15000;

        const int SoundRepeatIntervalMinMs = 9000;
        const int SoundRepeatIntervalStepMs = 3000;

        int _actualSoundInterval;
        long? _soundRepeatTaskId;

        protected bool InForeground;
        bool _startedRepeatedSound;

        readonly List<long> _backgroundTasks;

        public readonly Guid Id;

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Assistant()
        {
            _backgroundTasks = new List<long>();
            ParametersToSave = new Dictionary<DiscreteParameter, double>();

            _notificationService = DependencyService.Get<ILocalNotificationService>();

            _notificationBackgroundTasks = new Dictionary<NotificationType, long>();

            AudioService = DependencyService.Get<IAudioService>();
            AudioService.OnAudioVolumeChanged += HandleOnAudioVolumeChanged;

            BackgroundTaskService = DependencyService.Get<IBackgroundTaskService>();
            this.MainThreadDispatcher = DependencyService.Get<IMainThreadDispatcherService>();

#if ZONE_MANAGER
            MessagingCenter.Subscribe<SystemMessage>(this, ZoneManager.SystemMessage, HandleSystemMessage);
#endif

            _updateUISemaphore = new SemaphoreSlim(1, 1);

            Id = Guid.NewGuid();
        }

        protected abstract CookInstructions Instructions { [MethodImpl(MethodImplOptions.NoInlining)] get; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public abstract void Stop();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnUpperButtonClicked() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnLowerButtonClicked() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void ShowTimePicker(Action<TimeSpan, bool> timePicked, TimeSpan current)
        {
            var title = current.TotalMinutes.ToString("00");

            this.Presenter.ShowTimePickerAsync(
                ParametersToSave.ToDictionary(item => item.Key, item => item.Value),
                pickedMinutes =>
                {
                    timePicked.Invoke(pickedMinutes.value, pickedMinutes.replaceExisting);
                });
        }

#if CLASSIC_PRESENTERS
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void AddParameterToSave(
            DiscreteParameter parameter, 
            double newTimePicked, 
            double formerTime=0, 
            double originalTime=0, 
            bool timeAdjustAtBeginning=false)
        {
            if (newTimePicked != formerTime)
            {
                LogChangedCookTime(parameter, newTimePicked);
            }

            ParametersToSave[parameter] = newTimePicked;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void SaveCustomParameter(DiscreteParameter parameter, double quantity)
        {
            LogChangedCookTime(parameter, quantity, saved: true);

            PushParameterService.CreateOrUpdateCustomParameter(
                this.Scenario.RecipeId,
                parameter.Step,
                parameter.ItemNumber,
                parameter.CookMode.Id,
                quantity).SafeFireAndForget();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void LogChangedCookTime(DiscreteParameter parameter, double newTime, bool saved = false)
        {
            Analytics.TrackEvent("Timer", new Dictionary<string, string>
            {
                { "NewTime", newTime.ToString("N0") },                
                { "Step", $"{parameter.Step}"},
                { "ItemNumber", $"{parameter.ItemNumber}"},
                { "CookMode", $"{parameter.CookMode.Id}"},
                { "Saved", $"{saved}"},
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendLogCookAssistantButtonClicked()
        {
            string buttonId = null;

            if (Presenter is IRecipePresenter recipePresenter)
            {
                if (recipePresenter.ControlCenterPresenter is IControlCenterPresenter controlCenterPresenter)
                {
                    buttonId = controlCenterPresenter.ControlCenterButtonId;
                }
            }
            else if (Presenter is IClassicCookingPresenter classicCookingPresenter)
            {
                if (classicCookingPresenter.ControlCenterPresenter is IControlCenterPresenter controlCenterPresenter)
                {
                    buttonId = controlCenterPresenter.ControlCenterButtonId;
                }
            }

            var parameters = new List<Tuple<string, string>> 
            {
            };

            if (buttonId != null)
            {
                parameters.Add(new Tuple<string, string>("ButtonId", buttonId));
            }

            Analytics.TrackEvent("CookAssistantButton", parameters.ToDictionary(p => p.Item1, p => p.Item2));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LogAssistantEvent(
            string logEvent,
            Dictionary<object, object> additionalParameters = null)
        {
            var eventParams = new Dictionary<string, string>
            {
                { "Class", this.GetType().Name },
                { "CookMode", this.Scenario.CookMode.ToString()}
            };

            string recipeId = this.Scenario.RecipeId;

            if (!string.IsNullOrEmpty(recipeId))
            {
                eventParams.Add("RecipeId", recipeId);
            }

            var combinedParameters = eventParams.Concat((additionalParameters ?? new Dictionary<object, object>()).Select(p => new KeyValuePair<string, string>(p.Key.ToString(), p.Value?.ToString())))
                  .GroupBy(d => d.Key)
                  .ToDictionary(d => d.Key, d => d.First().Value);

            Analytics.TrackEvent(logEvent, combinedParameters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AudioLevelDialogCheck()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (_audioChecked)
                    return;

                _audioChecked = true;

                if (this.AudioService.CachedCurrentVolume < 0.1f)
                {
                    var userChoice = await PermissionService
                        .ShowChoiceDialogAsync("dialog_lowvolume".Translate());

                    if (!userChoice)
                    {
                        _audioChecked = false;
                        return;
                    }

                    this.AudioService.SetVolume();
                }
            });
        }

#endif
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnClose()
        {
            Logging.Log($"[CookAssistant OnClose]:");

#if CLASSIC_PRESENTERS
            DependencyService.Get<IVirtualKeyboardService>().HideKeyboard(true);
#endif
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ScheduleNotification(NotificationType notificationType, string message = null, CookControllerMessage controllerMessage = null, NotificationSound sound = NotificationSound.Once, int seconds = 0)
        {
            Logging.Log($"[CookAssistant ScheduleNotification]: " + notificationType);

            Action<string> action = (string body) =>
            {
                MainThreadDispatcher.BeginInvokeOnMainThread(() =>
                {
                    var title = (string)I18nString.GetInstance().Get("alert_attention", "Attention");

                    if (controllerMessage != null)
                        title = controllerMessage.Label;

                    _notificationService.ScheduleNotification(
                        title,
                        string.IsNullOrWhiteSpace(controllerMessage?.Text) ? message : controllerMessage.Text,
                        notificationType,
                        sound,
                        this.Scenario.GetNotificationDescription());

                    Logging.Log($"[CookAssistant ScheduleNotification]: Call completed");
                });
            };

            StartBackgroundTask((CancellationToken token) =>
            {
                action?.Invoke(message ?? "");
            },
            started: (id) =>
            {
                _notificationBackgroundTasks[notificationType] = id;
            },
            ended: (id) =>
            {
                if (_notificationBackgroundTasks.ContainsKey(notificationType) && _notificationBackgroundTasks[notificationType] == id)
                {
                    _notificationBackgroundTasks.Remove(notificationType);
                }
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PlayNotificationSound(NotificationType notificationType)
        {
            _notificationService.PlayNotificationSound(notificationType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveExistingNotification(NotificationType notificationType)
        {
            _notificationService.RemoveExistingNotification(notificationType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void StartBackgroundTask(Action<CancellationToken> action, Action<long> started = null, Action<long> ended = null)
        {
            Action<long> _started = (id) =>
            {
                _backgroundTasks.Add(id);
                started?.Invoke(id);
            };

            Action<long> _ended = (id) =>
            {
                _backgroundTasks.Remove(id);
                ended?.Invoke(id);
            };

            BackgroundTaskService.StartBackgroundTask(action, _started, _ended);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartRepeatingSound(NotificationType notificationType, int secondsDelayToStart = 0)
        {
            StartBackgroundTask(async (CancellationToken token) =>
            {
                try
                {
                    if (secondsDelayToStart > 0)
                    {
                        await Task.Delay(secondsDelayToStart * 1000).ConfigureAwait(false);
                        if (token.IsCancellationRequested)
                            return;
                    }

                    _startedRepeatedSound = true;
                    _actualSoundInterval = SoundRepeatIntervalStartMs;

                    while (_actualSoundInterval >= (SoundRepeatIntervalMinMs + 200))
                    {
                        Logging.Log($"[CookAssistant StartRepeatingSound]:");

                        PlayNotificationSound(notificationType);

                        var delay = Task.Delay(_actualSoundInterval);
                        await delay.ConfigureAwait(false);
                        if (token.IsCancellationRequested)
                            break;

                        if (_actualSoundInterval > SoundRepeatIntervalMinMs)
                        {
                            _actualSoundInterval -= SoundRepeatIntervalStepMs;
                        }
                    }
                }
                catch (Exception exc) 
                {
                    Logging.Log($"[CookAssistant StartRepeatingSound]: Exception - {exc.Message}");
                }
                finally
                {
                    _startedRepeatedSound = false;
                }
            },
            started: (id) => 
            {
                _soundRepeatTaskId = id;
            },
            ended: (id) => 
            {
                _soundRepeatTaskId = null;
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopRepeatingSound()
        {
            Logging.Log($"[CookAssistant StopRepeatingSound]:");

            if (BackgroundTaskService != null && _soundRepeatTaskId != null)
            {
                BackgroundTaskService.CancelBackgroundTask((long)_soundRepeatTaskId);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Initialize(AbstractScenario scenario)
        {
#if CLASSIC_PRESENTERS
            CachedObjectGraphItemCountAnalysis.SubmitToAppCenter(scenario);

            scenario.GlobalDefaultThermometerType = GlobalDefaultThermometerTypes.Instance.GlobalDefaultThermometerType;
            scenario.MainThreadDispatcher = this.MainThreadDispatcher;
#endif

            this.Scenario = scenario;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnNewPresenterInstance(IPresenter presenter)
        {
            Logging.Log("Assign new PresenterInstance and tick the presenter to update the UI.");

            _updateUISemaphore.Wait();

            try
            {
                MainThreadDispatcher.BeginInvokeOnMainThread(() =>
                {
                    Presenter = presenter;
                    presenter?.Tick();
                });
            }
            finally
            {
                _updateUISemaphore.Release();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Close()
        {
            this.OnClose();

            _notificationService.PlayNotificationSound(NotificationType.Silent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnBeforeClose(Action allowClosing)
        {
#if CLASSIC_PRESENTERS
            DependencyService.Get<IVirtualKeyboardService>().HideKeyboard();
#endif

            allowClosing();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Start()
        {
            this.StopRepeatingSound();

            Logging.Log($"[CookAssistant Start]");

#if ZONE_MANAGER
            if (this.SelectedZone != null)
            {
                if (this.SelectedZone.State == ZoneState.Blocked)
                {
                    return;
                }
    
                FreeSelectedZone();
            }

            if (this.Scenario != null)
            {
                // prepare assistant for use
                this.SelectedZone = Scenario.ZoneSelector?.SelectAppropriateZone(
                    zoneManager: ZoneManager.Instance,
                    instruction: this.CurrentInstruction);

                this.SelectedPot = Scenario.PotSelector?.SelectAppropriatePot(
                    PotManager.Instance.ActivePots,
                    instruction: this.CurrentInstruction,
                    zone: this.SelectedZone);
            }

            if (this.SelectedZone != null)
            {
                this.SelectedZone.State = ZoneState.InUse;
            }
#endif
        }

        public AbstractScenario Scenario { get; private set; }

        public virtual bool IsActive => true;

        bool _terminated;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Terminate()
        {
            StopRepeatingSound();

            if (_notificationBackgroundTasks != null && _notificationBackgroundTasks.Count > 0)
            {
                foreach (var backgroundTask in _notificationBackgroundTasks.ToList())
                {
                    BackgroundTaskService.CancelBackgroundTask(backgroundTask.Value);

                    _notificationBackgroundTasks.Remove(backgroundTask.Key);
                }
            }

            if (_backgroundTasks != null && _backgroundTasks.Count > 0)
            {
                foreach (var backgroundTask in _backgroundTasks.ToList())
                {
                    BackgroundTaskService.CancelBackgroundTask(backgroundTask);

                    _backgroundTasks.Remove(backgroundTask);
                }
            }

            _terminated = true;
        }

        #endregion

        #region properties

        public bool ShowDialog { get; }

        public bool IsVisible { get; set; }

        
        #endregion
        
        #region Event handling

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleOnAudioVolumeChanged(object sender, float e)
        {
#if CLASSIC_PRESENTERS
            _ = this.MainThreadDispatcher.BeginInvokeOnMainThread(async () =>
                {
                    if (_volumeChangedDelayCancelToken != null)
                    {
                        _volumeChangedDelayCancelToken.Cancel();
                        _volumeChangedDelayCancelToken = null;
                    }

                    var delayToken = new CancellationTokenSource();
                    _volumeChangedDelayCancelToken = delayToken;

                    await Task.Delay(2000);

                    if (_volumeChangedDelayCancelToken == null || !delayToken.Equals(_volumeChangedDelayCancelToken))
                    {
                        return;
                    }

                    var mode = CookAssistantSettings.Instance.GetRespectSilentMode(Scenario.CookMode);

                    if (mode != CookAssistantRespectSilentModeSettings.AskEveryTime)
                        return;

                    await this.MainThreadDispatcher
                        .BeginInvokeOnMainThread(async () =>
                        {
                            var userChoice = await PermissionService
                                .ShowChoiceDialogAsync(
                                    "dialog_lowvolume".Translate());

                            if (!userChoice)
                            {
                                Stop();
                            }
                        });
                });
#endif
        }

#if ZONE_MANAGER
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleSystemMessage(SystemMessage msg)
        {
            if (!IsActive || Scenario is RecipeScenario)
            {
                return;
            }

            if (Scenario != null)
            {
                Scenario.ReceiveSystemMessage(msg);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void FreeSelectedZone(ZoneState state = ZoneState.FreeToUse)
        {
            if (this.SelectedZone?.State == ZoneState.InUse || this.SelectedZone?.State == ZoneState.OwnedByMe)
            {
                Logging.Log($"[Assistant FreeSelectedZone]: ZONE: #=" + this.SelectedZone?.Id + " F=" + this.SelectedZone?.HobMasterIndex + " / " + this.SelectedZone?.HobSlaveIndex);
                this.SelectedZone.State = state;
            }

            if (this.SelectedZone?.Pot == null)
            {
                Logging.Log($"[Assistant FreeSelectedZone]: ZONE POT = NULL => CookMode=" + (this.Scenario?.CookMode));
            }
            else
            {
                Logging.Log($"[Assistant FreeSelectedZone]: ZONE POT=" + this.SelectedZone.Pot.ToString() + "; CookMode=" + (this.Scenario?.CookMode));
                
                switch (this.Scenario?.CookMode)
                {
                    case OperatingModeDefinition.CookModePasta:
                    case OperatingModeDefinition.CookModeReheat:
                        if (this.SelectedZone.Pot?.SkipFarewell == false)
                        {
                            this.SelectedZone.Farewell(animate: true);
                        }
                        break;
                }
            }

            Logging.Log($"[Assistant FreeSelectedZone]: Clear Zone and set the Pot to null.");
            this.SelectedZone = null;
        }
#endif

        #endregion

        #region ViewModel Properties
#if CLASSIC_PRESENTERS

        public string TimeClockNice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (Presenter is IRecipePresenter recipePresenter)
                {
                    return recipePresenter.TimeClockText;
                }
                else if (Presenter is IClassicCookingPresenter classicPresenter &&
                    classicPresenter is CookAssistantPresenter c)
                {
                    return c.ClassicSubAssistantPresenter.TimeClockText;
                }
                return "";
            }
        }

        public string CurrentTemperatureWithUnit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (Presenter is IRecipePresenter recipePresenter)
                {
                    return recipePresenter.CurrentTemperatureWithUnit;
                }
                else if (Presenter is IClassicCookingPresenter classicPresenter)
                {
                    return classicPresenter.CurrentTemperatureWithUnit;
                }
                return "";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void AssignCurrentInstructionToPresenter()
        {
            string text1;
            
            switch ((BrileRia.Globals.Language.Instance.Current, this.CurrentInstruction.MediumName))
            {
                case (KnownLanguages.German, "Kleine Platte"):
                    text1 = KnownPans.GermanThirdMedium;
                    break;
                case (KnownLanguages.German, "Mittlere Platte"):
                    text1 = KnownPans.GermanSecondMedium;
                    break;

                case (KnownLanguages.German, _):
                    text1 = KnownPans.GermanMedium;
                    break;

                case (KnownLanguages.French, "Primary"):
                    text1 = KnownPans.FrenchThirdMedium;
                    break;

                case (KnownLanguages.French, "Secondary"):
                    text1 = KnownPans.FrenchSecondMedium;
                    break;

                case (KnownLanguages.French, _):
                    text1 = KnownPans.FrenchMedium;
                    break;

                default:
                    text1 = null;
                    Logging.Worker().ReportProblem(
                        $"Missing name for medium {this.CurrentInstruction.MostInnerMedium.Name}.");
                    break;
            }

            if (Presenter is IRecipePresenter recipePresenter &&
                Scenario is RecipeScenario recipeScenario)
            {
               
                recipePresenter.FlavoringText = recipeScenario.Recipe.VegetableName;
                recipePresenter.MiddleText = text1;
                recipePresenter.HousholdSizeText = "\u2205 " + ((int)recipeScenario.Recipe.TargetHouseholdSize).ToString();

                var thermometers = this.CurrentInstruction.InnerMedium.Thermometers.Concat(
                    this.CurrentInstruction.OuterMedium.Thermometers).ToList();
                if (thermometers.Count > 0 &&
                    thermometers[0].State != RecipeDatabaseClient.Cooking.Instructions.ThermometerState.Off)
                {
                    var temp = (int)TemperatureUnit.FahrenheitToCelcius(
                        thermometers[0].TargetTemperature.Value);
                    recipePresenter.GoalTemperaturTextCelcius =
                        $"{ "recipe_theromemter_goaltemp".Translate()} {temp} °C";

                    temp = (int)thermometers[0].TargetTemperature.Value;
                    recipePresenter.GoalTemperaturTextFahrenheit =
                        $"{"recipe_theromemter_goaltemp".Translate()} {temp} °F";
                }
                
            }
            else if (Presenter is IClassicCookingPresenter classicPresenter &&
                Scenario is CustomScenario customScenario)
            {
                classicPresenter.PastaText = text1;
            }
        }

       
        [MethodImpl(MethodImplOptions.NoInlining)]
        void AssignCurrentThermometerValues()
        {
            if (Presenter is IRecipePresenter recipePresenter &&
                Scenario is RecipeScenario recipeScenario)
            {
                var currentValues = _currentThermometerValues ??
                                    this.CurrentInstruction.InnerMedium.Thermometers.Concat(
                                        this.CurrentInstruction.OuterMedium.Thermometers).FirstOrDefault();

                var state = this.BludendState;
                switch (state)
                {
                    case ThermometerBluetoothState.NoConnection:
                        this.BluetoothState = state;
                        break;
                    case ThermometerBluetoothState.Searching:
                        this.BluetoothState = state;
                        break;
                    default:
                        this.BluetoothState = ThermometerBluetoothState.Invisible;
                        break;
                }

                recipePresenter.BluetoothSearchTextVisible = state == ThermometerBluetoothState.NoConnection ||
                                                             state == ThermometerBluetoothState.Searching;

                var reception = this.BludendReception;
                switch (reception)
                {
                    case ThermometerBluetoothReception.NoSignal:
                        this.BluetoothReception = reception;
                        break;
                    case ThermometerBluetoothReception.LowSignal:
                        this.BluetoothReception = reception;
                        break;
                    default:
                        this.BluetoothReception = ThermometerBluetoothReception.Invisible;
                        break;
                }

                switch (currentValues?.State)
                {
                    case ThermometerValueState.Default:

                        this.Unit = this.Scenario.GlobalDefaultThermometerType.GetTemperatureUnit();

                        switch (currentValues.Temperature.Type)
                        {
                            case ThermometerValueTemperatureType.NotSet:
                                this.TargetTemperature = null;
                                this.CurrentTemperature = null;
                                break;

                            case ThermometerValueTemperatureType.AbsoluteCelsius:
                                this.TargetTemperature = TargetTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    this.CurrentInstruction.TargetTemperature.Value);
                                this.CurrentTemperature = this.CurrentInstruction.TargetTemperature != null
                                    ? (int)TemperatureUnit.FahrenheitToCelcius(
                                        this.CurrentInstruction.TargetTemperature.Value)
                                    : (int?)null;
                                break;

                            case ThermometerValueTemperatureType.AbsoluteFahrenheit:
                                this.TargetTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    this.CurrentInstruction.TargetTemperature.Value);
                                this.CurrentTemperature = (int)(this.CurrentInstruction.TargetTemperature != null
                                    ? this.CurrentInstruction.TargetTemperature.Value
                                    : 0);
                                break;

                            case ThermometerValueTemperatureType.Unknown:
                                // unknown temp f.e. rice cocker, there the temp is ignored
                                this.TargetTemperature = null;
                                this.CurrentTemperature = null;
                                break;

                            default:
                                throw new ArgumentException();
                        }

                        this.BluetoothCountDown = TimeSpan.FromMinutes(0);
                        this.TimeClock = null;

                        this.BlinkTimeClock = false;
                        this.ProgressPercent = 0;
                        break;

                    case ThermometerValueState.Off:

                        this.Unit = this.Scenario.GlobalDefaultThermometerType.GetTemperatureUnit();

                        switch (currentValues.Temperature.Type)
                        {
                            case ThermometerValueTemperatureType.NotSet:
                                this.TargetTemperature = null;
                                this.CurrentTemperature = null;
                                break;

                            case ThermometerValueTemperatureType.AbsoluteCelsius:
                                this.TargetTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    currentValues.Temperature.Value);
                                this.CurrentTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    currentValues.Temperature.Value);
                                break;

                            case ThermometerValueTemperatureType.AbsoluteFahrenheit:
                                this.TargetTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    currentValues.Temperature.Value);
                                this.CurrentTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    currentValues.Temperature.Value);
                                break;

                            default:
                                throw new ArgumentException();
                        }

                        this.BluetoothCountDown = TimeSpan.FromMinutes(0);
                        this.TimeClock = null;

                        this.BlinkTimeClock = false;
                        this.ProgressPercent = 0;
                        break;

                    case ThermometerValueState.TempOff:

                        if (currentValues.CheckTemperatureUnit)
                        {
                            this.Unit = currentValues.Unit;
                        }
                        else
                        {
                            this.Unit = this.Scenario.GlobalDefaultThermometerType.GetTemperatureUnit();
                        }

                        switch (currentValues.Temperature.Type)
                        {
                            case ThermometerValueTemperatureType.NotSet:
                                this.TargetTemperature = null;
                                this.CurrentTemperature = null;
                                break;

                            case ThermometerValueTemperatureType.AbsoluteCelsius:
                                this.TargetTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    currentValues.Temperature.Value);
                                this.CurrentTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    currentValues.Temperature.Value);
                                break;

                            case ThermometerValueTemperatureType.AbsoluteFahrenheit:
                                this.TargetTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    currentValues.Temperature.Value);
                                this.CurrentTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    currentValues.Temperature.Value);
                                break;

                            case ThermometerValueTemperatureType.Unknown:
                                // unknown temp f.e. rice cocker, there the temp is ignored
                                this.TargetTemperature = null;
                                this.CurrentTemperature = null;
                                break;

                            default:
                                throw new ArgumentException();
                        }

                        this.BluetoothCountDown = TimeSpan.FromMinutes(0);
                        this.TimeClock = null;

                        this.BlinkTimeClock = false;
                        this.ProgressPercent = 0;
                        break;

                    case null:
                        this.TargetTemperature = null;
                        this.CurrentTemperature = null;

                        this.BluetoothCountDown = TimeSpan.FromMinutes(0);
                        this.TimeClock = null;

                        this.BlinkTimeClock = false;
                        this.ProgressPercent = 0;
                        break;
                }
            }
            else if (Presenter is IClassicCookingPresenter classicPresenter &&
                Scenario is CustomScenario customScenario)
            {
                var currentValues = _currentThermometerValues ??
                    this.CurrentInstruction.InnerMedium.Thermometers.Concat(
                        this.CurrentInstruction.OuterMedium.Thermometers).FirstOrDefault();

                var state = this.BludendState;
                switch (state)
                {
                    case ThermometerBluetoothState.NoConnection:
                        this.BluetoothState = state;
                        break;
                    case ThermometerBluetoothState.Searching:
                        this.BluetoothState = state;
                        break;
                    default:
                        this.BluetoothState = ThermometerBluetoothState.Invisible;
                        break;
                }

                switch (currentValues?.State)
                {
                    case ThermometerValueState.Default:

                        this.Unit = this.Scenario.GlobalDefaultThermometerType.GetTemperatureUnit();

                        switch (currentValues.Temperature.Type)
                        {
                            case ThermometerValueTemperatureType.NotSet:
                                this.TargetTemperature = null;
                                this.CurrentTemperature = null;
                                break;

                            case ThermometerValueTemperatureType.AbsoluteCelsius:
                                this.TargetTemperature = TargetTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    this.CurrentInstruction.TargetTemperature.Value);
                                this.CurrentTemperature = this.CurrentInstruction.TargetTemperature != null
                                    ? (int)TemperatureUnit.FahrenheitToCelcius(
                                        this.CurrentInstruction.TargetTemperature.Value)
                                    : (int?)null;
                                break;

                            case ThermometerValueTemperatureType.AbsoluteFahrenheit:
                                this.TargetTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    this.CurrentInstruction.TargetTemperature.Value);
                                this.CurrentTemperature = (int)(this.CurrentInstruction.TargetTemperature != null
                                    ? this.CurrentInstruction.TargetTemperature.Value
                                    : 0);
                                break;

                            case ThermometerValueTemperatureType.Unknown:
                                // unknown temp f.e. rice cocker, there the temp is ignored
                                this.TargetTemperature = null;
                                this.CurrentTemperature = null;
                                break;

                            default:
                                throw new ArgumentException();
                        }

                        this.BluetoothCountDown = TimeSpan.FromMinutes(0);
                        this.TimeClock = null;

                        this.BlinkTimeClock = false;
                        this.ProgressPercent = 0;
                        break;

                    case ThermometerValueState.Off:

                        this.Unit = this.Scenario.GlobalDefaultThermometerType.GetTemperatureUnit();

                        switch (currentValues.Temperature.Type)
                        {
                            case ThermometerValueTemperatureType.NotSet:
                                this.TargetTemperature = null;
                                this.CurrentTemperature = null;
                                break;

                            case ThermometerValueTemperatureType.AbsoluteCelsius:
                                this.TargetTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    currentValues.Temperature.Value);
                                this.CurrentTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    currentValues.Temperature.Value);
                                break;

                            case ThermometerValueTemperatureType.AbsoluteFahrenheit:
                                this.TargetTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    currentValues.Temperature.Value);
                                this.CurrentTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    currentValues.Temperature.Value);
                                break;

                            default:
                                throw new ArgumentException();
                        }

                        this.BluetoothCountDown = TimeSpan.FromMinutes(0);
                        this.TimeClock = null;

                        this.BlinkTimeClock = false;
                        this.ProgressPercent = 0;
                        break;

                    case ThermometerValueState.TempOff:

                        if (currentValues.CheckTemperatureUnit)
                        {
                            this.Unit = currentValues.Unit;
                        }
                        else
                        {
                            this.Unit = this.Scenario.GlobalDefaultThermometerType.GetTemperatureUnit();
                        }

                        switch (currentValues.Temperature.Type)
                        {
                            case ThermometerValueTemperatureType.NotSet:
                                this.TargetTemperature = null;
                                this.CurrentTemperature = null;
                                break;

                            case ThermometerValueTemperatureType.AbsoluteCelsius:
                                this.TargetTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    currentValues.Temperature.Value);
                                this.CurrentTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    currentValues.Temperature.Value);
                                break;

                            case ThermometerValueTemperatureType.AbsoluteFahrenheit:
                                this.TargetTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    currentValues.Temperature.Value);
                                this.CurrentTemperature = (int)TemperatureUnit.FahrenheitToCelcius(
                                    currentValues.Temperature.Value);
                                break;

                            case ThermometerValueTemperatureType.Unknown:
                                // unknown temp f.e. rice cocker, there the temp is ignored
                                this.TargetTemperature = null;
                                this.CurrentTemperature = null;
                                break;

                            default:
                                throw new ArgumentException();
                        }

                        this.BluetoothCountDown = TimeSpan.FromMinutes(0);
                        this.TimeClock = null;

                        this.BlinkTimeClock = false;
                        this.ProgressPercent = 0;
                        break;

                    case null:
                        this.TargetTemperature = null;
                        this.CurrentTemperature = null;

                        this.BluetoothCountDown = TimeSpan.FromMinutes(0);
                        this.TimeClock = null;

                        this.BlinkTimeClock = false;
                        this.ProgressPercent = 0;
                        break;
                }
            }
        }

        public int? CurrentTemperature
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                Logging.Log($"[CookAssistant CurrentTemperature]: From {_currentInstruction.MediumName} to {value}");

                var unit = this.Scenario.GlobalDefaultThermometerType.GetTemperatureUnit();

                if (Presenter is IRecipePresenter recipePresenter)
                {
                    recipePresenter.CurrentTemperatureWithUnit = 
                        $"{value?.ToString("f0") ?? "--"}°{TemperatureUnit.GetAbbreviation(unit)}";
                }
                else if (Presenter is IClassicCookingPresenter classicPresenter)
                {
                    classicPresenter.CurrentTemperatureWithUnit = 
                        $"{value?.ToString("f0") ?? "--"}°{TemperatureUnit.GetAbbreviation(unit)}";
                }
            }
        }

        protected int? TargetTemperature
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Presenter is IRecipePresenter recipePresenter)
                {
                    recipePresenter.GoalTemperaturTextCelcius = value == null
                        ? "recipe_theromemter_goaltemp".Translate()
                        : $"{ "recipe_theromemter_goaltemp".Translate()} {value} °C";

                    recipePresenter.GoalTemperaturTextFahrenheit = value == null
                        ? "recipe_theromemter_goaltemp".Translate()
                        : $"{"recipe_theromemter_goaltemp".Translate()} {(int)TemperatureUnit.CelciusToFahrenheit(value.Value)} °F";
                }
                else if (Presenter is IClassicCookingPresenter classicPresenter)
                {
                    if (Presenter is CookAssistantPresenter c)
                    {
                        c.ClassicSubAssistantPresenter.GoalTemperaturTextCelcius = value == null
                        ? "recipe_theromemter_goaltemp".Translate()
                        : $"{ "recipe_theromemter_goaltemp".Translate()} {value} °C";

                        c.ClassicSubAssistantPresenter.GoalTemperaturTextFahrenheit = value == null
                            ? "recipe_theromemter_goaltemp".Translate()
                            : $"{"recipe_theromemter_goaltemp".Translate()} {(int)TemperatureUnit.CelciusToFahrenheit(value.Value)} °F";
                    }
                    else if (Presenter is SimplifiedCookAssistantPresenter scp)
                    {
                        scp.ClassicSubAssistantPresenter.GoalTemperaturTextCelcius = value == null
                       ? "recipe_theromemter_goaltemp".Translate()
                       : $"{ "recipe_theromemter_goaltemp".Translate()} {value} °C";

                        scp.ClassicSubAssistantPresenter.GoalTemperaturTextFahrenheit = value == null
                            ? "recipe_theromemter_goaltemp".Translate()
                            : $"{"recipe_theromemter_goaltemp".Translate()} {(int)TemperatureUnit.CelciusToFahrenheit(value.Value)} °F";
                    }
                    else if (Presenter is CustomClassicAssistantPresenter cap)
                    {
                        cap.GoalTemperaturTextCelcius = value == null
                        ? "recipe_theromemter_goaltemp".Translate()
                        : $"{ "recipe_theromemter_goaltemp".Translate()} {value} °C";

                        cap.GoalTemperaturTextFahrenheit = value == null
                            ? "recipe_theromemter_goaltemp".Translate()
                            : $"{"recipe_theromemter_goaltemp".Translate()} {(int)TemperatureUnit.CelciusToFahrenheit(value.Value)} °F";
                    }
                    else if (Presenter is CustomClassicSubAssistantPresenter ccsap)
                    {
                        ccsap.GoalTemperaturTextCelcius = value == null
                        ? "recipe_theromemter_goaltemp".Translate()
                        : $"{ "recipe_theromemter_goaltemp".Translate()} {value} °C";

                        ccsap.GoalTemperaturTextFahrenheit = value == null
                            ? "recipe_theromemter_goaltemp".Translate()
                            : $"{"recipe_theromemter_goaltemp".Translate()} {(int)TemperatureUnit.CelciusToFahrenheit(value.Value)} °F";
                    }
                }
            }
        }

        protected TemperatureUnit.Unit Unit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                CallWhenVisible(() =>
                {
                    if (Presenter is IRecipePresenter recipePresenter)
                    {
                        recipePresenter.Unit = value;
                    }
                    else if (Presenter is IClassicCookingPresenter classicPresenter)
                    {
                        if (Presenter is CookAssistantPresenter c)
                        {
                            c.ClassicSubAssistantPresenter.Unit = value;
                        }
                        else if (Presenter is SimplifiedCookAssistantPresenter scp)
                        {
                            scp.ClassicSubAssistantPresenter.Unit = value;
                        }
                        else if (Presenter is CustomClassicAssistantPresenter cap)
                        {
                            cap.Unit = value;
                        }
                        else if (Presenter is CustomClassicSubAssistantPresenter ccsap)
                        {
                            ccsap.Unit = value;
                        }
                    }
                });
            }
        }

        public double ProgressPercent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Presenter is IRecipePresenter recipePresenter)
                {
                    recipePresenter.ProgressPercent = value;
                    recipePresenter.ProgressAlpha = value > 0.0001f ? 1.0f : 0.0f;
                }
            }
        }

        protected ThermometerBluetoothState BluetoothState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Presenter is IRecipePresenter recipePresenter)
                {
                    recipePresenter.ThermometerBluetoothState = value;
                }
                else if (Presenter is IClassicCookingPresenter classicPresenter &&
                    classicPresenter is CookAssistantPresenter c)
                {
                    c.ClassicSubAssistantPresenter.ThermometerBluetoothState = value;
                }
            }
        }

        protected ThermometerBluetoothReception BluetoothReception
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Presenter is IRecipePresenter recipePresenter)
                {
                    recipePresenter.ThermometerBluetoothReception = value;
                }
                else if (Presenter is IClassicCookingPresenter classicPresenter &&
                    classicPresenter is CookAssistantPresenter c)
                {
                    c.ClassicSubAssistantPresenter.ThermometerBluetoothReception = value;
                }
            }
        }

        public bool BluetoothSearchTextVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Presenter is IRecipePresenter recipePresenter)
                {
                    recipePresenter.BluetoothSearchTextVisible = value;
                }
                else if (Presenter is IClassicCookingPresenter classicPresenter &&
                    classicPresenter is CookAssistantPresenter c)
                {
                    c.ClassicSubAssistantPresenter.BluetoothSearchTextVisible = value;
                }
            }
        }

        public string BluetoothSearchText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (Presenter is IRecipePresenter recipePresenter)
                {
                    return recipePresenter.BluetoothSearchText;
                }
                else if (Presenter is IClassicCookingPresenter classicPresenter &&
                    classicPresenter is CookAssistantPresenter c)
                {
                    return c.ClassicSubAssistantPresenter.BluetoothSearchText;
                }
                return "";
            }
        }

        public TimeSpan BluetoothCountDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Presenter is IRecipePresenter recipePresenter)
                {
                    recipePresenter.BluetoothCountDown = value;
                    recipePresenter.TimerTooltipText = GetTimeNice(value);
                }
                else if (Presenter is IClassicCookingPresenter classicPresenter)
                {
                    if (Presenter is CookAssistantPresenter c)
                    {
                        c.ClassicSubAssistantPresenter.BluetoothCountDown = value;
                        c.ClassicSubAssistantPresenter.TimerTooltipText = GetTimeNice(value);
                    }
                    else if (Presenter is SimplifiedCookAssistantPresenter scp)
                    {
                        scp.ClassicSubAssistantPresenter.BluetoothCountDown = value;
                        scp.ClassicSubAssistantPresenter.TimerTooltipText = GetTimeNice(value);
                    }
                    else if (Presenter is CustomClassicAssistantPresenter cap)
                    {
                        cap.BluetoothCountDown = value;
                        cap.TimerTooltipText = GetTimeNice(value);
                    }
                    else if (Presenter is CustomClassicSubAssistantPresenter ccsap)
                    {
                        ccsap.BluetoothCountDown = value;
                        ccsap.TimerTooltipText = GetTimeNice(value);
                    }
                }
            }
        }

        protected virtual TimeSpan? TimeClock
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Presenter is IRecipePresenter recipePresenter)
                {
                    recipePresenter.IsTimerVisible = value == null;
                    recipePresenter.TimeClockText = GetTimeNice(value);
                    recipePresenter.TimerTooltipText = GetTimeNice(value);
                    recipePresenter.DescriptionText = this.CurrentInstruction?.Description;
                    recipePresenter.DescriptionAlpha = this.CurrentInstruction != null 
                                                       && !String.IsNullOrEmpty(this.CurrentInstruction.Description) &&
                                                       this.CurrentInstruction.Description.Length > 5
                        ? 1f : 0f;
                    recipePresenter.InnerMedium.IsVisible = this.CurrentInstruction?.InnerMedium.Name != null;
                    recipePresenter.OuterMedium.IsVisible = this.CurrentInstruction?.OuterMedium.Name != null;
                    AssignCurrentInstructionToPresenter();
                }
                else if (Presenter is IClassicCookingPresenter classicPresenter)
                {
                    if (Presenter is CookAssistantPresenter c)
                    {
                        c.ClassicSubAssistantPresenter.IsTimerVisible = value == null;
                        c.ClassicSubAssistantPresenter.TimeClockText = GetTimeNice(value);
                        c.ClassicSubAssistantPresenter.TimerTooltipText = GetTimeNice(value);
                        c.ClassicSubAssistantPresenter.InnerMedium.IsVisible = this.CurrentInstruction?.InnerMedium.Name != null;
                        c.ClassicSubAssistantPresenter.OuterMedium.IsVisible = this.CurrentInstruction?.OuterMedium.Name != null;
                        AssignCurrentInstructionToPresenter();
                    }
                    else if (Presenter is SimplifiedCookAssistantPresenter scp)
                    {
                        scp.ClassicSubAssistantPresenter.IsTimerVisible = value == null;
                        scp.ClassicSubAssistantPresenter.TimeClockText = GetTimeNice(value);
                        scp.ClassicSubAssistantPresenter.TimerTooltipText = GetTimeNice(value);
                        scp.ClassicSubAssistantPresenter.InnerMedium.IsVisible = this.CurrentInstruction?.InnerMedium.Name != null;
                        scp.ClassicSubAssistantPresenter.OuterMedium.IsVisible = this.CurrentInstruction?.OuterMedium.Name != null;
                        AssignCurrentInstructionToPresenter();
                    }
                    else if (Presenter is CustomClassicAssistantPresenter cap)
                    {
                        cap.IsTimerVisible = value == null;
                        cap.TimeClockText = GetTimeNice(value);
                        cap.TimerTooltipText = GetTimeNice(value);
                        cap.InnerMedium.IsVisible = this.CurrentInstruction?.InnerMedium.Name != null;
                        cap.OuterMedium.IsVisible = this.CurrentInstruction?.OuterMedium.Name != null;
                        AssignCurrentInstructionToPresenter();
                    }
                    else if (Presenter is CustomClassicSubAssistantPresenter ccsap)
                    {
                        ccsap.IsTimerVisible = value == null;
                        ccsap.TimeClockText = GetTimeNice(value);
                        ccsap.TimerTooltipText = GetTimeNice(value);
                        ccsap.InnerMedium.IsVisible = this.CurrentInstruction?.InnerMedium.Name != null;
                        ccsap.OuterMedium.IsVisible = this.CurrentInstruction?.OuterMedium.Name != null;
                        AssignCurrentInstructionToPresenter();
                    }
                }
            }
        }

        protected bool BlinkTimeClock
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Presenter is IRecipePresenter recipePresenter)
                {
                    recipePresenter.BlinkTimerClock = value;

                    if (value)
                    {
                        recipePresenter.TimerTooltipText = "recipe_finished_title".Translate();
                    }

                    if (this.CurrentInstruction != null
                        && !string.IsNullOrEmpty(this.CurrentInstruction.Description)
                        && this.CurrentInstruction.Description.Length > 5)
                    {
                        recipePresenter.InnerMedium.IsVisible = value ? false : this.CurrentInstruction?.InnerMedium.Name != null;
                        recipePresenter.OuterMedium.IsVisible = value ? false : this.CurrentInstruction?.OuterMedium.Name != null;
                        recipePresenter.DescriptionAlpha = value ? 0f : 1f;
                    }
                }
                else if (Presenter is IClassicCookingPresenter classicPresenter)
                {
                    if (Presenter is CookAssistantPresenter c)
                    {
                        c.ClassicSubAssistantPresenter.BlinkTimerClock = value;
                        if (value)
                            c.ClassicSubAssistantPresenter.TimerTooltipText = "recipe_finished_title".Translate();
                        c.ClassicSubAssistantPresenter.InnerMedium.IsVisible = value ? false : this.CurrentInstruction?.InnerMedium.Name != null;
                        c.ClassicSubAssistantPresenter.OuterMedium.IsVisible = value ? false : this.CurrentInstruction?.OuterMedium.Name != null;
                    }
                    else if (Presenter is SimplifiedCookAssistantPresenter scp)
                    {
                        scp.ClassicSubAssistantPresenter.BlinkTimerClock = value;
                        if (value)
                            scp.ClassicSubAssistantPresenter.TimerTooltipText = "recipe_finished_title".Translate();
                        scp.ClassicSubAssistantPresenter.InnerMedium.IsVisible = value ? false : this.CurrentInstruction?.InnerMedium.Name != null;
                        scp.ClassicSubAssistantPresenter.OuterMedium.IsVisible = value ? false : this.CurrentInstruction?.OuterMedium.Name != null;
                    }
                    else if (Presenter is CustomClassicAssistantPresenter cap)
                    {
                        cap.BlinkTimerClock = value;
                        if (value)
                            cap.TimerTooltipText = "recipe_finished_title".Translate();
                        cap.InnerMedium.IsVisible = value ? false : this.CurrentInstruction?.InnerMedium.Name != null;
                        cap.OuterMedium.IsVisible = value ? false : this.CurrentInstruction?.OuterMedium.Name != null;
                    }
                    else if (Presenter is CustomClassicSubAssistantPresenter ccsap)
                    {
                        ccsap.BlinkTimerClock = value;
                        if (value)
                            ccsap.TimerTooltipText = "recipe_finished_title".Translate();
                        ccsap.InnerMedium.IsVisible = value ? false : this.CurrentInstruction?.InnerMedium.Name != null;
                        ccsap.OuterMedium.IsVisible = value ? false : this.CurrentInstruction?.OuterMedium.Name != null;
                    }
                }
            }
        }

        protected PortableColor Color
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void CallWhenVisible(Action action)
        {
            if (IsVisible)
            {
                action();
            }
            else
            {
                Device.StartTimer(TimeSpan.FromSeconds(AnimationDuration * 0.5f), () =>
                {
                    action();
                    return false;
                });
            }
        }

        protected virtual float AnimationDuration { get; } = 0.150f;
#endif

        #endregion

        public CooktopControl CooktopControl { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public Zone SelectedZone { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public Pot SelectedPot { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        CookInstruction _currentInstruction;
        public CookInstruction CurrentInstruction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _currentInstruction = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _currentInstruction;
            }
        }

        ThermometerValueSet _currentThermometerValues;
        public ThermometerValueSet CurrentThermometerValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _currentThermometerValues;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _currentThermometerValues = value;
            }
        }
      
        public Dictionary<DiscreteParameter, double> ParametersToSave;

        public IPresenter Presenter;

        protected IBackgroundTaskService BackgroundTaskService;

        protected IAudioService AudioService;

        protected IMainThreadDispatcherService MainThreadDispatcher;

        ILocalNotificationService _notificationService;

        Dictionary<NotificationType, long> _notificationBackgroundTasks;

        bool _audioChecked;

        readonly SemaphoreSlim _updateUISemaphore;

        CancellationTokenSource _volumeChangedDelayCancelToken;
    }
}
