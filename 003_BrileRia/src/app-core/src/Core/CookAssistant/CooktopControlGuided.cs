#region

using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ComfortControl.Facade.ControllerEvents;
using HobController.Communication;
#if OTHER_COOKTOP_APP
using HobController.Communication.BluetoothServices;
#endif
using HobController.Control;
#if OTHER_COOKTOP_APP
using BrileRia.Core.Analytics;
#endif
using BrileRia.Core.CookAssistant.Assistants;
using BrileRia.Core.CookAssistant.Instructions;
using BrileRia.Core.Cooktop;
using BrileRia.Services;
#if OTHER_COOKTOP_APP
using BrileRia.Utils;
#endif
#if OTHER_COOKTOP_APP
using BrileRia.ViewModel.MainVM;
#endif
#if OTHER_COOKTOP_APP
using BrileRia.ViewModel.WelcomePagesVM;
#endif
using BrileRia.Views.Dialogs;
#if OTHER_COOKTOP_APP
using Newtonsoft.Json;
#endif

#endregion

namespace BrileRia.Core.CookAssistant
{
    public partial class CooktopControlGuided : CooktopControl
    {
#if OTHER_COOKTOP_APP
        private static bool _allowErrorNotification = true;
        private IDialog _hobErrorDialog;

        // Used in IsInterrupted
        private CancellationTokenSource _temporaryStateToken;

        private const int ConnectionTimeoutSeconds = 30;

        private bool _hobConnected;
        private HobStatus _hobStatus;
        private IDialog _bluetoothOffDialog;

        private CancellationTokenSource _timeoutCancelToken;
        private ISystemService _systemService;
        private IAudioService _audioService;
        private IHobService _hobService;
        private HobControl _hobControl;
        private StartScreenViewModel _startScreenViewModel;

        private static DateTime _lastPlaySound = DateTime.MinValue;
        private const int InterruptionTimeoutSeconds = 27;
        private const int SoundRepeatIntervalSeconds = 5;

        private HobControl.CookingState _lastInterruptionState = HobControl.CookingState.Off;
        private int _countdown;
        private IDialog _userInterventionDialog;
        private IDialog _interruptionDialog;
        private bool _cancelUponHobError;

        private void AssignNewHobInstruction(CookControllerInstruction currentInstruction, string text, bool allowNotification = true)
        {
            ResetTimeoutToken();

            HobInstruction = text;

            if (!IsInBackground)
            {
                if (allowNotification)
                {
                    Logger.Debug($"Background: Notify {text}");
                    Notify(NotificationType.User, Resources.Localizations.Get(@"GuidedCooking_ErrorNotification"), NotificationSound.Ongoing);
                }

                return;
            }

            if (InHobSetup)
            {
                Logger.Debug($"Background: Skip notification, in hob setup {text}");
                return;
            }

            if (currentInstruction is CheckDeviceConnected&& _waitForEstablishment)
            {
                Logger.Debug($"Background: Skip notification, checking device connected {text}");
                return;
            }

            if (!_allowErrorNotification)
            {
                Logger.Debug($"Background: System instruction, {text}");
                return;
            }

            var notificationText = currentInstruction.ErrorShortInfoText();
            Logger.Debug($"Background: Show notification {notificationText}");
            if (!string.IsNullOrEmpty(notificationText)&& allowNotification)
            {
                Notify(NotificationType.HobInfo, notificationText);
            };
        }

        private void ShowHobErrorMessage(string text)
        {
            _hobErrorDialog?.HideDialog();
            Logger.Debug($"HobError: {text}");

            Busy = false;

            if (!_cancelUponHobError)
            {
                Notify(NotificationType.User, Resources.Localizations.Get(@"GuidedCooking_ErrorNotification"), NotificationSound.Ongoing);
                SystemNotificationText = HobInstruction;
                return;
            }

            CheckClearErrorDialog();
            UpdateInstructions();

            _hobErrorDialog = DialogProvider.ShowProvider.ShowDialogWithRightButton(this,Resources.Localizations.Get(@"GuidedCooking_HobErrorTitle"),
                text, Resources.Localizations.Get(@"General_Ok"), (() =>
               {
                   ClearHobInstruction();
                   RefreshAssistantUi(); // Notify view model that startbutton button enable changed
               }),NotificationSound.Ongoing);
        }

        private void CheckClearErrorDialog()
        {
            if (_hobErrorDialog != null)
            {if(_hobErrorDialog.IsOpen()) _hobErrorDialog.HideDialog();
                _hobErrorDialog = null;
            }

            if (_bluetoothOffDialog != null)
            {if(_bluetoothOffDialog.IsOpen()) _bluetoothOffDialog.HideDialog();
                _bluetoothOffDialog = null;
            }
        }

        private void ClearHobInstruction()
        {
            SystemNotificationText = string.Empty;
            HobInstruction = string.Empty;
            CheckClearErrorDialog();
        }

        private void HandleNextSetupState()
        {
            if (!StartScreenViewModel.IsCooking)
            {
                StartScreenViewModel.ListViewModel.DisableFromHobSetup();
            }

            if (_systemService.CheckBluetoothState() != BluetoothStatus.Enabled)
            {
                _allowErrorNotification = false;
                CheckClearErrorDialog();
                Logger.Debug("Bluetooth off, wait for going on again...");
                _bluetoothOffDialog = DialogProvider.ShowProvider.ShowBluetoothOff();
                return;
            }

            try
            {
                _allowErrorNotification = true;
                var next = CookSetupStateFactory.ProcessSetupState(SetupConnectionState, CookControllerInstructions.CookSetupStateInfo, _hobConnected);
                if (!_isDisposed)
                {
                    Logger.Debug($"New setup state: {next}");
                }

                switch (next)
                {
                    case CookControllerInstruction.CookSetupState.ConnectionProblem:
                        if (!InHobSetup)
                        {
                            if (Busy)
                            {
                                Logger.Debug("Skip setup connection problem, cooktop busy.");
                                CookControllerAssistant.SetInTimeoutState(true);
                            }
                            else
                            {
                                Logger.Error("Start setup connection problem.");
                                CookControllerAssistant.CurSetupStateResult.UpdateSetupState(next);
                            }

                            CheckClearErrorDialog();
                            _bluetoothOffDialog = DialogProvider.ShowProvider.ShowBluetoothOff();
                            return;
                        }

                        CancelTimeoutToken();
                        ShowHobErrorMessage(Resources.Localizations.Get(@"GuidedCooking_ConnectionLost"));
                        break;

                    default:
                        if (_hobConnected)
                        {
                            _bluetoothOffDialog?.HideDialog();
                            _bluetoothOffDialog = null;
                        }

                        SetupConnectionState = next;
                        CancelTimeoutToken();
                        CheckClearErrorDialog();

                        if (InHobSetup)
                        {
                            Logger.Error($"Start new setup state, state {next}.");
                            CookControllerAssistant.CurSetupStateResult.UpdateSetupState(next);

                            if (next == CookControllerInstruction.CookSetupState.CheckZones)
                            {
                                Logger.Debug("Setup state CheckZones: Activating used zones...");
                                _hobControl?.ActivateUsedZones();
                                NotifyActiveCooktopChange();
                            }
                        }

                        break;
                }
            }
            catch(Exception ex)
            {
                Logger.Error($"StartNextState exception {ex} thrown.");
                AppCenterAnalytics.TrackException(ex);
                if (InHobSetup)
                {
                    ShowHobErrorMessage(Resources.Localizations.Get("GuidedCooking_HobErrorMessage"));
                }
            }

            OnPropertyChanged(nameof(IsSystemConnected));
        }

        private void Notify(NotificationType t, string text, NotificationSound sound = NotificationSound.Once)
        {
            // Route through notification router - decides push vs in-app based on app state
            NotificationRouter.RouteNotification(t, text, sound);
        }

#endif
        private void AddHobControlEventHandlers()
        {
#if OTHER_COOKTOP_APP
            Logger.Debug("AddHobControlEventHandlers");
#endif

#if OTHER_COOKTOP_APP
            _hobControl.NewCookState += OnCookStateChanged;
            _hobControl.NewSensorLevel += OnSensorLevelChanged;
            _hobControl.NewStatusMessage += OnStatusMessageReceived;
            _hobControl.NewControlAreaStatus += OnControlAreaChanged;
            _hobControl.PotOnArea += OnPotOnAreaChanged;
            _hobControl.NewRssiRead += OnNewRssiRead;
            _hobControl.ModelNumberRead += OnModelNumberRead;
            _hobControl.SerialNumberRead += OnSerialNumberRead;

            AddAdapterStateChangedHandler(OnAdapterStateChanged);

            Logger.Debug("Calling SetZonesAreaRelevanceInfo...");
            _hobControl.SetZonesAreaRelevanceInfo();

            HobStatusChanged(this, _hobStatus);
#else
            _hobControl.OnSensorLevelChanged += OnSensorLevelChanged;
            _hobControl.OnDiscreteLevelChanged += OnDiscreteLevelChanged;
            _hobControl.OnControlAreaChanged += OnControlAreaChanged;
            _hobControl.OnPotOnAreaChanged += OnPotOnAreaChanged;
            _hobControl.OnNewRssiRead += OnNewRssiRead;
#endif
        }

        private void RemoveHobControlEventHandlers()
        {
#if OTHER_COOKTOP_APP
            Logger.Debug("RemoveHobControlEventHandlers");
#endif

            if(_hobControl != null)
            {
#if OTHER_COOKTOP_APP
                _hobControl.NewControlAreaStatus -= OnControlAreaChanged;
                _hobControl.NewCookState -= OnCookStateChanged;
                _hobControl.NewSensorLevel -= OnSensorLevelChanged;
                _hobControl.NewStatusMessage -= OnStatusMessageReceived;
                _hobControl.PotOnArea -= OnPotOnAreaChanged;
                _hobControl.NewRssiRead -= OnNewRssiRead;
                _hobControl.ModelNumberRead -= OnModelNumberRead;
                _hobControl.SerialNumberRead -= OnSerialNumberRead;
#else
                _hobControl.OnSensorLevelChanged -= OnSensorLevelChanged;
                _hobControl.OnDiscreteLevelChanged -= OnDiscreteLevelChanged;
                _hobControl.OnControlAreaChanged -= OnControlAreaChanged;
                _hobControl.OnPotOnAreaChanged -= OnPotOnAreaChanged;
                _hobControl.OnNewRssiRead -= OnNewRssiRead;
#endif
            }

#if OTHER_COOKTOP_APP
            RemoveAdapterStateChangedHandler(OnAdapterStateChanged);
#endif
        }

#if OTHER_COOKTOP_APP
        private void OnModelNumberRead(object sender, string modelNumber)
        {
            AssignedCooktop?.UpdateHobModelNumber(modelNumber);
        }

        private void OnSerialNumberRead(object sender, string serialNumber)
        {
            AssignedCooktop?.UpdateHobSerialNumber(serialNumber);
        }

#endif
        private void OnSensorLevelChanged(object sender, int percent)
        {
#if OTHER_COOKTOP_APP
            CurGuidedTemperature = percent;
#else
            CookProcess?.OnPowerPercentFeedback(percent);
#endif
        }

#if OTHER_COOKTOP_APP
        private void OnControlAreaChanged(object sender, ControlAreaStatus status)
        {
            if(_disposing)
            {
                return;
            }

            try
            {
                Logger.Debug($"*** OnControlAreaChanged_{status.CurrentSetting}");
                CookControllerAssistant.UpdateControlAreaChanged(status);
                UpdateNonGuidedZones(AssignedCooktop, status);
                CheckZoneOff(status);

                if (IsAtOnePercent)
                {
                    CurGuidedCookState = HobControl.CookingState.Transfer;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                AppCenterAnalytics.TrackException(ex);
            }
        }

        private async void OnCookStateChanged(object sender, HobControl.CookingStateEventArgs args)
        {
            try
            {
                if (_disposing)
                {
                    return;
                }

                var oldState = _lastInterruptionState;

                if (oldState != args.State)
                {
                    if (oldState == HobControl.CookingState.Running && args.State != HobControl.CookingState.Cancelled)
                    {
                        lock (this)
                        {
                            _countdown = 0;
                        }

                        ShowCountDownOverDialog();
                    }
                }

                _lastInterruptionState = args.State;
                CookControllerAssistant.UpdateCookStateChanged(args);

                if (args.State == HobControl.CookingState.Standby)
                {
                    if (_temporaryStateToken != null && !_temporaryStateToken.IsCancellationRequested)
                    {
                        Logger.Debug("Cancel temporary state token...");
                        _temporaryStateToken.Cancel();
                    }

                    if(oldState != HobControl.CookingState.Standby)
                    {
                        InCookCycleSetup = false;
                    }
                }
                else if (args.State == HobControl.CookingState.Running)
                {
                    if (_interruptionDialog != null)
                    {
                        if(_interruptionDialog.IsOpen()) _interruptionDialog.HideDialog();
                        _interruptionDialog = null;
                    }

                    StopCountdownTimer();
                }

                // Track countdown value changes for all zones in use (including inactive ones)
                if (args.State == HobControl.CookingState.Running && args.Ctr.HasValue)
                {
                    foreach (var zone in AssignedCooktop.Zones.Where(z => z.IsInUse))
                    {
                        zone.CurrentCountdownValue = args.Ctr.Value;
                        zone.AssignStove(zone.AssignedStove);
                    }
                }

                if (args.State == HobControl.CookingState.Running && (_countdown <= 0 || args.Ctr <= 0) && !_timerCountdown.IsRunning)
                {
                    _countdown =await LoadSettingsAsync<int>("countdownValue");

                    if (args.State == HobControl.CookingState.Running && (_countdown <= 0 || args.Ctr <= 0)) // Do not play count down sound when hob state is initial
                    {
                        Logger.Debug($"Count down finished!,main: {IsMainCooktop}");
                        PlaySound();

                        if (IsMainCooktop)
                        {
                            Notify(NotificationType.HobInfo,Resources.Localizations.Get(@"CookingAssistent_CountdownFinished"));
                            HandleRunning();
                        }
                        else
                        {
                            ShowUserInterventionDialog(@"CookingAssistent_CountdownFinished");
                        }
                        
                    }
                }
                else if (args.State == HobControl.CookingState.Cancelled)
                {
                    Cancel();
                    ShowInterruptionDialog(args.State);
                }
                else if (args.State != HobControl.CookingState.Transfer)
                {
                    ShowInterruptionDialog(args.State);

                    if (!string.IsNullOrEmpty(CookControllerAssistant.CurrentInterruptionInstructionText))
                    {
                        Notify(NotificationType.HobInfo,CookControllerAssistant.CurrentInterruptionInstructionText);
                    }
                }

                // Track interruption and update cycle state for active zone
                // Send instruction on ALL state transitions (not just interruptions) for same-instruction steps
                if (args.StateHasChanged)
                {
                    var prevZone = AssignedCooktop.GetLastActiveZone();
                    if (prevZone != null)
                    {
                        // Clear stale instruction so SendGuidedInstruction always takes effect
                        prevZone.CurGuidedCookInstruction = null;

                        // Mark as interrupted if transitioning to Pause
                        if (args.State == HobControl.CookingState.Pause)
                        {
                            if (args.StateHasChanged) prevZone.MarkInterrupted();
                        }
                        // Complete interruption when transitioning back to Running
                        else if (args.State == HobControl.CookingState.Running)
                        {
                            if (args.StateHasChanged) prevZone.CompleteInterruption();
                        }
                        // Handle other non-interruption states (time adjust, etc.)
                        else if (args.State != HobControl.CookingState.Standby && args.State != HobControl.CookingState.Off)
                        {
                            prevZone.UpdateCycleState(args.State);
                        }

                        prevZone.SendGuidedInstruction();
                    }
                }

                if (args.StateHasChanged || args.Ctr.HasValue)
                {
                    NotifyActiveCooktopChange();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                AppCenterAnalytics.TrackException(ex);
            }
        }

#endif
        private async void OnPotOnAreaChanged(object sender, bool potOnArea)
        {
#if OTHER_COOKTOP_APP
            try
            {
                if (_disposing || IsPotOnArea == potOnArea)
                {
                    return;
                }

                CheckInterruption(potOnArea ? HobControl.CookingState.Running :HobControl.CookingState.Pause);
                
                await Task.Delay(1000);
                await CheckDelayedPotCancel();

                if (!isCheckGuidedPotInSetupState)
                {
                    CheckDelayedPotPause(potOnArea);
                }

                if (potOnArea != IsPotOnArea)
                {
                    await CookControllerAssistant.SendGuidedInstructionToHob(@"OnPotOnAreaChanged");
                }
                
                IsPotOnArea = potOnArea;
                OnPropertyChanged(nameof(AssignedCooktop));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                AppCenterAnalytics.TrackException(ex);
            }
#else
            CookProcess?.OnPotOnCooktopChanged(potOnArea);
#endif
        }

#if OTHER_COOKTOP_APP
        private void HobStatusChanged(object sender, HobStatus status)
        {
            try
            {
                if (_disposing)
                {
                    return;
                }

                Logger.Debug($"*** HobStatusChanged: {status}");
                _hobStatus = status;
                _hobConnected = _hobStatus == HobStatus.Connected;
                if (_hobConnected)
                {
                    _hobControl.ReadHobInfo();
                }
                if (CheckGuidedPot)
                {
                    HandleNextSetupState();
                }

                OnPropertyChanged(nameof(IsSystemConnected));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                AppCenterAnalytics.TrackException(ex);
            }
        }

#endif
        private void OnNewRssiRead(object sender, int e)
        {
#if OTHER_COOKTOP_APP
            AssignedCooktop.Rssi = e;
#else
            CookProcess?.OnNewCooktopRssi(e);
#endif
        }

#if OTHER_COOKTOP_APP
        private async void OnStatusMessageReceived(object sender, StatusMessage message)
        {
            try
            {
                if (_disposing)
                {
                    return;
                }

                Logger.Debug($"*** OnStatusMessageReceived: message {message}");

                if (InHobSetup)
                {
                    StartNextState();
                    return;
                }

                if (message.Flags.HasFlags(StatusMessageContent.BpCaution))
                {
                    ShowHobErrorMessage(Resources.Localizations.Get(@"GuidedCooking_CJSTCaution"));
                    return;
                }

                if (message.Flags.HasFlags(StatusMessageContent.BFirmware))
                {
                    ShowHobErrorMessage(Resources.Localizations.Get(@"GuidedCooking_FWCaution"));
                    return;
                }

                if (!IsCooking)
                {
                    return;
                }
                
                // Hob signals this flag when control area is no longer relevant
                // Happens when user removes pot during cooking - now transitions to Cancelled state
                // IMPORTANT: Poll message does NOT have this flag when pot is present, so rapid pot-off/pot-on
                // sequences cause alternating Cancelled/Running states - we need to ignore the redundant Cancelled signal
                bool hasControlAreaOutOfRelevancyFlag = message.Flags.HasFlags(StatusMessageContent.BControlAreaOutOfRelevancy);
                bool wasAlreadyCancelled = CookControllerAssistant.State == HobControl.CookingState.Cancelled;
                if (hasControlAreaOutOfRelevancyFlag && wasAlreadyCancelled)
                {
                    // Already in Cancelled state (hob confirmed via power breakdown or earlier), ignore redundant signal
                    Logger.Debug($"[GUIDED] Ignoring redundant BControlAreaOutOfRelevancy signal - already in Cancelled state");
                    return;
                }

                CookControllerAssistant.CurSetupStateResult.UpdateStatusChanged(message);

                // Get the active zone for readiness and state tracking
                var activeZone = AssignedCooktop.GetLastActiveZone();
                
                // Track readiness HERE - must happen for state sequencing to work
                if (message.Flags.HasFlags(StatusMessageContent.BFoodReadyNotification) && activeZone != null)
                {
                    activeZone.SetReadinessIndicator(@"BFoodReadyNotification");
                }

                // Only trigger state change for meaningful state changes
                if (hasControlAreaOutOfRelevancyFlag)
                {
                    // Transition to Cancelled state (current cooking step interrupted)
                    Logger.Debug($"[GUIDED] BControlAreaOutOfRelevancy received: Transitioning to Cancelled state. " +
                        $"State: {CookControllerAssistant.State}");
                    CookControllerAssistant.CurSetupStateResult.UpdateFinishedChanged(finished: false);
                    await ApplyHobStateChange(HobControl.CookingState.Cancelled);
                }
                else
                {
                    // Normal processing when not cancelled
                    // Just update finished state for tracking
                    CookControllerAssistant.CurSetupStateResult.UpdateHotPlateRunning(message);
                    CookControllerAssistant.CurSetupStateResult.UpdateFinishedChanged();
                }
                
                // Notify UI zones display changed (existing behavior)
                NotifyActiveCooktopChange();
            }
            catch (Exception ex)
            {
                Logger.Error($"OnStatusMessageReceived {ex} thrown.");
                AppCenterAnalytics.TrackException(ex);
            }
        }

        // Called when the Bluetooth adapter's state changes
        // We have to check for the state to be able to refresh the current device list
        private void OnAdapterStateChanged(object sender, BluetoothAdapterState state)
        {
            Logger.Debug($"BluetoothAdapter state changed to {state}");
            if (state == BluetoothAdapterState.PoweredOn && InHobSetup)
            {
                Logger.Debug("BluetoothAdapter state is PoweredOn and setup in background");
                _hobService.StartSearchingForDevices();
                return;
            }

            if (state == BluetoothAdapterState.PoweredOff)
            {
                if (IsCooking)
                {
                    Logger.Debug("BluetoothAdapter state off stopping cooking");
                    StopMyCooktop();
                    return;
                }

                if (CheckGuidedPot)
                {
                    Logger.Debug("BluetoothAdapter state off stopping search");
                    _hobService.StopSearchingForDevices();
                }
            }
        }

        private void StartConnectionTimeoutDetection()
        {
            _timeoutCancelToken?.Cancel();
            _timeoutCancelToken?.Dispose();

            _timeoutCancelToken = new CancellationTokenSource();

            var cancelToken = _timeoutCancelToken;
            Task.Delay(TimeSpan.FromSeconds(ConnectionTimeoutSeconds), cancelToken.Token).ContinueWith(_ =>
            {
                if (cancelToken.IsCancellationRequested) return;

                if (SetupConnectionState == CookControllerInstruction.CookSetupState.TryToConnect)
                {
                    Logger.Debug("Start setup connection problem, can not connect over bluetooth in time...");
                    AppCenterAnalytics.TrackEvent(@"GuidedCookingBluetoothConnectionTimeout");
                    HandleNextSetupState();
                }
            }, cancelToken.Token);
        }

        private void StartConnectionSetup()
        {
            if (Busy)
            {
                return;
            }

            Busy = true;
            CookControllerAssistant.CurSetupStateResult.ResetSetupState();
            var setup = CookSetupStateFactory.BeginSetupConnection(CookControllerInstructions.CookSetupStateInfo);

            if (setup.DeviceEstablishment)
            {
                Device = Device.TryToConnectDevice(true);
                _hobService.Device = Device;
                _hobService.ConnectToDevice(Device);
                Logger.Debug(@"Successfully connected to Device");
            }

            if (setup.TryToConnect > 0)
            {
                HobServicesState = @"Connect".GetAllDescriptions();
                _hobService.InitializeAndLookForDevices();
                return;
            }

            SetupConnectionState = CookControllerInstruction.CookSetupState.ConnectionProblem;
            HobServicesState = @"ConnectionError".GetAllDescriptions();

            CheckClearErrorDialog();

            // Show dialog and capture reference to close it later
            _bluetoothOffDialog = DialogProvider.ShowProvider.ShowBluetoothOff();

            void OnDismiss(object sender, bool e)
            {
                // Clear the bluetooth error dialog when dismissed
                _bluetoothOffDialog = null;

                if (StartScreenViewModel.StartCooktopSetupCancelCommand.CanExecute(null))
                {
                    StartScreenViewModel.StartCooktopSetupCancelCommand.Execute(null);
                }
                else
                {
                    CancelSetup();
                    ShowHobErrorMessage(Resources.Localizations.Get(@"GuidedCooking_ConnectionProblemTroubleShooting"));
                }

                StartScreenViewModel.DismissBluetoothDialog -= OnDismiss;
                StartScreenViewModel.CancelBluetoothDialog -= OnCancel;
            }

            void OnCancel(object sender, EventArgs e)
            {
                _bluetoothOffDialog?.HideDialog();
                _bluetoothOffDialog = null;

                CancelSetup();
                ShowHobErrorMessage(Resources.Localizations.Get(@"GuidedCooking_ConnectionProblemTroubleShooting"));
                StartScreenViewModel.CancelBluetoothDialog -= OnCancel;
                StartScreenViewModel.DismissBluetoothDialog -= OnDismiss;
            }

            StartScreenViewModel.DismissBluetoothDialog += OnDismiss;
            StartScreenViewModel.CancelBluetoothDialog += OnCancel;
        }

        // Marks a zone as off when the hob reports AreaOff for its control area while cooking.
        private void CheckZoneOff(ControlAreaStatus status)
        {
            if (status.CurrentSetting != ControlAreaStatus.Setting.AreaOff || !IsCooking)
            {
                return;
            }

            var mainZone = AssignedCooktop.GetMainZone();
            if (mainZone != null && mainZone.ControlArea == status.AreaName)
            {
                mainZone.IsOff = true;
                return;
            }

            var additionalZone = AssignedCooktop.Zones?.FirstOrDefault(z => z.ControlArea == status.AreaName);
            if (additionalZone != null)
            {
                additionalZone.IsOff = true;
            }
        }

        public static void UpdateNonGuidedZones(BaseCooktop cooktop, ControlAreaStatus areaStatus)
        {
            if (!areaStatus.IsSet(ControlAreaStatus.Flag.HaveMainArea))
            {
                return;
            }

            var mainZone = cooktop.GetMainZone();
            if (mainZone == null || areaStatus.AreaName != mainZone.ControlArea)
            {
                return;
            }

            StartScreenViewModel.ViewModel.SetCurrentTemp(mainZone.CurrentTemp);
            StartScreenViewModel.ViewModel.SetTargetTemp(mainZone.TargetTemp);
            StartScreenViewModel.ViewModel.SetOffTimer(mainZone.OffTimer);
            StartScreenViewModel.ViewModel.ActualStepId = mainZone.ActualStepId;
            StartScreenViewModel.ViewModel.StepCount = mainZone.StepCount;
        }

public bool? IsInterrupted
        {
            get
            {
                if (!WasInterrupted || CookControllerAssistant.State == HobControl.CookingState.Cancelled)
                {
                    return null;
                }

                var state = !IsInBackground && _temporaryStateToken != null && !_temporaryStateToken.IsCancellationRequested
                    ? _temporaryStateToken.Token.WaitHandle.WaitOne(TimeSpan.FromSeconds(5))
                    : true;

                if (_temporaryStateToken != null)
                {
                    _temporaryStateToken.Dispose();
                }

                _temporaryStateToken = new CancellationTokenSource();
                if (!state)
                {
                    CookControllerAssistant.NotifyChangeToCook();
                }

                return state;
            }
        }

        public async void Initialize()
        {
            try
            {
                if (_disposing)
                {
                    return;
                }

                if (AssignedCooktop != _hobService.AssignedCooktop)
                {
                    return;
                }

                if (!InHobSetup)
                {
                    return;
                }

                SetLevel(100);
                Settings.AddOrUpdateValue(SETTING_KEY_LEVEL, 100);

                if (Device != null)
                {
                    _hobService.ConnectToDevice(Device);
                    Logger.Debug(@"Successfully connected to Device");
                }
                else
                {
                    _hobService.InitializeAndLookForDevices();
                }

                AddAdapterStateChangedHandler(OnAdapterStateChanged);

                StartConnectionTimeoutDetection();
                await CookControllerAssistant.Initialize();
            }
            catch (Exception e)
            {
                AppCenterAnalytics.TrackException(e);
                Logger.Error(e);
                CheckClearErrorDialog();
                ShowHobErrorMessage(Resources.Localizations.Get(@"GuidedCooking_InitializeProblem"));
            }
        }

        public async void SetLevel(ushort level)
        {
            if (level > 50)
            {
                await LevelOverFiftyDialog.ShowLevelOverFiftyDialog(this);
            }

            if (IsCooking)
            {
                SetTemporaryLevel(level);
            }
            else
            {
                Logger.Debug($"*** SetGuidedLevel({level})");
                GuidedLevel = level;
                _hobService.SetSensorLevel(level);
            }
            OnPropertyChanged(nameof(GuidedLevel));
        }

        public bool IsAtOnePercent => CurGuidedTemperature == 1;

        public override async void OnDidSelectZone(Zone zone)
        {
            base.OnDidSelectZone(zone);

            if (Device == null)
            {
                return;
            }

            InCookCycleSetup = false;

            ManualModeRequested?.Invoke(this, EventArgs.Empty);

            // Cancel any setup transition that is in progress
            // This is desirable if a zone is selected while a setup transition is in progress which may already cause issues later
            CookControllerAssistant.CancelSetupTransition();

            _hobService.AssignedCooktop.Zones.Remove(zone);
            _hobControl.UnactivateUsedZones();

            // Dispose all other views, it might spawn dialogs we aren't aware of as we are switching views now
            DisposeViews();

            var page = new CookingAssistantVM(new ManualCooktop(_startScreenViewModel.ViewModel), zone.Position);
            _startScreenViewModel.CooktopViewModel = page;
            _startScreenViewModel.ViewModel.SetupCancelled = true;
            
            page.InitializeHobState();

            _startScreenViewModel.ListViewModel.RemoveCooktop(this);

            var devicePartNumber = Device.DevicePartNumber.ToString();

            // Move device to the end of LastSetup1 to LastSetup3 list and persist it
            var setupManager = CooktopSetupManager.Instance;
            if (setupManager.LastSetup1List.Remove(devicePartNumber))
                setupManager.LastSetup1List.Add(devicePartNumber);
            if (setupManager.LastSetup2List.Remove(devicePartNumber))
                setupManager.LastSetup2List.Add(devicePartNumber);
            if (setupManager.LastSetup3List.Remove(devicePartNumber))
                setupManager.LastSetup3List.Add(devicePartNumber);
            setupManager.PersistList(setupManager.LastSetup1FileName, setupManager.LastSetup1List);
            setupManager.PersistList(setupManager.LastSetup2FileName, setupManager.LastSetup2List);
            setupManager.PersistList(setupManager.LastSetup3FileName, setupManager.LastSetup3List);
        }

        protected override void ChooseControlArea()
        {
            var mainZone = AssignedCooktop.GetMainZone();

            if (mainZone == null)
            {
                foreach (var zone in AssignedCooktop.Zones)
                {
                    if (zone.Power == 0)
                    {
                        continue;
                    }

                    if (mainZone == null || mainZone.Power < zone.Power)
                    {
                        mainZone = zone;
                    }
                }
            }

            _hobService.AssignedCooktop.SetMainZone(mainZone);

            Logger.Debug($"Zone to be used: {JsonConvert.SerializeObject(mainZone)}");
            AssignedCooktop.SaveGuidedCooktopModel();
        }

#endif
        public override async void OnNewControllerPowerLevelEvent(Power powerEvent)
        {
#if OTHER_COOKTOP_APP
            if (powerEvent == Power.On && InHobSetup)
            {
                StartNextState();

                string text;
                switch (CurrentInterruption)
                {
                    case HobControl.CookingState.HotPlate:
                        text = "GuidedCooking_OnCookTimeChanged_HotPlate";
                        break;
                    case HobControl.CookingState.PowerAdjust:
                    case HobControl.CookingState.Adjust:
                        text = "GuidedCooking_OnCookTimeChanged_PowerAdjust";
                        break;
                    default:
                        return;
                }

                Notify(NotificationType.User, Resources.Localizations.Get(text));
                return;
            }

#endif
            base.OnNewControllerPowerLevelEvent(powerEvent);
        }

#if OTHER_COOKTOP_APP
        public override async void OnGuidedCookingInterruptionNotificationClicked()
        {
            if (CurrentInterruption == HobControl.CookingState.PowerBreakdown)
            {
                Logger.Debug($"OnGuidedCookingInterruptionNotificationClicked, nothing to do, interruption text: {CurrentInterruption}");
                base.OnGuidedCookingInterruptionNotificationClicked();
                return;
            }

            _audioService.StopSound();
            var lastActiveZone = _hobService.AssignedCooktop.GetLastActiveZone();
            if (lastActiveZone != null)
            {
                await lastActiveZone.SendGuidedInstruction();
            }
            base.OnGuidedCookingInterruptionNotificationClicked();
        }

#endif
        public override void Dispose()
        {
            if (_disposing)
            {
                return;
            }

            _disposing = true;
            base.Dispose();
#if OTHER_COOKTOP_APP
            _interruptionDialog?.HideDialog();
            _userInterventionDialog?.HideDialog();
            _timeoutCancelToken?.Cancel();
            _timeoutCancelToken?.Dispose();
            _temporaryStateToken?.Cancel();

            // Dispose all zone animations to clean up event handlers
            foreach (var zone in AssignedCooktop.Zones)
            {
                if (zone.Animation != null)
                {
                    zone.Animation.Dispose();
                }
            }

            Logger.Debug("Dispose... RemoveHobControlEventHandlers");
#endif
            RemoveHobControlEventHandlers();
#if OTHER_COOKTOP_APP
            _timeoutCancelToken = null;
#endif
        }

#if OTHER_COOKTOP_APP
        // Called from views who want to know the current state
        protected CookControllerAssistant CookControllerAssistant => IsCooking ? AssignedCooktop.CookControllerAssistant : _hobService.AssignedCooktop.CookControllerAssistant;

        protected bool IsCooking => AssignedCooktop.State != CookingAssistantState.Disabled;
        protected bool InHobSetup => CheckGuidedPot;
        protected CookControllerInstructions CookControllerInstructions => CookControllerAssistant.CookControllerInstructions;

        private bool WasInterrupted => CurrentInterruption != HobControl.CookingState.Off && CurrentInterruption != HobControl.CookingState.Cancelled;

        private async void HandleRunning()
        {
            if(_startScreenViewModel.IsCooking && DeviceManagement.IsActiveDevice(Device.BluetoothAddress))
            {
                CookControllerAssistant.MarkDirty();
                StartCountdownTimer("HandleRunning");
            }

            if (InHobSetup)
            {
                // Populate ControlAreaStatus notification handlers with available data
                SetupConnectionState = CookControllerInstruction.CookSetupState.CheckZones;
                CookControllerAssistant.CurSetupStateResult.UpdateSetupState(SetupConnectionState);
                NotifyActiveCooktopChange();

                // Signal UI and reload all zones
                GuidedCookingSetupTimeout?.Invoke(this, Name);

                // Initialise animations that aren't set up yet, should not be necessary
                foreach (var zone in AssignedCooktop.Zones)
                {
                    if (!zone.IsAnimationInitialized)
                    {
                        zone.CheckAnimation();
                    }
                }

                NotifyActiveCooktopChange();

                if (String.IsNullOrEmpty(Device.Name))
                {
                    Device.Name = Device.DevicePartNumber;
                }
                StartNextState();
                return;
            }

            if (_audioService != null)
            {
                await _audioService.ResetAudio();
            }

            CancelTimeoutToken();
        }

        private void PlaySound()
        {
            // Queue non-cancellable completion notification
            Notify(NotificationType.HobInfo, Localizations.Get(@"CookingAssistent_CountdownFinished"));
        }

        private void Cancel(bool close = false)
        {
            SetStartStepChange();
            StopCountdownTimer();

            if (!close)
            {
                AssignedCooktop.CookControllerAssistant.CurSetupStateResult.LastInterruption = HobControl.CookingState.Cancelled;
            }
        }

        private void ShowInterruptionDialog(HobControl.CookingState newState)
        {
            if (_userInterventionDialog != null)
            {
                if(_userInterventionDialog.IsOpen()) _userInterventionDialog.HideDialog();
                _userInterventionDialog = null;
            }

            var text = CookControllerAssistant.InterruptionCause();

            if (text == null)
            {
                return;
            }

            AppCenterAnalytics.TrackEvent(@"GuidedCookingInterruption", new System.Collections.Generic.Dictionary<string, string>
            {
                { "InterruptionCause", text.ToString() }
            });

            if (_interruptionDialog != null)
            {
                if(_interruptionDialog.IsOpen()) _interruptionDialog.HideDialog();
                _interruptionDialog = null;
            }            

            Logger.Debug($"Interruption dialog,main {IsMainCooktop}");
            var localizedString = Resources.Localizations.Get(text);
            if (IsMainCooktop)
            {
                PlaySound();
                Cancel();
                StartScreenViewModel.ViewModel.ConnectedTileSelectedCommand.Execute(this);
                _interruptionDialog = DialogProvider.ShowProvider.ShowDialogWithRightButton(this,
                    Resources.Localizations.Get(@"CookingAssistent_Cancelled"), localizedString,
                    Resources.Localizations.Get(@"General_Ok"), (() =>
                    {
                        CookControllerAssistant.CurSetupStateResult.InterruptionAcknowledged = true;
                        CookControllerAssistant.ResetAndSendInstructions();
                    }));
            }
            else
            {
                ShowUserInterventionDialog(text);
            }

            if (newState == HobControl.CookingState.Cancelled)
            {
                AssignedCooktop.CookControllerAssistant.CurSetupStateResult.InterruptionAcknowledged = false;
            }            
        }

        private void ShowCountDownOverDialog()
        {
            if (!IsInBackground)
            {
                if (IsMainCooktop)
                {
                    _interruptionDialog = DialogProvider.ShowProvider.ShowDialog(this, Localizations.Get(@"CookingAssistent_Cancelled"),
                        Localizations.Get(@"CookingAssistent_CountdownFinished"));
                }
                else
                {
                    _userInterventionDialog = DialogProvider.ShowDialogWithRightButton(this, StartScreenViewModel.TileHeader + Resources.Localizations.Get(@"CookingAssistent_CountdownFinished"),
                        Localizations.Get(@"DeviceInformation_CountdownFinished"), Resources.Localizations.Get(@"General_Ok"), () => { _userInterventionDialog = null; }, @"", () => { _userInterventionDialog = null; });
                }
            }
        }

        private async void HandleCancelled()
        {
            await AssignedCooktop.CookControllerAssistant
                .SendGuidedInstructionToHob(@"OnCancelledStateChanged");

            if(IsInBackground)
            {
                await CookControllerAssistant.RestartWhenPotIsBack();
            }

            Notify(NotificationType.User, Localizations.Get(@"GuidedCooking_ErrorNotification"));
        }

        private void ShowUserInterventionDialog(string text)
        {
            if (_userInterventionDialog != null)
            {
                if(_userInterventionDialog.IsOpen()) _userInterventionDialog.HideDialog();
                _userInterventionDialog = null;
            }

            var localizedString = Resources.Localizations.Get(text);
            _userInterventionDialog = IsMainCooktop
                ?
                // There is a problem, reset required
                DialogProvider.ShowProvider.ShowDialogWithRightButton(this, Resources.Localizations.Get(@"CookingAssistent_Cancelled"),
                    localizedString, Resources.Localizations.Get(@"General_Ok"), (() =>
                    {
                        CookControllerAssistant.CurSetupStateResult.InterruptionAcknowledged = true;
                        CookControllerAssistant.ResetAndSendInstructions();
                        _userInterventionDialog = null;
                    }), NotificationSound.Ongoing) // Additional cooktops
                : DialogProvider.ShowDialogWithLeftRightButton(this, StartScreenViewModel.TileHeader + Resources.Localizations.Get(@"DeviceInformation_ProblemTitle"),
                        localizedString,
                        Resources.Localizations.Get(@"General_Ok"), (() =>
                        {
                            OnUserInterventionDecision(true);
                        }),
                         Resources.Localizations.Get(@"CookingVM_AbortButton_DialogCancel"), (() =>
                         {
                             OnUserInterventionDecision(false);
                         }), @"", () => { _userInterventionDialog = null; AssignedCooktop.CookControllerAssistant.CurSetupStateResult.InterruptionAcknowledged = false; });
        }

        private void OnUserInterventionDecision(bool proceed)
        {
            AssignedCooktop.ComfortControl.BackgroundTrace.Log($"OnUserInterventionDecision: {proceed}");
            CookControllerAssistant.CurSetupStateResult.InterruptionAcknowledged = proceed;

            if(proceed)
            {
                CookControllerAssistant.ResetAndSendInstructions();
            }
            else
            {
                HandleCancelled();
            }

            _userInterventionDialog = null;
        }
#endif
    }
}
