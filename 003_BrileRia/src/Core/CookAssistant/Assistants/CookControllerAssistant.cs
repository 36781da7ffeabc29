using System;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
#if OTHER_APP_FRAMEWORK
using SettingService;
#endif
using RecipeDatabaseClient.Cooking.Scenario;
#if OTHER_APP_FRAMEWORK
using RecipeDatabaseClient.Cooking.Program;
using RecipeDatabaseClient.Cooking.Stages;
#endif
using RecipeDatabaseClient.Models;
#if OTHER_APP_FRAMEWORK
using RecipeDatabaseClient.ServiceProvider;
#endif
#if OTHER_APP_FRAMEWORK
using BrileRia.Core.Application;
#endif
using BrileRia.Core.CookAssistant.Instructions;
#if OTHER_APP_FRAMEWORK
using BrileRia.Core.CookAssistant.ManualCookProcess;
#endif
#if OTHER_APP_FRAMEWORK
using BrileRia.Resources;
#endif
using BrileRia.Communication;
#if OTHER_APP_FRAMEWORK
using BrileRia.Communication.BluetoothManager;
#endif
using BrileRia.Communication.DuromaticComfort;
#if OTHER_APP_FRAMEWORK
using BrileRia.Communication.DuromaticComfortMessage;
#endif
using BrileRia.Storage;
#if OTHER_APP_FRAMEWORK
using BrileRia.Core.CookAssistant.GuidedCookProcess;
using BrileRia.Views;
#endif
using BrileRia.Views.Dialogs;
using Controller = ComfortControl.Facade;
using ComfortControl.Facade.ControllerEvents;
#if OTHER_APP_FRAMEWORK
using ComfortControl.Facade.ThermometerEvents;
#endif
#if OTHER_APP_FRAMEWORK
using ComfortControl.ControllerCommands;
#endif
using ComfortControl.Facade;
using BrileRia.Helpers;
using BrileRia.I18n;
using BrileRia.Model;
using RecipeDatabaseClient.Cooking.Cookware;
using Xamarin.Forms;
using LogManager = BrileRia.Helpers.Logging;
using CookInstructions = BrileRia.Core.CookAssistant.Instructions.CookInstructions;

namespace BrileRia.Core.CookAssistant.Assistants
{
    public partial class CookControllerAssistant : Assistant, IDuromaticComfortManagerDelegate, IBluetoothManagerDelegate
    {
        #region private and protected members
        private IDialog _disconnectionDialog;
        private IDialog _errorDialog;
        private int _lastOrdinaryMessage = 0;  // start with unused message ID
        private SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        private bool _firstConnection = true;
        protected const int TimeClockRoundingSeconds = 30;
        protected CookControllerScenario _scenario;
        private CachingCookProcess _cookProcess;
        private BrileRia.Services.IRestService _restService;
        private string _currentHelpMessage;
        private CookControllerInstructions _instructions;
        protected DuromaticComfortManager _comfortManager;
        protected CookParameters _cookParameters;
        private int _formerMessageId = 0;
        private int _formerErrorId = 0;
        private const int ConnectionTimeoutSeconds = 20;
        private CancellationTokenSource _cancellationTokenSource;
        private bool _firstTemperatureSent;
        private DuromaticComfortDevice _connectedDuromaticComfortDevice;
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task HandleError(Controller.ControllerEvents.Error message)
        {
            LogManager.Trace("CookControllerAssistant.HandleError() - Error message: " + message);

            if (state == State.Stopped || state == State.None || state == State.Terminated)
            {
                // Assistant had been stopped manually
                LogManager.Trace("CookControllerAssistant.HandleError() ignored");
                return;
            }
            try
            {
                // Log error in analytics
                LogControllerErrorMessage(message);

                // Assign helpful cook controller error message text
                if (_restService.IsInternetAvailable())
                {
                    await AssignCookControllerErrorMessage(message.MessageId);
                }
                else
                {
                    LogManager.Trace("CookControllerAssistant.HandleError() - Net is not available");
                    AssignCookControllerErrorMessage();
                }
                LogManager.Trace("CookControllerAssistant.HandleError() - GC error msg ID: " + ControllerErrorMessage.Id);

                ShowError(ControllerErrorMessage, showHelpFirst: true);
#if OTHER_APP_FRAMEWORK
                if (RuntimeData.AssistantContext.ControllerErrorMessage.TroubleshootingMessageId > 0)
                {
                    _mainView.ControllerStatusView.ViewModel.ButtonValue = (Localized.mControllerErrorSolved, () => { ControllerFeedbackErrorSolved(message.MessageId); });
                }
#endif

                // Send feedback to cook controller (do not display "connected" instruction when feedback is successful)
                ControllerFeedbackOk();
            }
            catch (System.Exception e)
            {
                LogManager.Trace("-. Exception: " + e);

                AssignCookControllerErrorMessage();
                ShowError(ControllerErrorMessage);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowError(CookControllerErrorMessage errorMessage, bool showHelpFirst = false)
        {
            Logging.Log("CookControllerAssistant.ShowError()");

            if (_firstConnection)
            {
                // do not display when message is the result of initial messages after connection
                return;
            }
            if (_errorDialog != null)
            {
                // Avoid displaying multiple error dialogs when messages come in fast
                return;
            }
            bool hasHelp = string.IsNullOrEmpty(errorMessage.Help) == false;
            if (showHelpFirst && hasHelp)
            {
#if OTHER_APP_FRAMEWORK
                _instructions?.HelpInstruction.SetInstruction(errorMessage.Help);
#else
                _currentHelpMessage = errorMessage.Help;
#endif

                // A help instruction shall be displayed before fault dialog
#if OTHER_APP_FRAMEWORK
                if (errorMessage.TroubleshootingMessageId > 0)
                {
                    _mainView.ControllerStatusView.ViewModel.ButtonValue = (Localized.mControllerErrorSolved, () => { ControllerFeedbackErrorSolved(errorMessage.Id); });
                }
#endif
                return;
            }

#if OTHER_APP_FRAMEWORK
            var dialogButtonType = hasHelp ? DialogButtonType.OkCancel : DialogButtonType.OkOnly;

            // Cook controller incorrect behavior error

            Action handleError = null;
            dialogButtonType = dialogButtonType | DialogButtonType.Stop | DialogButtonType.Continue;
            handleError = () =>
            {

                // SPECIAL CASE HANDLING: Power switch off
                if (errorMessage != null && errorMessage.ClassMessageId == 100 && errorMessage.SubclassMessageId == 2)
                {
                    _cookProcess.EndByControllerErrorSpecial100_2();
                }
                // visualise error and offer user to stop cooking
                _cookProcess?.StopClicked();

                _instructions.EndinstructionView1.SetInstruction($"{Localized.jMessage} {errorMessage.Id}");
                _instructions.EndinstructionView3.SetInstruction(errorMessage.Help);
                _instructions.Instruction = _instructions.EndinstructionView1;
            };



            var title = Localized.uControllerError;
            var description = hasHelp ? $"{Localized.mControllerErrorMoreDetails}\n\n{Localized.jMessage} {errorMessage.Id}" : Localized.mControllerError;


            _errorDialog = null;
            _errorDialog = NewDialog(dialogButtonType, mainTitle: title, mainTitleImage: Icon.ErrorWarning, description: description,
                            oneButtonTitle: Localized.oOk, oneButtonAction: () =>
                           {

                               handleError?.Invoke();
                               _errorDialog = null;
                           }, firstButtonTitle: Localized.oContinue, firstButtonAction: () =>
                            {
                                _instructions.Instruction?.SetLowerButton(string.Empty, null);
                                _instructions.Instruction?.SetUpperButton(string.Empty, null);
                                _errorDialog = null;

                                if (errorMessage != null)
                                {
                                    var duromaticComfortMessage = DuromaticComfortRepository.MessageForId(errorMessage.Id);

                                    if (duromaticComfortMessage != null)
                                    {
                                        _instructions.HelpInstruction.SetInstruction(duromaticComfortMessage.HelpText);
                                    }
                                    else
                                    {
                                        _instructions.HelpInstruction.SetInstruction(errorMessage.Help);

                                    }
                                }
                                _instructions.Instruction = _instructions.HelpInstruction;
                            }, secondButtonTitle: Localized.oStop, secondButtonAction: () =>
                            {
                                handleError?.Invoke();
                                _errorDialog = null;
                            },
                            secondButtonAccessibilityLabel: "Stop", firstButtonAccessibilityLabel: "Continue");
            _errorDialog.Show();
#else
            var title = I18nString.GetInstance().Get("uControllerError", "Cook controller error");
            var description = hasHelp
                ? $"{I18nString.GetInstance().Get("mControllerErrorMoreDetails", "Press Continue for more details.")}\n\n{I18nString.GetInstance().Get("jMessage", "Message")} {errorMessage.MessageId}"
                : (string)I18nString.GetInstance().Get("mControllerError", "The cook controller reported an error.");
            _errorDialog = DialogService.ShowMessage(title, description, I18nString.GetInstance().Get("oContinue", "Continue"), I18nString.GetInstance().Get("oStop", "Stop"),
                () =>
                {
                    _errorDialog = null;
                    _currentHelpMessage = errorMessage.Help;
                }, () =>
                {
                    // visualise error and offer user to stop cooking
                    _cookProcess?.StopClicked();
                    _errorDialog = null;
                }, true, false);
#endif
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async void ControllerFeedbackOk(bool instantlyOk = true)
        {
            LogManager.Trace("CookControllerAssistant.ControllerFeedbackOk(instantlyOk = " + instantlyOk + ")");
            // Delay required for livestream but not for RBSV2 with new features
            if (!instantlyOk)
            {
                await Task.Delay(TimeSpan.FromSeconds(7));
            }
            await Task.Delay(TimeSpan.FromSeconds(0.5));

            LogManager.Trace("-. starting 2nd task");
            // Send feedback after busy period is finished
            _ = Task.Run(async () =>
            {
                LogManager.Trace("-. End delay");
                await Task.Delay(TimeSpan.FromSeconds(10.0));
                LogManager.Trace("-. Message.Ok()");
#if OTHER_APP_FRAMEWORK
                _comfortManager.Message.Ok();
#endif
                LogManager.Trace("-. Message sent");
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async void ControllerFeedbackErrorSolved(int errorMessageId)
        {
            LogManager.Trace("CookControllerAssistant.ControllerFeedbackErrorSolved(errorMessageId = " + errorMessageId + ")");
#if OTHER_APP_FRAMEWORK
            if (GCDataStorage.Instance.IsNetAvailable)
            {
                await Task.Delay(TimeSpan.FromSeconds(5));

                try
                {
                    var gcMessage = await GCRestService().CookControllerErrorMessageForId(errorMessageId);
                    _comfortManager.Message.Error(gcMessage.TroubleshootingMessageId);
                }
                catch (GCCookControllerErrorMessageService.NotFoundByIdException)
                {
                    var text = new DuromaticComfortRepository().ErrorForId(errorMessageId.ToString());
                    ControllerErrorMessage = (text != null) ? text : CookControllerErrorMessage.UnknownError(errorMessageId, String.Empty);
                    RuntimeData.AssistantContext.ControllerErrorMessage = ControllerErrorMessage;
                }
            }
            await Task.Delay(TimeSpan.FromSeconds(0.5));

            _instructions.ControllerErrorMessageSolved.Description += $" {errorMessageId}";

            _instructions.Instruction.SetLowerButton(string.Empty, null);

            _instructions.Instruction = _instructions.ControllerErrorMessageSolved;

            _ = Task.Run(async () =>
            {
                await Task.Delay(TimeSpan.FromSeconds(10.0));
                _comfortManager.Message.OkAfterError();

            });
#endif
        }
        #region Inheriting classes

#if CLASSIC_PRESENTERS
        protected override float AnimationDuration => 1.5f;
#endif

        #region instructions

        protected CookControllerInstructions _ccInstructions => Instructions as CookControllerInstructions;
        protected override CookInstructions Instructions => _instructions;

        #endregion
        #endregion

        public TimeSpan? UserCookTime { get; protected set; } = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CookControllerAssistant()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(AbstractScenario scenario)
        {
            LogManager.Trace("CookControllerAssistant.Initialize(scenario) - Scenario: " + scenario);
            
#if OTHER_APP_FRAMEWORK
            LogManager.Trace("CookControllerAssistant.Initialize(scenario) - Cooking state: " + scenario.State);
#endif

            state = State.Stopped;
#if OTHER_APP_FRAMEWORK
            InAnimation = InAnimationType.Fade;
            OutAnimation = OutAnimationType.Fade;
#endif

#if OTHER_APP_FRAMEWORK
            // Remove station screens (error & help)
            if (_statusManager != null)
            {
                _statusManager.ErrorView.ViewModel.StatusHidden = true;
                _statusManager.HelpView.ViewModel.StatusHidden = true;
                _statusManager.Update();
            }
#endif

            state = State.None;

            _scenario = scenario as CookControllerScenario;
#if OTHER_APP_FRAMEWORK
            _cookProcess = new CachingCookProcess(new CookParameters(_scenario.UseBaseTemperature, _scenario.GuidedCooking,
                                                                     _scenario.VHotwatercore, _scenario.VBasetemperature));
            LogManager.Trace("CookControllerAssistant.Initialize(scenario) Hot water core: " + _scenario.VHotwatercore);
#else
            _restService = DependencyService.Get<BrileRia.Services.IRestService>();
            _cookProcess = new CachingCookProcess(Repository.Instance.StoveParameters, new CookParameterBuilder(_scenario).Build(), HandleControllerEvent)
            {
                TimeProvider = DependencyService.Get<TimeProvider>()
            };
            _cookProcess.EnableLogging(GetType().Assembly.GetName().Version?.ToString(), System.IO.Path.Combine(Repository.Instance.LogPath, $"cook_{DateTime.Now:yyMMddHHmmss}.csv"));
            if (CooktopControl != null)
            {
                CooktopControl.CookProcess = _cookProcess;
            }
#endif

#if OTHER_APP_FRAMEWORK
            UserCookTime = RuntimeData.UserCookTime;
#endif

            InitializeBluetooth();

            LoadInstructions(GuidedCooking);

#if OTHER_APP_FRAMEWORK
            _comfortConnectionTimeoutDetectionAttempt = 0;
            BluetoothManager.Instance.AddDelegate(this);
            _cookProcess.DuromaticComfortManager = _comfortManager;
#endif

#if OTHER_APP_FRAMEWORK
            _cookProcess.Delegate = (process, evt) =>
            {
                HandleControllerEvent(process, evt);
            };
#endif

            _cookProcess.Start();

            state = State.Running;

#if OTHER_APP_FRAMEWORK
            App.KeepScreenOn = true;
#endif

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void InitializeBluetooth()
        {
#if OTHER_APP_FRAMEWORK
            var deviceStore = DataStorage.Instance.DeviceStore;

            LogManager.Trace("CookControllerAssistant.InitializeBluetooth() Store device name: " + deviceStore.ConnectedDuromaticComfortDevice.UnitId);

            _comfortManager = BluetoothStack.Instance.SetupWithUserConfiguration(deviceStore.ConnectedDuromaticComfortDevice);
#else
            _comfortManager = _scenario.Cookware is DurothermHotpan ? new HotPanComfortManager(this) : new DuromaticComfortManager(this);
            _comfortManager.Initialize();
#endif

            if (_comfortManager != null)
            {
#if OTHER_APP_FRAMEWORK
                _comfortManager.Delegate = this;
#endif

#if OTHER_APP_FRAMEWORK
                _comfortManager.Connect();
#else
                _comfortManager.StartScanning();
#endif
            }
        }

        // invoked when cook process starts and when recipe downloaded
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void LoadInstructions(bool guidedCooking)
        {
            CookControllerInstructions instructions = null;

#if OTHER_APP_FRAMEWORK
            instructions = _scenario.CreateCookControllerInstructions(this);
#else
            instructions = new CookControllerInstructions(guidedCooking);
#endif

            if (instructions != null)
            {
#if OTHER_APP_FRAMEWORK
                if (guidedCooking == false)
                {
                    instructions.FinalCookProcess = _scenario.FinalCookProcess;
                    instructions.Time = _scenario.Duration;
                    instructions.UseBaseTemperature = _scenario.UseBaseTemperature;
                }
#endif
                _instructions = instructions;
#if OTHER_APP_FRAMEWORK
                _instructions.Instruction?.SetHelpButton();
#endif

            }
            else
            {
                Logging.Log("CookControllerAssistant.LoadInstructions() - Failed alloc.");
            }
        }

        public override bool IsActive => false;

        public bool IsCooking => true;

        #region Interaction
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnUpperButtonClicked()
        {
#if OTHER_APP_FRAMEWORK
            _ccInstructions.Instruction?.OnUpperButtonPressed();
#else
            _cookProcess.OnInstructionButtonClicked();
#endif
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnLowerButtonClicked()
        {
#if OTHER_APP_FRAMEWORK
            _ccInstructions.Instruction?.OnLowerButtonPressed();
#else
            _cookProcess.OnErrorButtonClicked(0);
#endif
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async void Stop()
        {
            if( _cookProcess != null )
            {
                _cookProcess.StopClicked();
            }
#if OTHER_APP_FRAMEWORK
            if (_comfortManager != null)
            {
                if (_comfortManager.Connection.State == ComfortControl.Conn.State.Error)
                {
                    LogManager.Trace("CookControllerAssistant.Stop() -  'Error' State...");
                    await Task.Run(async () =>
                    {
                        LogManager.Trace("CookControllerAssistant.Stop() - Task.Run Wait...");
                        await Task.Delay(TimeSpan.FromSeconds(5));
                        LogManager.Trace("CookControllerAssistant.Stop() - Task.Run Wait Finish...");
                        DisableMainViewComfortStatus = true;
                        // Remove error banner if any
                        if (_statusManager != null)
                        {
                            _statusManager.ErrorView.ViewModel.StatusHidden = true;
                            _statusManager.Update();
                        }
                    });
                }
                else
                {
                    LogManager.Trace("CookControllerAssistant.Stop() -  Not 'Error' State...");
                    DisableMainViewComfortStatus = true;
                    // Remove error banner if any
                    if (_statusManager != null)
                    {
                        _statusManager.ErrorView.ViewModel.StatusHidden = true;
                        _statusManager.Update();
                    }
                }
            }
            else
            {
                LogManager.Trace("CookControllerAssistant.Stop() - _comfortManager is null");
            }
#else
            Disconnect();
#endif

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Terminate()
        {
            Logging.Log("CookControllerAssistant.Terminate()");
            if (state == State.Terminated)
            {
                return;
            }
            state = State.Terminated;

#if OTHER_APP_FRAMEWORK
            LogCookAssistantStop();
#endif

#if OTHER_APP_FRAMEWORK
            DuromaticComfortManager.DisconnectionReason = DuromaticComfortManager.DisconnectionReasonType.User;
            _comfortManager?.Disconnect();

            _mainView.Clean();
            _mainView.ControllerStatusView.ViewModel.ComfortStatus.State = Views.ComfortStatusView.ComfortState.Disconnected;
            _mainView.ControllerStatusView.ViewModel.MiniClockStatus.State = Views.MiniClockView.MiniClockState.Terminated;
            _mainView.ControllerStatusView.ViewModel.ButtonValue = (String.Empty, null);
            DataStorage.Instance.GCDataStorage.RecipeOnCooking = null;
#else
            _comfortManager?.Disconnect(_comfortManager.LastConnectedDuromaticDevice);
            FreeZone();
#endif
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnClose()
        {
            // redudant: defined in terminate()
#if OTHER_APP_FRAMEWORK
            _comfortManager?.Disconnect();
#else
            _comfortManager?.Disconnect(_comfortManager.LastConnectedDuromaticDevice);
#endif

#if OTHER_APP_FRAMEWORK
            if (DataStorage.Instance.AuthenticationStore.IsUserAuthenticated == false)
            {
                // came from Internal recipe screen and no user so no recipe before
                SwitchAssistant(new IddleAssistant(firstActivation: false));
            }
            else
            {
                // came from Downloaded or Personal recipe screen
                SwitchAssistant(new GuidedCookAssistant());
            }

            App.KeepScreenOn = false;
#endif
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        override public void OnBeforeClose(Action allowClosing)
        {
            if (state == State.Running)
            {
                var stopCooking = new Action(() => 
                {
                    allowClosing();
                    Terminate();
                    Close();
                    _cookProcess.EndByUser(CookProcess.StopReason.Cancel);
                });

#if OTHER_APP_FRAMEWORK
                _ = Task.Run(() =>
                 {

                     if (_cookProcess.IsHeating)
                     {
                         ControllerFeedbackOk(false);
                     }
                     else
                     {
                         ControllerFeedbackOk(true);
                     }

                 }).ContinueWith(t =>
                 {
                     InvokeMain(async () => DisplayStopConfirmationDialog(stopCooking, _scenario.GuidedCooking));
                 }, TaskScheduler.FromCurrentSynchronizationContext());
#else
                stopCooking();
#endif
            }
            else
            {
                allowClosing();
            }
        }

        #region Animation
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetNewCookTime(TimeSpan cookTime)
        {
            UserCookTime = cookTime;
            OnSetupNewCookTime();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnSetupNewCookTime()
        {
#if OTHER_APP_FRAMEWORK
            _scenario.Duration = (UserCookTime.Value.TotalSeconds > 0 ) ? UserCookTime.Value : _scenario.Duration;
#endif

            LoadInstructions(GuidedCooking);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void GetSavedTemperature()
        {
#if OTHER_APP_FRAMEWORK
            var temperature = DataStorage.Instance.PersistanceStorage.LastRegularTemperature;

            if( temperature > 0 )
            {
                _ccInstructions.UpdateRegularTemperature(temperature);
            }
#endif
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async void HandleControllerEvent(CookProcess process, ControllerEvent evt)
        {
            if (evt is Connection connection)
            {
                await HandleConnection(connection);
                LogManager.Trace(connection);
            }
            else if (evt is Ordinary ordinary)
            {
                await HandleOrdinary(ordinary);
                LogManager.Trace("-. ordinary event: " + ordinary);
            }
            else if (evt is Error error)
            {
                await HandleError(error);
                LogManager.Trace("-. error event: " + error);
            }
            else if (evt is Temperature temperature)
            {
                HandleTemperature(temperature);
                LogManager.Trace("-. temperature event: " + temperature);
            }
            else if (evt is Progress progress)
            {
                HandleProgress(progress);
                LogManager.Trace("-. progress event: " + progress);
            }
            else if (evt is Power power)
            {
                CooktopControl?.OnNewControllerPowerLevelEvent(power);
            }
            else if (evt is ControllerState controllerState)
            {
                HandleState(controllerState);
            }
        }

        #region POWER OFF explanation and screen:
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void HandlePowerOff()
        {
            Logging.Log("CookControllerAssistant.HandlePowerOff()");
        }
        #endregion

#if OTHER_APP_FRAMEWORK
        #region Thermometer state
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ThermometerFinish()
        {
            _ccInstructions.ThermometerWaiting.ThermometerFinish();
        }
        #endregion

        #region assistant state management
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AssignWaitingInstruction()
        {
            _ccInstructions.Instruction = _ccInstructions.TargetTemperatureReachedTag;
            _ccInstructions.UpdateInstructionState(CookControllerInstructionState.TargetTemperatureReached);
        }
        #endregion
        public bool InHobSetup
        {
            get
            {
                return _hobSetupDialog != null;
            }
        }
#endif

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Disconnect()
        {
#if OTHER_APP_FRAMEWORK
            BluetoothManager.Instance.RemoveDelegate(this);
            _comfortManager?.Disconnect();
#else
            _comfortManager?.Disconnect(_comfortManager.LastConnectedDuromaticDevice);
#endif
        }

        public CookControllerInstructions CookControllerInstructions => _ccInstructions;

        #region logging
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogCookAssistantStop()
        {
#if OTHER_APP_FRAMEWORK
            var props = new Dictionary<string, string>();
            if (_scenario != null && _scenario.Program != null && _scenario.Program.Base != null && _scenario.Program.Recipe != null)
            {
                props.Add(Logging.Analytics.CookAssistantPropertyRecipeName, _scenario.Program.Base.Name);
                props.Add(Logging.Analytics.CookAssistantPropertyRecipeFilter, _scenario.Program.Recipe.Filter);
            }
            TimeSpan cookSpan = TimeSpan.Zero;
            if (_cookProcess != null)
            {
                cookSpan = _cookProcess.EndTimeStamp - _cookProcess.StartTimeStamp;
            }
            TimeSpan hinSpan = TimeSpan.Zero;
            if (_cookProcess != null)
            {
                hinSpan = _cookProcess.HeatUpEndTimeStamp - _cookProcess.StartTimeStamp;
            }
            TimeSpan keepSpan = TimeSpan.Zero;
            if (_cookProcess != null)
            {
                keepSpan = _cookProcess.EndTimeStamp - _cookProcess.HeatUpEndTimeStamp;
            }
            var valueStr = string.Format($"[{cookSpan.TotalSeconds.ToString("f0")}s][{hinSpan.TotalSeconds.ToString("f0")}s][{keepSpan.TotalSeconds.ToString("f0")}s]");
            Logging.Analytics.TrackEvent("CookAssistant", props, valueStr);
#endif
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogControllerOrdinaryMessage(Controller.ControllerEvents.Ordinary msg)
        {
            LogControllerMessage("ORDINARY", "OrdinaryMessageId", msg.MessageId, ref _formerMessageId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogControllerErrorMessage(Controller.ControllerEvents.Error msg)
        {
            LogControllerMessage("ERROR", "ErrorMessageId", msg.MessageId, ref _formerErrorId);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogControllerMessage(string eventName, string eventDistinct, int messageId, ref int formerId)
        {
            if (formerId != messageId && formerId >= 0)
            {
#if OTHER_APP_FRAMEWORK
                Logging.Analytics.TrackEvent(eventName, new Dictionary<string, string> {
                { eventDistinct, $"{messageId}" }
              });
#endif
                formerId = messageId;
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NewTemperature(BluetoothDevice device, float temperatureCelsius)
        {
            LogManager.Trace("CookControllerAssistant.NewTemperature...");
            InvokeMain(async () =>
            {
                await HandleTemperature(device, temperatureCelsius);
            });
        }

        #region IBluetoothManagerDelegate implementation

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BluetoothHardwareEnabled(bool enabled)
        {
#if OTHER_APP_FRAMEWORK
            if (enabled == false)
            {
                InvokeMain(async () =>
                {
                    DisplayBluetoothDisconnectionDialog();
                });
                LogManager.Trace("-. Cook Controller Assistant: BLE Hardware Disabled");
            }
            else
#endif
            {
                StartComfortConnectionTimeoutDetection();
                LogManager.Trace("-. BLE Hardware Enabled");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Connected(BluetoothDevice device)
        {
            LogManager.Trace("CookControllerAssistant.Connected()");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ServiceDiscoveryFinished(BluetoothDevice device)
        {
#if OTHER_APP_FRAMEWORK
            _comfortConnectionTimeoutDetectionAttempt = 0;
#endif
            LogManager.Trace("CookControllerAssistant.ServiceDiscoveryFinished()");
#if OTHER_APP_FRAMEWORK
            InvokeMain( async () =>
            {
                await HideConnectionBanner();
                HideComfortConnectionTimeoutSheet();
            });
#endif
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Disconnected(BluetoothDevice device)
        {
            LogManager.Trace("CookControllerAssistant.Disconnected() - State: " + state);
            if (state == State.Stopped || state == State.None || state == State.Terminated)
            {
                return;
            }
#if OTHER_APP_FRAMEWORK
            HideComfortConnectionTimeoutSheet();

            // Remove banner if any
            InvokeMain(async () =>
            {
                LogManager.Trace("CookControllerAssistant.Disconnected() - InvokeMain - Async sequence");
                switch (DuromaticComfortManager.DisconnectionReason)
                {
                    case DuromaticComfortManager.DisconnectionReasonType.User:
                        break;
                    case DuromaticComfortManager.DisconnectionReasonType.SystemUnexpected:
                        break;
                    case DuromaticComfortManager.DisconnectionReasonType.SystemComfortLost:
                        LogManager.Trace("CookControllerAssistant.Disconnected() - SystemComfortLost");
                        _hideErrorBannerAfterReconnection = _statusManager.ErrorView.ViewModel.StatusHidden;
                        if (_comfortConnectionTimeoutDetectionTimer?.Enabled == true)
                        {
                            LogManager.Trace("-. comfort connection timeout detection timer disabled");
                            _comfortConnectionTimeoutDetectionTimer.Enabled = false;
                        }
                        LogManager.Trace("CookControllerAssistant.Disconnected() - SystemComfortLost2");

                        // Remove error banner if any
                        if (_statusManager != null)
                        {
                            _statusManager.ErrorView.ViewModel.StatusHidden = true;
                            _statusManager.Update();
                        }

                        LogManager.Trace("CookControllerAssistant.Disconnected() - SystemComfortLost3");
                        if (BluetoothManager.Instance.BleConnectionTimeout)
                        {
                            LogManager.Trace("CookControllerAssistant.Disconnected() - SystemComfortLost3.1");
                            BluetoothManager.Instance.BleConnectionTimeout = false;
                            await ShowConnectionBanner(Localized.mConnectionBleTimeout, isBleMissing: true);
                        }
                        else
                        {
                            LogManager.Trace("CookControllerAssistant.Disconnected() - SystemComfortLost3.2");
                            await ShowConnectionBanner(Localized.mConnectionComfortTimeout, isComfortMissing: true);
                            InvokeMain(() =>
                            {
                                ShowComfortConnectionTimeoutSheet();
                            });
                        }
                        LogManager.Trace("CookControllerAssistant.Disconnected() - SystemComfortLost4");

                        ++_comfortConnectionTimeoutDetectionAttempt;
                        if (_comfortConnectionTimeoutDetectionTimer?.Enabled == false)
                        {
                            LogManager.Trace("-. comfort connection timeout detection timer - RestartCount: " + _comfortConnectionTimeoutDetectionAttempt + " / " + MaxConnexionAttempts);
                            if (_comfortConnectionTimeoutDetectionAttempt < MaxConnexionAttempts)
                            {
                                LogManager.Trace("-. comfort connection timeout detection timer enabled");
                                Task.Delay(StartConnectionTimerInterval).Wait();
                                _comfortConnectionTimeoutDetectionTimer.Enabled = true;
                                BluetoothManager.Instance.Restart();
                            }
                            else
                            {
                                InvokeMain(async () =>
                                {
                                    DisplayBluetoothDisconnectionDialog();
                                    await HideConnectionBanner();
                                });
                            }
                        }
                        break;
                    case DuromaticComfortManager.DisconnectionReasonType.SystemRadioOff:
                        break;
                    default:
                        break;
                }
                LogManager.Trace("End of Disconnected() operation");
            }).ContinueWith((task) => {
                if (task.IsFaulted)
                {
                    LogManager.Trace(task.Exception.InnerException.ToString());
                    LogManager.Trace(task.Exception.InnerException.StackTrace);
                }
            }, TaskContinuationOptions.OnlyOnFaulted);
#else
            _cookProcess.OnConnectionLost();
#endif
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DiscoveredDevices(List<BluetoothDevice> newDevices, List<BluetoothDevice> storedDevices)
        {
            LogManager.Trace("CookControllerAssistant.DiscoveredDevices()");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void DiscoveredDeviceBest(BluetoothDevice device)
        {
            LogManager.Trace("CookControllerAssistant.DiscoveredDeviceBest()");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DiscoveredDevice(BluetoothDevice device)
        {
            LogManager.Trace("CookControllerAssistant.DiscoveredDevice()");
            if (device.State == BluetoothManager.PeripheralState.Disconnected)
            {
                _comfortManager.StopScanning();
                _comfortManager.Connect(device);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NewRssi(BluetoothDevice device, int rssi)
        {
            LogManager.Trace("CookControllerAssistant.NewRssi() - rssi: " + rssi);
#if OTHER_APP_FRAMEWORK
            var reception = DataStorage.Instance.DeviceStore.GetReceptionFromDeviceId(device.Identifier);
            if (reception != null)
            {
                if ((reception.RSSI != rssi))
                {
                    UpdateRssi(reception);
                }
            }
#else
            _cookProcess.OnNewRssi(rssi);
#endif
        }

#if OTHER_APP_FRAMEWORK
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateRssi(Reception reception)
        {
            LogManager.Trace("CookControllerAssistant.UpdateRssi()");
            if (_mainView == null)
            {
                return;
            }
            _mainView.ControllerStatusView.ViewModel.ComfortStatus.Percentage = reception.InPercent;
        }
#endif
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartComfortConnectionTimeoutDetection()
        {
#if OTHER_APP_FRAMEWORK
            LogManager.Trace("CookControllerAssistant.StartComfortConnectionTimeoutDetection() - State: " + state);
            LogManager.Trace("CookControllerAssistant.StartComfortConnectionTimeoutDetection() - DuromaticComfortManager.DisconnectionReason: " + DuromaticComfortManager.DisconnectionReason);
            if (BluetoothManager.Instance.SelectedBluetoothDevice == null || DataStorage.Instance.GCDataStorage.RecipeOnCooking == null)
            {
                return;
            }

            if (state == State.Stopped || state == State.None || state == State.Terminated)
            {
                return;
            }
            if (BluetoothManager.Instance.Radio == BluetoothManager.RadioState.PoweredOn)
            {
                if (_comfortConnectionTimeoutDetectionTimer?.Enabled == false)
                {
                    _comfortConnectionTimeoutDetectionTimer.Enabled = true;
                    TimeSpan TimerInterval = AttemptTimeoutSpan + TimeSpan.FromSeconds(_comfortConnectionTimeoutDetectionAttempt);

                    LogManager.Trace("CookControllerAssistant.StartComfortConnectionTimeoutDetection() - TimerInterval: " + TimerInterval);

                    _comfortConnectionTimeoutDetectionTimer.Interval = TimerInterval.TotalMilliseconds;
                }
            }
            else
            {
                if (_comfortConnectionTimeoutDetectionTimer?.Enabled == false)
                {
                    _comfortConnectionTimeoutDetectionTimer.Enabled = true;
                    _comfortConnectionTimeoutDetectionTimer.Interval = StartConnectionTimerInterval.TotalMilliseconds;
                }
            }
#endif
        }

#if OTHER_APP_FRAMEWORK
        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task OnDashboardBackButtonClicked()
        {
            err("CookControllerAssistant.OnDashboardBackButtonClicked");
            var backMethod = new Action(async () =>
            {
                if (!(_scenario is CookControllerScenario controllerScenario))
                {
                    return;
                }
                if (controllerScenario.ActionType == TypeAction.Preheat)
                {
                    SwitchAssistant(new IddleAssistant(firstActivation: false));
                }
                else if (controllerScenario.ActionType == TypeAction.ClassicGuidedCooking)
                {
                    SwitchAssistant(new ListAssistant(firstActivation: false));
                }
                else
                {
                    if (IsGuidedRecipe == false)
                    {
                        SwitchAssistant(new DownloadedRecipeAssistant());
                    }
                    else
                    {
                        if (DataStorage.Instance.AuthenticationStore.IsUserAuthenticated)
                        {
                            if (RuntimeData.AssistantContext.fromTemperatureBeepOptions == false)
                            {
                                SwitchAssistant(new InternalRecipeAssistant());
                            }
                            else
                            {
                                SwitchAssistant(new GuidedCookAssistant());
                            }
                        }
                        else
                        {
                            SwitchAssistant(new InternalRecipeAssistant());
                        }
                    }
                }
            });

            Action backAction = backMethod;
            _instructions.Instruction.OnEndCook(backAction);

            await Task.CompletedTask;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task OnRecipeDownload()
        {
            // NOT thread-safe, must be invoked from main thread only
            err("CookControllerAssistant.OnRecipeDownload()");

            if (_instructions != null && Instructions.Instruction == _instructions.RecoverInstruction)
            {
                // Do not display new assistant if cooking session is ongoing
                return;
            }

            // Check whether asynchronous call to new RecipeDatabase is finished
            if (GCDataStorage.Instance.RecipeOnCooking.Id <= 0)
            {
                err("-. RecipeOnCooking.Id " + GCDataStorage.Instance.RecipeOnCooking.Id + " <= 0... return.");
                return;
            }
            if (GCDataStorage.Instance.RecipeOnCooking.Id == ActionRecipeDownloader.NotAvailableRecipe)
            {
                Logging.Crashes.GenerateNonFatalCrash("CookControllerAssistant.OnRecipeDownload() - No recipe available", new KeyValuePair<string, string>("", $""));
                // no recipe is available for the current equipment / action
                SwitchAssistant(new ListAssistant(hasDashboard: true));
                return;
            }
            if (GCDataStorage.Instance.RecipeOnCooking.CookAssistantData == null)
            {
                err("-. RecipeOnCooking.CookAssistantData is null... return.");
                return;
            }

            // Update recipe versions as the controller becomes ready
            try
            {
                await RestServiceProvider.Instance.RecipeListService.UpdateRecipesVersionIdsAsync(Logging.RuntimeErrorKey.TraceListAssistantOnRecipeDownloadException);
            }
            catch (System.Exception e)
            {

                Logging.Crashes.GenerateCrash("CookControllerAssistant.OnRecipeDownload() Exception: " + e.ToString(), new KeyValuePair<string, string>("", $""));
            }

            var scenario = await ActionRecipeDownloader.CreateActionRecipeFromContext(RuntimeData.AssistantContext);
            if (scenario != null)
            {
                SwitchAssistant(new CookControllerAssistant(), scenario);
            }
            else
            {
                Logging.RuntimeErrors.RecordError(Logging.RuntimeErrorKey.CookControllerAssistantScenarioCreateFailed);
                GCError("CookControllerAssistant.OnRecipeDownload() - Failed scenario creation.");
            }

            await Task.CompletedTask;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task DeltaUpdateTimer(TimeSpan ts, bool update)
        {
            LogManager.Trace("CookControllerAssistant.DeltaUpdateTimer(ts = " + ts + ", update = " + update + ")");
            if (ts.TotalSeconds < 0)
            {
                // !!! Debug case where an overflow might have occured
                LogManager.Trace("-. Intercepting negative time...");
                ts = TimeSpan.Zero;
            }
            var ccInstructions = Instructions as CookControllerInstructions;
            ccInstructions.UpdateTimeClock(ts);
            if (update)
            {
                _mainView.ControllerStatusView.ViewModel.MiniClockStatus.State = Views.MiniClockView.MiniClockState.Update;
                BlockTimeClock();
            }
            _mainView.ControllerStatusView.ViewModel.MiniClockStatus.Time = ts;
            await Task.CompletedTask;
        }
#endif
    }
}
