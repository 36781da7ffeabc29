/*
 * Runs a sampled cooking controller. Each temperature sample enters through
 * ControlLoopSupervision, and ControlLoop then updates time and temperature, fits the temperature
 * curve, derives gradients, steps the state machine, checks for faults and publishes remaining
 * times and progress. The state machine leads from Init and Ready through Heating, low-power PID
 * control, optional soft cooking with residual heat and steaming to CookingEnd, with Pause,
 * OffTheStove and Offline as side states that remember where to return. Power is handled as stove
 * levels derived from the stove settings and food amount, and every change reaches listeners
 * through events raised with shell as sender. State lives in shared groups (cState, cTemp, cTime,
 * cGrad, cPow, cParam, eH, mess) and constant groups filled by InitConstants, so SetProcessData
 * must come before StartControl, whose Init reads the process data.
 */
namespace ComfortControl
{
    #region imports

    using System;

    #endregion

    public class ComfortCore : Comfort, ICore
    {
        // Notification Delegates
        public static string VERSION_STRING = "1.0.0.0";

        /// <summary>
        /// Constant groups: timeConst, tempConst, gradConst, factorConst, pidConst, powerConst,
        /// connection and lseConst get their values in InitConstants, so methods that read them
        /// before Init see whatever values they held before.
        /// </summary>
        public Times timeConst;
        public TempThresholds tempConst;
        public ErrorDetection misfDetection;
        public Gradients gradConst;
        public Factors factorConst;
        public CountLimits countConst;
        public PID_Parameters pidConst;
        public PowLevels powerConst;
        public Bluetooth connection;
        public LseSettings lseConst;
        /// <summary>
        /// Runtime groups shared by all methods: state flags and snapshots, temperatures, times,
        /// gradients, PID terms, counters and power levels. Methods read and write them in place
        /// instead of passing values to each other.
        /// </summary>
        public ControlState cState;
        public ControlTemperatures cTemp;
        public ControlTime cTime;
        public ControlGradients cGrad;
        public ErrHandling eH;
        public ControlMessages mess;
        public ControlProcess cProc;
        public ControlParameters cParam;
        public ControlParameters heatControl;
        public ControlCounters cCount;
        public ControlPowerLevels cPow;
        public WaveVar wv;

        /// <summary>
        /// Every event below is raised with shell as the sender; the null-conditional invoke skips
        /// raising when nothing is subscribed.
        /// </summary>
        public override event OrdinaryMessageEventHandler OrdinaryMessageNotification;
        public override event PowerRequestNotificationEventHandler PowerRequestNotification;
        public override event GenericMessageEventHandler ErrorMessageNotification;
        public override event ConnectionMessageEventHandler ConnectionMessageNotification;
        public override event TimeNotificationEventHandler CookTimeNotification;
        public override event TimeNotificationEventHandler TotalTimeNotification;
        public override event TimeNotificationEventHandler HeatUpTimeNotification;
        public override event TimeNotificationEventHandler SteamTimeNotification;
        public override event TimeNotificationEventHandler NextInteractionTimeNotification;
        public override event PercentNotificationEventHandler PercentNotification;
        public override event TemperatureNotificationEventHandler TemperatureNotification;
        public override event ControlStateNotificationEventHandler ControlStateNotification;
        public override event ControlStartedEventHandler ControlStartedNotification;
        public override event DebugMessageEventHandler DebugInfoNotification;

        // Notification Functions
        public override void NotifyOrdinaryMessage(OrdinaryMessageEventArgs ea)
        {
            // Kept so GoOffline can save it and GoOnline can show the same message again once the
            // link is back.
            mess.ordinaryMessageNotified = ea;
            OrdinaryMessageNotification?.Invoke(shell, ea);
        }

        public override void NotifyPowerLevelRequest()
        {
            // The args are built from currentPowerLevel, so ChangePowerLevel must update that
            // field before calling here. They are also kept in mess.powerMessage, which
            // ChangePowerLevel checks before skipping an unchanged level.
            mess.powerMessage = shell.CreatePowerNotificationEventArgs(cPow.currentPowerLevel);
            PowerRequestNotification?.Invoke(shell, mess.powerMessage);
        }

        public override void NotifyErrorMessage(int errorID)
        {
            mess.errorNotified = errorID;
            // the time into the run at which the error was found
            ErrorMessageNotification?.Invoke(shell, new GenericMessageEventArgs { MessageID = errorID, TimeInfo = (int)Math.Round(cTime.time - startTime_s) });
        }

        public override void NotifyConnectionMessage(GenericMessageEventArgs ea)
        {
            mess.connectionMessageNotified = ea;
            ConnectionMessageNotification?.Invoke(shell, ea);
        }

        public override void NotifyCookTime(int time_sec)
        {
            // A repeat of the last value sent is dropped, so TimeManagement can call this every
            // sample and listeners hear only changes; the same guard is used by the total,
            // heat-up, steam, interaction, percent and state notifications below.
            if (mess.cookTimeNotified == time_sec)
            {
                return;
            }
            mess.cookTimeNotified = time_sec;
            CookTimeNotification?.Invoke(shell, new TimeNotificationEventArgs { Time_sec = time_sec });
        }

        public override void NotifyTotalTime(int time_sec)
        {
            if (mess.totTimeNotified == time_sec)
            {
                return;
            }
            mess.totTimeNotified = time_sec;
            TotalTimeNotification?.Invoke(shell, new TimeNotificationEventArgs { Time_sec = time_sec });
        }

        public override void NotifyHeatUpTime(int time_sec)
        {
            if (mess.heatTimeNotified == time_sec)
            {
                return;
            }
            mess.heatTimeNotified = time_sec;
            HeatUpTimeNotification?.Invoke(shell, new TimeNotificationEventArgs { Time_sec = time_sec });
        }

        public override void NotifySteamTime(int time_sec)
        {
            if (mess.steamTimeNotified == time_sec)
            {
                return;
            }
            mess.steamTimeNotified = time_sec;
            SteamTimeNotification?.Invoke(shell, new TimeNotificationEventArgs { Time_sec = time_sec });
        }

        public override void NotifyNextInteractionTime(int time_sec)
        {
            if (mess.interactionTimeNotified == time_sec)
            {
                return;
            }
            mess.interactionTimeNotified = time_sec;
            NextInteractionTimeNotification?.Invoke(shell, new TimeNotificationEventArgs { Time_sec = time_sec });
        }

        public override void NotifyPercent(int percent)
        {
            if (mess.percentNotified == percent)
            {
                return;
            }
            mess.percentNotified = percent;
            PercentNotification?.Invoke(shell, new PercentNotificationEventArgs { Percent = percent });
        }

        public override void NotifyState(DM_State state)
        {
            if (mess.stateNotified == state)
            {
                return;
            }
            mess.stateNotified = state;
            ControlStateNotification?.Invoke(shell, new ControlStateNotificationEventArgs { State = state });
        }

        public override void NotifyTemperature(double temperature)
        {
            // Unlike the time, percent and state notifications, the temperature is sent on every
            // sample, repeated values included.
            mess.tempNotified = (float)temperature;
            TemperatureNotification?.Invoke(shell, new TemperatureNotificationEventArgs { Temperature = (float)temperature });
        }

        public override void NotifyStart()
        {
            ControlStartedNotification?.Invoke(shell, EventArgs.Empty);
        }

        public override void NotifyDebugInfo()
        {
            DebugInfoNotification?.Invoke(shell, new DebugMessageEventArgs { Message = mess.DebugInfo });
        }

        ///////////////////////// Power Management /////////////////////////////

        public override void CalculatePowerLevels()
        {
            // Derives all named levels from the stove's level count. Example with 9 levels and the
            // factors from InitConstants: step round(0.9) = 1, medium round(4.5) = 4 (Math.Round
            // rounds halves to even), reduced round(1.8) = 2, low round(2.7) = 3, heat 9; with a
            // boost stove and a food amount of at least 67, boost and heat both become 10.
            StoveSettings sts = cProc.myStoveSettings;
            // Missing settings or a level count of zero or less fall back to 9 levels.
            int levels = sts != null && sts.PowerLevels > 0 ? sts.PowerLevels : 9;
            cPow.powerLevels = levels;
            cPow.powerLevelMax = levels;
            cPow.powerLevelOffStove = 0;
            // Boost is one level above the top only when the stove has it; otherwise it equals the
            // top, so ChangePowerLevel's upper clamp is then the top level.
            cPow.powerLevelBoost = sts != null && sts.HasBoost ? levels + 1 : levels;
            // Math.Max(1, …) keeps these levels from rounding to 0, which is the off level.
            cPow.powerLevelStep = Math.Max(1, (int)Math.Round(levels * powerConst.FACTOR_POWER_STEP));
            cPow.powerLevelMed = Math.Max(1, (int)Math.Round(levels * powerConst.FACTOR_POWER_MED));
            cPow.powerLevelReduced = Math.Max(1, (int)Math.Round(levels * powerConst.FACTOR_POWER_REDUCED));
            // Must follow the assignment of powerLevelMax, which ComputePowerLevelLow reads.
            shell.ComputePowerLevelLow();
            cPow.powerLevelHeat = shell.UseBoost() ? cPow.powerLevelBoost : (int)Math.Round(levels * powerConst.FACTOR_POWER_FULL);
            // One information entry per level from 0 through powerLevelBoost inclusive, hence
            // boost + 1 entries: 10 for 9 levels without boost.
            cPow.powerLevelInfo = new PowerLevelInfoCollection<PowerLevelInformation>(cPow.powerLevelBoost + 1);
            for (int level = 0; level <= cPow.powerLevelBoost; level++)
            {
                cPow.powerLevelInfo[level] = new PowerLevelInformation();
            }
        }

        public override void ComputePowerLevelLow()
        {
            // Example with 9 levels: round(9 × 0.3) = round(2.7) = 3; never below 1.
            cPow.powerLevelLow = Math.Max(1, (int)Math.Round(cPow.powerLevelMax * powerConst.FACTOR_POWER_LOW));
        }

        public override void ChangePowerLevel(int newPowerLevel)
        {
            // Clamped between the off level and powerLevelBoost: with boost 10, a request of 12
            // becomes 10 and -1 becomes 0.
            int level = Math.Max(cPow.powerLevelOffStove, Math.Min(cPow.powerLevelBoost, newPowerLevel));
            // The request is always recorded, even when nothing is sent, so GoOnline and
            // OnPotOnCooktopChanged can send it again later.
            cPow.requestedPowerLevel = level;
            // An unchanged level is skipped only once a power message exists; while
            // mess.powerMessage is null the request is sent even for the same level.
            if (level == cPow.currentPowerLevel && mess.powerMessage != null)
            {
                return;
            }
            cPow.previousPowerLevel = cPow.currentPowerLevel;
            cPow.currentPowerLevel = level;
            // Marks the change time; ExtendedPIDControl waits TIME_NEW_POWER_DELAY seconds from
            // this point before it may change the level again.
            cState.snapshots.powerLevelChange = new TemperaturePoint(cTemp.currentTemp, cTime.time);
            shell.NotifyPowerLevelRequest();
        }

        //////////////////////////// Control /////////////////////////////////

        /*!
         * Set the PID parameters
         */
        public override void SetPIDParameters()
        {
            // Big pieces use their own gain set; missing process data counts as not big.
            bool big = cProc.cookProcessData != null && cProc.cookProcessData.Foodkind == FoodKind.big_pieces;
            cParam.kP = big ? pidConst.CONTROL_PARAM_P_BIG : pidConst.CONTROL_PARAM_P;
            cParam.kI = big ? pidConst.CONTROL_PARAM_I_BIG : pidConst.CONTROL_PARAM_I;
            cParam.kD = big ? pidConst.CONTROL_PARAM_D_BIG : pidConst.CONTROL_PARAM_D;
            cParam.iSaturationPos = big ? pidConst.SATURATION_LIMIT_I_BIG : pidConst.SATURATION_LIMIT_I;
            // The integral may not go below 0 %, so PIDControl's clamp never lets it pull the
            // output negative.
            cParam.iSaturationNeg = 0;
            // the integral starts at the power that holds the food at the cook temperature
            cParam.unsaturatedI = shell.CalculatePowerPercentByLevel(cPow.powerLevelMed);
            cParam.saturatedI = cParam.unsaturatedI;
        }

        public override void SteamGradientAverage()
        {
        }

        ///////////////////////////// User Feedback ////////////////////////////

        public override void ClearDisplayedCommand()
        {
        }

        public override void DisplayNewMessage()
        {
        }

        ////////////////////////// Misfunctions /////////////////////////////

        public override void CheckTempCurve(double _temp, double _grad, double _2ndDeriv)
        {
        }

        public override void CalculateMisfunctionTolerance()
        {
        }

        public override void MisfunctionManager()
        {
            // Runs once per sample after the state machine. The overboil check only leaves an
            // error code, and ErrorHandler acts on it in the same sample because it runs last.
            shell.MisfMan_CheckPotOnStove();
            shell.MisfMan_CheckHeatingOn();
            shell.MisfMan_CheckOverboil();
            shell.ErrorHandler();
        }

        public override void MisfMan_CheckPotOnStove()
        {
            // Fires only while the pot-removed flag from OnPotOnCooktopChanged is set and the run
            // is neither already off the stove nor ended, so it acts once per removal.
            if (eH.potRemovedFlag && cState.state != DM_State.OffTheStove && cState.state != DM_State.CookingEnd)
            {
                // Saved so OnPotOnCooktopChanged can return to it; ChangeState leaves oldState
                // untouched while leaving OffTheStove, so the saved state survives.
                cState.oldState = cState.state;
                ChangeState(DM_State.OffTheStove);
                shell.ChangePowerLevel(cPow.powerLevelOffStove);
                shell.NotifyOrdinaryMessage(shell.CreateOrdinaryMessageEventArgs(UserMessages.BackOnStove, true, false));
            }
        }

        public override void MisfMan_ClearSolvedError()
        {
        }

        public override void MisfMan_CheckValveClosure()
        {
        }

        public override void MisfMan_CheckOverboil()
        {
            // temperature far above anything the cooking process allows: stop the heating
            if (cTemp.currentTemp > tempConst.TEMP_MAX_ABSOLUTE && !eH.errorProcessingFlag)
            {
                // With TEMP_MAX_ABSOLUTE at 135, a reading of 136 °C sets the overboil code,
                // unless an error is already being handled.
                eH.errToHandle = (int)Errorcodes.OVERBOIL;
            }
        }

        public override void MisfMan_CheckOpening()
        {
        }

        public override void MisfMan_CheckStagnation()
        {
        }

        public override void MisfMan_CheckDryStart()
        {
        }

        public override void MisfMan_CheckStoveConnection()
        {
        }

        public override void MisfMan_CheckHeatingOn()
        {
            // Checked only while heating, and at most once until ButtonPressed in Heating clears
            // heatWarningTriggered.
            if (cState.state != DM_State.Heating || cState.heatWarningTriggered)
            {
                return;
            }
            // the temperature must rise in time after the start, or after the user confirmed the heating
            double heatingSince = cState.heatingConfirmed ? cState.snapshots.heatingConfirmed.Time : startTime_s;
            // Example with the constants from InitConstants: more than 240 s after the reference
            // point, a gradient below 0.02 K/s triggers the warning.
            if (cTime.time - heatingSince > timeConst.TIME_TURN_ON_TEMP_RISE && cGrad.currentGrad < gradConst.GRAD_THRESHOLD_START_HEAT)
            {
                // no temperature rise: ask the user to switch on the stove again
                cState.heatWarningTriggered = true;
                shell.NotifyOrdinaryMessage(shell.CreateOrdinaryMessageEventArgs(UserMessages.TurnOn, true, true, cPow.powerLevelHeat));
            }
        }

        /// <summary>
        /// Generating fake temperature and gradient values in the case Lid has been opened
        /// </summary>
        public override void FakeTempValues_LidOpen()
        {
        }

        /// <summary>
        /// Generating faketemperature and gradients while in heating mode, but current temp
        /// is below minimum 35°C and gradient is negativ -> we assume a temp sensor error.
        /// </summary>
        public override void FakeTempValues_Heating()
        {
        }

        public override void ErrorHandler()
        {
            // Nothing to do without a pending code, and no second error is taken while one is
            // being processed; ExitPause clears both fields.
            if (eH.errToHandle == 0 || eH.errorProcessingFlag)
            {
                return;
            }
            // Codes are OR-ed into detectedErrors, so it gathers every error code seen during the
            // run as bits.
            eH.detectedErrors |= eH.errToHandle;
            eH.errorProcessingFlag = true;
            cState.snapshots.errorDetection = new TemperaturePoint(cTemp.currentTemp, cTime.time);
            shell.NotifyErrorMessage(eH.errToHandle);
            // EnterPause switches the stove off and remembers the state to return to.
            shell.EnterPause();
        }

        //////////////////////// Time Management /////////////////////////////

        public override void TimeManagement()
        {
            // Runs at the end of every sample. Heat-up time counts only before cooking; the total
            // remaining time is zero once cooking has ended.
            DM_State state = cState.state;
            bool beforeCooking = state == DM_State.Init || state == DM_State.Ready || state == DM_State.Heating;
            cTime.remainingHeatTime = beforeCooking ? shell.EstimateHeatingTime().TotalSeconds : 0;
            cTime.estimatedRemainingHeatTime = cTime.remainingHeatTime;
            cTime.estimatedRemainingProcessTime = state == DM_State.CookingEnd ? 0 : shell.EstimateTotalCookTime().TotalSeconds;

            shell.NotifyHeatUpTime((int)Math.Round(cTime.remainingHeatTime));
            shell.NotifyCookTime((int)Math.Round(cTime.remainingCookTime));
            shell.NotifyTotalTime((int)Math.Round(cTime.estimatedRemainingProcessTime));
            // Before cooking the next user interaction is the end of heating, afterwards the end
            // of the cooking time.
            shell.NotifyNextInteractionTime((int)Math.Round(beforeCooking ? cTime.remainingHeatTime : cTime.remainingCookTime));

            // progress: elapsed part of the whole process, never going back
            double elapsed = cTime.time - startTime_s;
            // Example: 600 s elapsed and 1800 s remaining give 100 × 600 / 2400 = 25 %.
            // Math.Max(1.0, …) avoids a division by zero on the first sample, where both terms can
            // be 0.
            int percent = state == DM_State.CookingEnd ? 100
                : (int)(100 * elapsed / Math.Max(1.0, elapsed + cTime.estimatedRemainingProcessTime));
            // Held at 99 or less until CookingEnd, so a low estimate of the remaining time never
            // shows a finished process.
            cState.percentEstimation = Math.Min(percent, state == DM_State.CookingEnd ? 100 : 99);
            cState.percentMaximum = Math.Max(cState.percentMaximum, cState.percentEstimation);
            shell.NotifyPercent(cState.percentMaximum);
        }

        public override void TurnOffManagement(double time2turnOff)
        {
            // A positive remaining time means cooking is not over; callers pass the remaining cook
            // time or 0.
            if (time2turnOff > 0)
            {
                return;
            }
            double softCook = cProc.cookProcessData.SoftCookTime.TotalSeconds;
            // Soft cooking with residual heat runs at most once: PowerOffEnter sets
            // beenAtStateOff, and when the simmer time runs out this method is called again and
            // goes on to steaming or the end.
            if (softCook > 0 && !cState.beenAtStateOff)
            {
                cTime.remainingSimmerTime = softCook;
                ChangeState(DM_State.PowerOffEnter);
            }
            else if (cProc.cookProcessData.CoolingBehaviour != Cooling.passive)
            {
                // Any cooling other than passive ends through steaming; passive cooling goes
                // straight to CookingEnd.
                shell.GoToSteaming();
            }
            else
            {
                ChangeState(DM_State.CookingEnd);
            }
        }

        public override void GoToSteaming()
        {
            ChangeState(DM_State.SteamingEnter);
        }

        //////////////////////////// Pause ////////////////////////////

        public override void ExitPause()
        {
            // Only leaves a pause that is active; called from ButtonPressed in Pause and from
            // ErrorFeedback with SOLVED.
            if (cState.state != DM_State.Pause)
            {
                return;
            }
            // Clearing both error fields lets ErrorHandler take the next error again.
            eH.errorProcessingFlag = false;
            eH.errToHandle = 0;
            cState.snapshots.errorSolved = new TemperaturePoint(cTemp.currentTemp, cTime.time);
            // Returns to the state saved by EnterPause, so the state machine resumes where it
            // stopped.
            ChangeState(cState.stateBeforePause);
        }

        public override void EnterPause()
        {
            // A second pause is ignored, which keeps stateBeforePause from being overwritten with
            // Pause.
            if (cState.state == DM_State.Pause)
            {
                return;
            }
            cState.stateBeforePause = cState.state;
            cTemp.T_pause = cTemp.currentTemp;
            ChangeState(DM_State.Pause);
            shell.ChangePowerLevel(cPow.powerLevelOffStove);
            shell.NotifyOrdinaryMessage(shell.CreateOrdinaryMessageEventArgs(UserMessages.Pause, true, true));
        }

        //////////////////////////// Gradient ////////////////////////////

        public override void ComputeOverheatTemperature()
        {
            // Example: target 95 gives min(135, 95 + 5) = 100; the overshoot margin is 5 K and the
            // absolute cap 135 °C.
            cTemp.maxT = Math.Min(tempConst.TEMP_MAX_ABSOLUTE, cTemp.targetTemperature + tempConst.TEMP_OVERSHOOT_MAX);
        }

        public override void GradientControl()
        {
            // If the fit is not valid yet, currentGrad keeps the value of the previous sample.
            cGrad.prevGrad = cGrad.currentGrad;
            if (cState.LSE_Temperature.IsValid)
            {
                // gradientIsAvailable is set once a fit is valid; TotCookTime_estimateHeating uses
                // the measured gradient only after that.
                cGrad.currentGrad = cState.LSE_Temperature.Slope;
                cState.gradientIsAvailable = true;
            }
            cGrad.localGrad = cGrad.currentGrad;
            // First-order filter: a filtered value of 0.10 and a new gradient of 0.20 give 0.7 ×
            // 0.10 + 0.3 × 0.20 = 0.13.
            cGrad.filteredGrad = 0.7 * cGrad.filteredGrad + 0.3 * cGrad.currentGrad;
            if (cState.state == DM_State.Heating)
            {
                // During heating the peak gradient is kept and the filtered value is taken as the
                // mean heating gradient.
                cGrad.maxGrad = Math.Max(cGrad.maxGrad, cGrad.currentGrad);
                cGrad.meanHeatingGradient = cGrad.filteredGrad;
            }
        }

        public override void ValveDetection(int nPoints)
        {
        }

        public override void DetectBoilTemperature()
        {
        }

        public override void CalculateMainRampGrad()
        {
        }

        public override void TopPointDetection()
        {
        }

        public override void FootPointDetection()
        {
        }

        public override void ManageCookRatio()
        {
        }

        public override void ResetCookRatio()
        {
        }

        public override void SetDefaultGradients()
        {
        }

        //////////////////////// Boil Temperature /////////////////////////////

        public override void CalculateBoilTemperature()
        {
            CookProcessData cpd = cProc.cookProcessData;
            // Missing data or a pressure of zero or less fall back to 1013.25 mbar, the standard
            // sea-level pressure.
            double pressure = cpd != null && cpd.AirPressure_mbar > 0 ? cpd.AirPressure_mbar : 1013.25;
            if (cpd != null && cpd.HeightAboveSeaLevel_m > 0)
            {
                // barometric formula: pressure at the given height
                pressure *= Math.Exp(-cpd.HeightAboveSeaLevel_m / 8434.0);
            }
            // Linear in the pressure. For the height step, 1000 m gives 1013.25 × exp(-1000 /
            // 8434) ≈ 900 mbar.
            cTemp.boilTemp = (float)(Physics.OFFSET_PRESSURE_BOIL_TEMP + Physics.COEFF_PRESSURE_BOIL_TEMP * pressure);
        }

        public override void InitLSEObjects()
        {
            // Two estimators with the same settings: the first fits temperature over time and
            // yields the gradient, the second fits that gradient over time and yields the second
            // derivative (see AddTempCurveValue).
            cState.LSE_Temperature = new LeastSquareEstimator(lseConst.MIN_N_POINTS, lseConst.MAX_N_POINTS, lseConst.VARIANCE_RATIO, lseConst.NOISE_ACCEPTANCE, timeConst.SAMPLE_TIME);
            cState.LSE_Gradient = new LeastSquareEstimator(lseConst.MIN_N_POINTS, lseConst.MAX_N_POINTS, lseConst.VARIANCE_RATIO, lseConst.NOISE_ACCEPTANCE, timeConst.SAMPLE_TIME);
        }

        public override void ResetErrorCounters()
        {
            // Called from Init, so every run starts with no counted misfunctions and no offline
            // samples.
            cCount.misfStoveCount = 0;
            cCount.misfHeatCount = 0;
            cCount.misfStagnationCount = 0;
            cCount.misfLidOpenCount = 0;
            cCount.misfPotAwayCount = 0;
            cCount.misfOverboilCount = 0;
            cCount.countOfflineSamples = 0;
        }
        
        ////////////////////////// Back to Online/////////////////////////////

        public override void GoOffline()
        {
            // Saves what GoOnline needs to resume: state, temperature, allowed offline time and
            // the last message shown.
            cState.stateBeforeOffline = cState.state;
            cTemp.tempBeforeOffline = cTemp.currentTemp;
            // SM_ExecuteState_Offline counts missing samples from zero after this.
            cCount.countOfflineSamples = 0;
            // The allowed time depends on how hot the pot is now: 120 s near the target, otherwise
            // 300 s, with the constants from InitConstants.
            cTime.timeBeforeOffline = shell.GetAllowedOfflineTime(cTemp.currentTemp);
            mess.messageBeforeOffline = mess.ordinaryMessageNotified;
            ChangeState(DM_State.Offline);
            shell.NotifyConnectionMessage(shell.CreateConnectionMessageEventArgs(false, cTime.timeBeforeOffline));
        }
        
        public override void GoOnline(float newCorrectTemp)
        {
            // Clearing errorProcessingFlag also re-arms the offline timeout error for the next
            // outage.
            cCount.countOfflineSamples = 0;
            eH.errorProcessingFlag = false;
            // Returns to the state saved by GoOffline.
            ChangeState(cState.stateBeforeOffline);
            shell.NotifyConnectionMessage(shell.CreateConnectionMessageEventArgs(true));
            if (mess.messageBeforeOffline != null)
            {
                shell.NotifyOrdinaryMessage(mess.messageBeforeOffline); // the last message again, now that the signal is back
            }
            // When the level on the stove differs from the last request, the request is sent
            // again.
            if (cPow.currentPowerLevel != cPow.requestedPowerLevel)
            {
                shell.ChangePowerLevel(cPow.requestedPowerLevel);
            }
        }

        ///////////////////////////// Add Food //////////////////////////////

        public override void ComputeAddFoodTemperature()
        {
            // Example: target 95 and offset 10 give 85 °C, the temperature at which
            // SM_ExecuteState_Heating asks for the food when it goes into hot liquid.
            cTemp.addFoodTemperature = cTemp.targetTemperature - tempConst.TEMP_OFFSET_TARGET_ADD_FOOD;
        }

        public override void AdaptCookTempAndTime()
        {

        }

        /////////////////////////////// Parameter Settings ////////////////////////////

        public override int PowerLevels {
            get { return cPow.powerLevels; }
            set { cPow.powerLevels = value; }
        }

        public override bool IsRunning {
            get { return cState.isRunning; }
            set { cState.isRunning = value; }
        }

        public override StoveSettings MyStoveSettings
        {
            get { return cProc.myStoveSettings; }
            // Setting the stove also recalculates all power levels through SetStoveSettings.
            set { SetStoveSettings(value); }
        }

        public override void SetStoveSettings(StoveSettings sts)
        {
            cProc.myStoveSettings = sts;
            shell.CalculatePowerLevels();

        }

        public override void SetProcessData(CookProcessData cpd)
        {
            cProc.cookProcessData = cpd;
            // Keeps the user's cooling choice apart from the active one; SetCoolingBehaviour can
            // change the active value without touching it.
            cProc.coolingBehaviourUserSelection = cpd.CoolingBehaviour;
            // pot of the size: its volume in litres, 18 or 22 cm diameter
            float radius = cpd.Potsize == PotSize.HP18_2_L ? 0.09f : 0.11f;
            // Height is the pot volume over the base area: the integer value of Potsize divided by
            // 1000 is taken as cubic metres, so GetPotVolume_l later returns that integer again,
            // up to float rounding.
            cProc.potAttributes = new PotAttributes
            {
                Radius_m = radius,
                Height_m = (float)((int)cpd.Potsize / 1000.0 / (Math.PI * radius * radius)),
                Mass_kg = cpd.Pottype == PotType.Hotpan ? 1.5f : 2.5f
            };
            // Order of the derived values: boiling point, clamped target (also written back as
            // OrigCookTemp_C), cooking time, power levels.
            shell.CalculateBoilTemperature();
            cTemp.targetTemperature = shell.SetTargetTemperature(cpd.CookTemp_C);
            cpd.OrigCookTemp_C = cTemp.targetTemperature;
            // A positive CookTime span wins over CookTime_min; a 20-minute span gives 20 whatever
            // CookTime_min holds.
            double cookTime_min = cpd.CookTime.TotalMinutes > 0 ? cpd.CookTime.TotalMinutes : cpd.CookTime_min;
            shell.SetCookingTime((float)cookTime_min);
            shell.CalculatePowerLevels();

        }

        [Obsolete]
        public override CookProcessData ProcessData
        {
            get { return GetCookProcessData(); }
            set { SetProcessData(value); }
        }

        public override int TemperatureSettingMax
        {
            // Read as int, so a fractional limit is truncated.
            get { return (int)tempConst.TEMP_TARGET_MAX; }
            set { tempConst.TEMP_TARGET_MAX = value; }
        }

        public override int TemperatureSettingMin
        {
            get { return (int)tempConst.TEMP_TARGET_MIN; }
            set { tempConst.TEMP_TARGET_MIN = value; }
        }

        public override double CurrentGradient
        {
            get { return cGrad.currentGrad; }
            set { cGrad.currentGrad = value; }
        }

        public override int RSSI_Value
        {
            get { return cState.rssi_value; }
            set { cState.rssi_value = value; }
        }

        public override double LastExecutionTimestamp
        {
            // Stored in the unit of the timestamps passed to ControlLoop, which divides it by 1000
            // for the sample interval.
            get { return cTime.lastExecutionTime; }
            set { cTime.lastExecutionTime = value; }
        }

        public override void SetCoolingBehaviour(Cooling coolingBehaviour, bool setSelection)
        {
            // Changes the active cooling; with setSelection false the user's selection stays as it
            // was.
            cProc.cookProcessData.CoolingBehaviour = coolingBehaviour;
            if (setSelection)
            {
                cProc.coolingBehaviourUserSelection = coolingBehaviour;
            }

        }

        public override void SetCookingTime(float cookTime_min)
        {
            cProc.cookProcessData.CookTime_min = cookTime_min;
            // The weighted cooking time already counted is subtracted: 20 minutes after 300 s of
            // counted cooking leave 1200 - 300 = 900 s; never below 0.
            cTime.remainingCookTime = Math.Max(0, cookTime_min * 60.0 - cTime.elapsedCookingTime);
        }

        public override void SetCookingTime(float cookTime_min, float? softCook_min, float? newTotalTime_min)
        {
            // Sets the cook time first; a given total time then overrides the remaining cook time
            // computed there.
            shell.SetCookingTime(cookTime_min);
            if (softCook_min.HasValue)
            {
                cProc.cookProcessData.SoftCookTime = TimeSpan.FromMinutes(softCook_min.Value);
            }
            if (newTotalTime_min.HasValue && newTotalTime_min.Value > 0)
            {
                // the new total time (heat-up and cooking) fixes the remaining cook time
                cTime.remainingCookTime = Math.Max(0, newTotalTime_min.Value * 60.0 - cTime.remainingHeatTime);
            }
        }

        public override void SetFoodAmount(PotFilling fillGrade)
        {
            cProc.cookProcessData.FoodAmount = fillGrade;
            // Food amount as the filled part of the pot volume: a 4 l pot at 50 gives 2.0. Heat
            // capacity and power levels, which decide boost from the food amount, are updated from
            // it.
            cProc.food_mass = shell.GetPotVolume_l() * (int)fillGrade / 100.0;
            cProc.heatCapacityFood = shell.GetFoodHeatCapacity_kJ();
            shell.CalculatePowerLevels();

        }

        /*!
         * Button was pressed, react on this kind of information and 
         * determie the currently required steps. 
         * 
         */
        public override void ButtonPressed()
        {
            // One button, with a meaning per state: Ready starts heating, Heating confirms the
            // stove is on, Pause resumes, CookingEnd terminates, any other state records a
            // confirmed level change.
            switch (cState.state)
            {
                case DM_State.Ready:
                    // Goes straight to Heating; SM_ExecuteState_Heating requests the heating level
                    // on the next sample.
                    cState.heatingEnterByButton = true;
                    ChangeState(DM_State.Heating);
                    break;
                case DM_State.Heating:
                    // The confirmation restarts the heating check: MisfMan_CheckHeatingOn measures
                    // its waiting time from this snapshot and may warn again.
                    cState.heatingConfirmed = true;
                    cState.heatWarningTriggered = false;
                    cState.snapshots.heatingConfirmed = new TemperaturePoint(cTemp.currentTemp, cTime.time);
                    break;
                case DM_State.Pause:
                    shell.ExitPause();
                    break;
                case DM_State.CookingEnd:
                    ChangeState(DM_State.Terminate);
                    break;
                default:
                    cState.userConfirmedLevelChange = true;
                    break;
            }

        }

        public override void ErrorFeedback(int errorID, ErrorHandling userChoice)
        {
            // Any answer other than SOLVED keeps or enters the pause.
            if (userChoice == ErrorHandling.SOLVED)
            {
                shell.ExitPause();
            }
            else
            {
                shell.EnterPause();
            }
        }

        public override void ControlLoopSupervision(float tempIn, double timestamp, bool isConnected)
        {
            // Samples are ignored before StartControl, after EndControl and once terminated.
            if (!cState.isRunning || cState.state == DM_State.Terminate)
            {
                return;
            }
            if (!isConnected)
            {
                // stale sample: the buffer reports the lost connection when it lasts
                return;
            }
            // A sample that arrives while offline ends the outage before it is processed.
            if (cState.state == DM_State.Offline)
            {
                shell.GoOnline(tempIn);
            }
            // The reading passes the linear correction before the control loop; here that
            // correction returns the value unchanged.
            shell.ControlLoop(shell.LinearTemperatureCorrection(tempIn), timestamp);
        }

        public override void TempCurveSupervision(double tempIn, double timestamp)
        {
            // The fit works in seconds: the timestamp is divided by 1000, as in ControlLoop.
            cState.LSE_Temperature.AddValue(timestamp / 1000.0, tempIn);
            shell.AddTempCurveValue(this);
        }

        public override void AddTempCurveValue(object sender)
        {
            if (cState.LSE_Temperature.IsValid)
            {
                // Feeds the temperature slope into the second estimator; its slope is the second
                // derivative, taken as 0 until that fit is valid.
                cState.LSE_Gradient.AddValue(cTime.time, cState.LSE_Temperature.Slope);
                cGrad.old2nd_deriv = cGrad.temp2nd_deriv;
                cGrad.temp2nd_deriv = cState.LSE_Gradient.IsValid ? cState.LSE_Gradient.Slope : 0;
            }

        }

        public override void SignalStrength(float signalStrength)
        {
            cState.rssi_value = (int)signalStrength;
            // At or below -100 dBm the link counts as lost; it is reported once, as later calls
            // find the state already Offline.
            if (signalStrength <= connection.RSSI_DISCONNECTED && cState.isRunning && cState.state != DM_State.Offline)
            {
                shell.ConnectionLost();
            }
        }

        public override void ConnectionLost()
        {
            if (!cState.isRunning || cState.state == DM_State.Terminate)
            {
                return;
            }
            // The first loss enters Offline; each further loss counts one more missing sample
            // toward the offline timeout.
            if (cState.state != DM_State.Offline)
            {
                shell.GoOffline();
            }
            else
            {
                shell.SM_ExecuteState_Offline();
            }
        }

        public override void StartControl()
        {
            // Init runs first and reads cookProcessData, so SetProcessData must have been called.
            shell.Init();
            cState.isRunning = true;
            // Undefined first makes ChangeState record Undefined as oldState and always notify the
            // change to Init.
            cState.state = DM_State.Undefined;
            ChangeState(DM_State.Init);
            shell.NotifyStart();
            
        }

        public override void EndControl()
        {
            if (!cState.isRunning)
            {
                return;
            }
            // The off request goes out before Terminate; isRunning false then makes
            // ControlLoopSupervision and ConnectionLost ignore further input.
            shell.ChangePowerLevel(cPow.powerLevelOffStove);
            ChangeState(DM_State.Terminate);
            cState.isRunning = false;
        }

        public override void Init()
        {
            // Handles an error code still pending from before, ahead of the reset below.
            ErrorHandler();

            // Set directly, without ChangeState, so no state notification is sent; StartControl
            // then moves on to Init.
            cState.state = DM_State.PowerOffEnter;
            cState.oldState = DM_State.PowerOffEnter;

            // Constants are loaded before everything that reads them: food amount, power levels,
            // cooling factor and estimators.
            shell.InitConstants();

            shell.SetFoodAmount(cProc.cookProcessData.FoodAmount);  // Weight of food from the pot filling
            shell.CalculateCoolSpeedFactor();

            shell.InitLSEObjects();

            // Initialize Snapshots
            initSnapshots();
            ResetErrorCounters();
            // -1 marks that no sample has come yet; ControlLoop takes the first sample's time as
            // the start.
            startTime_s = -1;
            cState.isInitialised = true;
        }

        private void initSnapshots()
        {
            // All moments start at the current temperature and time, so time-since checks such as
            // the PID delay count from Init.
            TemperaturePoint start = new TemperaturePoint(cTemp.currentTemp, cTime.time);
            cState.snapshots = new RelevantMoments
            {
                lidOpen = start, lidClose = start, errorDetection = start, errorSolved = start,
                valveErrorTriggered = start, powerLevelChange = start, heatingConfirmed = start, valveClosing = start
            };

        }

        public override void PowerLevelFeedback(int powerLevel, int warmingLevel, int boostLevel)
        {
            // level set on the stove: by the user (manual control) or confirmed by the hob
            cState.levelRequestConfirmed = powerLevel == cPow.requestedPowerLevel;
            // A reported level other than the requested one is taken as a change made by hand.
            if (!cState.levelRequestConfirmed && cState.isRunning)
            {
                cPow.userLevelManipulation = powerLevel;
                // the level set by hand is kept: the control goes on from it after the new-power delay
                cState.snapshots.powerLevelChange = new TemperaturePoint(cTemp.currentTemp, cTime.time);
                // Example with 9 linear levels: a hand-set level 6 seeds the integral with
                // round(100 × 6 / 9) = 67 %.
                cParam.unsaturatedI = shell.CalculatePowerPercentByLevel(cPow.userLevelManipulation);
            }
            // requestedPowerLevel is left as it was, so GoOnline and OnPotOnCooktopChanged compare
            // against the last request.
            cPow.previousPowerLevel = cPow.currentPowerLevel;
            cPow.currentPowerLevel = powerLevel;
        }

        public override void PowerPercentFeedback(int percent)
        {
            // Negative percent values are ignored.
            if (percent >= 0)
            {
                shell.PowerLevelFeedback(shell.CalculatePowerLevelByPercent(percent), 0, 0);
            }
        }

        public override void OnPotOnCooktopChanged(bool state)
        {
            // Putting the pot back returns from OffTheStove to the saved state and requests the
            // last requested level again.
            cState.potIsOnStove = state;
            eH.potRemovedFlag = !state;
            if (state && cState.state == DM_State.OffTheStove)
            {
                ChangeState(cState.oldState);
                shell.ChangePowerLevel(cPow.requestedPowerLevel);
            }
        }

        /// <summary>
        /// governs the main control loops
        /// </summary>
        public override void ControlLoop(float new_temp, double timestamp)
        {
            // Timestamps are turned into seconds by dividing by 1000. While no earlier timestamp
            // is stored (lastExecutionTime 0 or less), the interval is SAMPLE_TIME / 1000 = 5 s.
            double time = timestamp / 1000.0;
            cTime.sampleInterval = cTime.lastExecutionTime > 0 ? time - cTime.lastExecutionTime / 1000.0 : timeConst.SAMPLE_TIME / 1000.0;
            cTime.lastExecutionTime = timestamp;
            cTime.time = time;
            // Only the first sample after Init sets the start time, the base for elapsed time,
            // progress and the heating check.
            if (startTime_s < 0)
            {
                startTime_s = time;
            }

            // currentTemp, trueTemp and displayTemp all take the sample; PIDControl reads
            // trueTemp.
            cTemp.prevTemp = cTemp.currentTemp;
            cTemp.prevTrueTemp = cTemp.trueTemp;
            cTemp.currentTemp = new_temp;
            cTemp.trueTemp = new_temp;
            cTemp.displayTemp = new_temp;

            // Order matters: the curve fit takes the sample before GradientControl reads its
            // slope, the state machine then sees this sample's gradient, and TimeManagement runs
            // last so the states' changes to remaining times are published.
            shell.TempCurveSupervision(new_temp, timestamp);
            shell.GradientControl();
            shell.NotifyTemperature(new_temp);

            shell.StateMachine();
            shell.MisfunctionManager();
            shell.TimeManagement();

        }

        public override void ExtendedPIDControl()
        {
            // Example: with a 15 s delay and 5 s samples, after a change at t the PID is skipped
            // at t+5 and t+10 and runs again at t+15.
            if (cTime.time - cState.snapshots.powerLevelChange.Time < timeConst.TIME_NEW_POWER_DELAY)
            {
                return;
            }
            shell.ChangePowerLevel(shell.PIDControl(cParam.kP, cParam.kI, cParam.kD, cTemp.targetTemperature));
        }

        ////////////////////// State Machine /////////////////////////////
        public override void StateMachine()
        {
            // One step of the current state per sample; a state without a case, such as Undefined,
            // does nothing.
            switch (cState.state)
            {
                case DM_State.Init: shell.SM_ExecuteState_Init(); break;
                case DM_State.Ready: shell.SM_ExecuteState_Ready(); break;
                case DM_State.Heating: shell.SM_ExecuteState_Heating(); break;
                case DM_State.LowPowerEnterFromHeating: shell.SM_ExecuteState_LowPowerEnterFromHeating(); break;
                case DM_State.LowPowerTransientFromHeating: shell.SM_ExecuteState_LowPowerTransientFromHeating(); break;
                case DM_State.LowPowerEnterFromOff: shell.SM_ExecuteState_LowPowerEnterFromOff(); break;
                case DM_State.LowPowerTransientFromOff: shell.SM_ExecuteState_LowPowerTransientFromOff(); break;
                case DM_State.LowPowerControl: shell.SM_ExecuteState_LowPowerControl(); break;
                case DM_State.PowerOffEnter: shell.SM_ExecuteState_PowerOffEnter(); break;
                case DM_State.PowerOffTransient: shell.SM_ExecuteState_PowerOffTransient(); break;
                case DM_State.PowerOffControl: shell.SM_ExecuteState_PowerOffControl(); break;
                case DM_State.OffTheStove: shell.SM_ExecuteState_OffTheStove(); break;
                case DM_State.SteamingEnter: shell.SM_ExecuteState_SteamingEnter(); break;
                case DM_State.SteamingControl: shell.SM_ExecuteState_SteamingControl(); break;
                case DM_State.WaitForPressureless: shell.SM_ExecuteState_WaitForPressureless(); break;
                case DM_State.CookingEnd: shell.SM_ExecuteState_CookingEnd(); break;
                case DM_State.Pause: shell.SM_ExecuteState_Pause(); break;
                case DM_State.Offline: shell.SM_ExecuteState_Offline(); break;
                case DM_State.Terminate: shell.SM_ExecuteState_Terminate(); break;
            }
        }

        public override void SM_ExecuteState_Init()
        {
            // Init takes one sample: it derives the overheat and add-food temperatures and moves
            // to Ready, which acts on the next sample.
            shell.ComputeOverheatTemperature();
            shell.ComputeAddFoodTemperature();
            ChangeState(DM_State.Ready);
        }

        public override void SM_ExecuteState_Ready()
        {
            CookProcessData cpd = cProc.cookProcessData;
            cState.firstHeating = true;
            // Example: target 95 and hot-start offset 5 mean a pot at 90 °C or more skips heating.
            if (cTemp.currentTemp >= cTemp.targetTemperature - tempConst.TEMP_OFFSET_HOT_START)
            {
                // pot is already hot: go on cooking at low power
                cState.startedHot = true;
                ChangeState(DM_State.LowPowerEnterFromOff);
                return;
            }
            ChangeState(DM_State.Heating);
            // The heating level is the boost level when UseBoost holds, otherwise the full level.
            shell.ChangePowerLevel(cPow.powerLevelHeat);
            // Boost wins over pasty food, which wins over the plain turn-on message.
            UserMessages turnOn = shell.UseBoost() ? UserMessages.TurnOnBoost : cpd.Foodkind == FoodKind.pasty ? UserMessages.TurnOnPasty : UserMessages.TurnOn;
            shell.NotifyOrdinaryMessage(shell.CreateOrdinaryMessageEventArgs(turnOn, true, true, cPow.powerLevelHeat));
            // Food added from the beginning is in the pot at once, so no add-food message follows.
            if (cpd.AddFood == FoodAddingPoint.FromBeginning)
            {
                cState.foodIsInPot = true;
            }
        }

        public override void SM_ExecuteState_Heating()
        {
            CookProcessData cpd = cProc.cookProcessData;
            // Requested every sample; ChangePowerLevel sends nothing while the level is unchanged,
            // and a level changed by hand is requested back to the heating level.
            shell.ChangePowerLevel(cPow.powerLevelHeat);
            if (!cState.foodIsInPot && cpd.AddFood == FoodAddingPoint.InHotLiquid && cTemp.currentTemp >= cTemp.addFoodTemperature)
            {
                // food adding point: hot liquid
                cState.foodIsInPot = true;
                cState.foodState = FoodStates.userAlerted;
                cCount.addFoodMessageCnt++;
                shell.NotifyOrdinaryMessage(shell.CreateOrdinaryMessageEventArgs(UserMessages.AddFood, true, true));
            }
            // Heating stops early by the expected overshoot. Example: gradient 0.2 K/s and the
            // small-pieces coefficient 10 give 2 K; with target 100 and end offset 1.5 the switch
            // comes at 96.5 °C.
            float overshoot = shell.EstimateOvershoot(cGrad.currentGrad);
            if (cTemp.currentTemp + overshoot >= cTemp.targetTemperature - tempConst.TEMP_OFFSET_TARGET_HEAT_END)
            {
                cState.heatingTemperatureReached = true;
                cTemp.heatOvershootEstimation = overshoot;
                ChangeState(DM_State.LowPowerEnterFromHeating);
            }
        }

        public override void SM_ExecuteState_LowPowerEnterFromHeating()
        {
            CookProcessData cpd = cProc.cookProcessData;
            // Marks the target reached, sets the PID gains and integral for the food kind, and
            // asks for the medium level.
            cState.beenAtStateLow = true;
            cState.targetTemperatureReached = true;
            cGrad.gradBeforeSwitch = cGrad.currentGrad;
            shell.SetPIDParameters();
            shell.ChangePowerLevel(cPow.powerLevelMed);
            shell.NotifyOrdinaryMessage(shell.CreateOrdinaryMessageEventArgs(UserMessages.Reduce, true, false, cPow.powerLevelMed));
            // Any adding point other than FromBeginning that has not happened yet is asked for
            // here, with the reduce instruction in the same message.
            if (!cState.foodIsInPot && cpd.AddFood != FoodAddingPoint.FromBeginning)
            {
                // food adding point: boiling liquid (or hot liquid missed while heating)
                cState.foodIsInPot = true;
                cState.foodState = FoodStates.userAlerted;
                cCount.addFoodMessageCnt++;
                shell.NotifyOrdinaryMessage(shell.CreateOrdinaryMessageEventArgs(UserMessages.AddFoodReduce, true, true, cPow.powerLevelMed));
            }
            // The transient starts now; the next state counts cooking time and runs the PID until
            // TIME_TAO_GRAD_SETTLE (60 s) has passed.
            transientStart_s = cTime.time;
            ChangeState(DM_State.LowPowerTransientFromHeating);
        }

        public override void SM_ExecuteState_LowPowerTransientFromHeating()
        {
            // Cooking time already counts during the transient.
            CountCookTime();
            shell.ExtendedPIDControl();
            if (cTime.time - transientStart_s >= timeConst.TIME_TAO_GRAD_SETTLE)
            {
                ChangeState(DM_State.LowPowerControl);
            }
        }


        public override void SM_ExecuteState_LowPowerEnterFromOff()
        {
            // Entered after a hot start from Ready: same PID set-up and medium level as after
            // heating, with the OnAgain message instead of Reduce and no add-food step.
            cState.beenAtStateLow = true;
            shell.SetPIDParameters();
            shell.ChangePowerLevel(cPow.powerLevelMed);
            shell.NotifyOrdinaryMessage(shell.CreateOrdinaryMessageEventArgs(UserMessages.OnAgain, true, false, cPow.powerLevelMed));
            transientStart_s = cTime.time;
            ChangeState(DM_State.LowPowerTransientFromOff);
        }

        public override void SM_ExecuteState_LowPowerTransientFromOff()
        {
            CountCookTime();
            shell.ExtendedPIDControl();
            if (cTime.time - transientStart_s >= timeConst.TIME_TAO_GRAD_SETTLE)
            {
                ChangeState(DM_State.LowPowerControl);
            }
        }


        public override void SM_ExecuteState_LowPowerControl()
        {
            CountCookTime();
            // When the weighted cook time is used up, TurnOffManagement picks soft cooking,
            // steaming or the end, and no PID step runs in that sample.
            if (cTime.remainingCookTime <= 0)
            {
                shell.TurnOffManagement(cTime.remainingCookTime);
                return;
            }
            shell.ExtendedPIDControl();
        }

        public override void SM_ExecuteState_PowerOffEnter()
        {
            // Set before anything else so TurnOffManagement will not start soft cooking a second
            // time.
            cState.beenAtStateOff = true;
            shell.ChangePowerLevel(cPow.powerLevelOffStove);
            // The message carries the off level and the simmer time in whole seconds.
            shell.NotifyOrdinaryMessage(shell.CreateOrdinaryMessageEventArgs(UserMessages.OffSoftCooking, true, true, cPow.powerLevelOffStove, (int)cTime.remainingSimmerTime));
            ChangeState(DM_State.PowerOffTransient);
        }

        public override void SM_ExecuteState_PowerOffTransient()
        {
            // Moves on and runs the control step in the same sample, so the first simmer interval
            // is counted at once.
            ChangeState(DM_State.PowerOffControl);
            shell.SM_ExecuteState_PowerOffControl();
        }

        public override void SM_ExecuteState_PowerOffControl()
        {
            // soft cooking with the residual heat
            cTime.remainingSimmerTime = Math.Max(0, cTime.remainingSimmerTime - cTime.sampleInterval);
            // The countdown above uses the real sample interval, unweighted: 600 s of simmering
            // end after 120 samples of 5 s, and TurnOffManagement(0) then goes to steaming or the
            // end.
            if (cTime.remainingSimmerTime <= 0)
            {
                shell.TurnOffManagement(0);
            }
        }

        public override void SM_ExecuteState_OffTheStove()
        {
            // Repeated every sample while the pot is away; ChangePowerLevel sends it only when the
            // level differs.
            shell.ChangePowerLevel(cPow.powerLevelOffStove);
        }


        public override void SM_ExecuteState_SteamingEnter()
        {
            // The stove goes off, and the start temperature, start time in whole seconds and
            // estimated cooling time are kept for SM_ExecuteState_SteamingControl.
            shell.ChangePowerLevel(cPow.powerLevelOffStove);
            cTemp.tempBeforeSteaming = cTemp.currentTemp;
            cTime.steamingStartTime = (int)cTime.time;
            // The estimate here starts from the target temperature, as the state is not yet
            // SteamingControl.
            cTime.estimatedCoolingTime = shell.EstimateCoolTime().TotalSeconds;
            shell.NotifyOrdinaryMessage(shell.CreateSteamingMessage((int)cTime.estimatedCoolingTime));
            ChangeState(DM_State.SteamingControl);
        }

        public override void SM_ExecuteState_SteamingControl()
        {
            // Seconds since steaming began; the published remaining steam time is the estimate
            // minus this, not below 0.
            double steamed = cTime.time - cTime.steamingStartTime;
            shell.NotifySteamTime((int)Math.Max(0, cTime.estimatedCoolingTime - steamed));
            // Ends at the cooling end temperature, or at the latest 300 s after the estimate: an
            // estimate of 200 s ends steaming by 500 s.
            if (cTemp.currentTemp <= shell.GetCoolingEndTemperature() || steamed >= cTime.estimatedCoolingTime + timeConst.TIME_COOLING_BIG_MARGIN)
            {
                ChangeState(DM_State.CookingEnd);
            }
        }

        public override void SM_ExecuteState_WaitForPressureless()
        {
            // Ends cooking once the temperature is down to the cooling end temperature, the lower
            // of 100 and the local boiling point.
            if (cTemp.currentTemp <= shell.GetCoolingEndTemperature())
            {
                ChangeState(DM_State.CookingEnd);
            }
        }

        public override void SM_ExecuteState_CookingEnd()
        {
            // Post-increment: the first call sees 0 and does the work; every later sample returns
            // at once, so the end message is sent once.
            if (cCount.cyclesAtEnd++ > 0)
            {
                return;
            }
            // Remaining cook time is set to zero, which TimeManagement then publishes.
            cTime.remainingCookTime = 0;
            shell.ChangePowerLevel(cPow.powerLevelOffStove);
            shell.NotifyOrdinaryMessage(shell.CreateCookingEndMessage());
        }

        public override void SM_ExecuteState_Terminate()
        {
            // End the control thread -> done through the IThread interface
        }

        public override void SM_ExecuteState_Pause()
        {
            // Repeats the off request every sample while paused.
            shell.ChangePowerLevel(cPow.powerLevelOffStove);
        }

        public override void SM_ExecuteState_Offline()
        {
            // called once per missing sample
            cCount.countOfflineSamples++;
            // Each missing sample adds SAMPLE_TIME: at 5 s per sample the 120 s limit is reached
            // on the 24th call, the 300 s limit on the 60th.
            double offline_s = cCount.countOfflineSamples * timeConst.SAMPLE_TIME / 1000.0;
            // The error is raised once per outage; GoOnline clears errorProcessingFlag again.
            if (offline_s >= cTime.timeBeforeOffline && !eH.errorProcessingFlag)
            {
                // no temperature for too long: the stove must not heat without control
                eH.errorProcessingFlag = true;
                shell.ChangePowerLevel(cPow.powerLevelOffStove);
                shell.NotifyErrorMessage((int)UserMessages.Offline);
            }
        }

        public override void CalculateHeatAbsorption()
        {
            cState.absorptionRate = shell.GetAbsorptionRate();
            // Absorbed heat grows by rate × sample interval / 1000 each call; the remaining heat
            // is the heat capacity times the gap to the target over 100, never negative.
            cState.absorbedHeatFood += cState.absorptionRate * cTime.sampleInterval / 1000.0;
            cState.remainingHeatFood = Math.Max(0, cProc.heatCapacityFood * (cTemp.targetTemperature - cTemp.currentTemp) / 100.0);

        }
        public override void CalculateCoolSpeedFactor()
        {
            // Big pieces cool at 0.8 of the small-pieces speed; EstimateCoolGrad multiplies its
            // forecasts by this factor.
            cState.coolSpeedfactor = cProc.cookProcessData.Foodkind == FoodKind.big_pieces ? factorConst.FACTOR_COOL_SPEED_BIG_PCS : factorConst.FACTOR_COOL_SPEED_SMALL_PCS;
        }

        public ComfortCore()
        {
            // The core is passed as its own shell. Calls made through shell reach the object shell
            // refers to, while direct calls such as ChangeState and CountCookTime always run this
            // class's code.
            Core = this;
            SetShell(this);
        }

        public override void SetShell(Comfort shell)
        {
            base.SetShell(shell);
        }

        public override void InitConstants()
        {
            // SAMPLE_TIME is in milliseconds while the other times are seconds; ControlLoop and
            // SM_ExecuteState_Offline divide it by 1000.
            timeConst.SAMPLE_TIME = 5000;                       // ms
            timeConst.TIME_TAO_GRAD_SETTLE = 60;                // s
            timeConst.TIME_TURN_ON_TEMP_RISE = 240;             // s
            timeConst.TIME_NEW_POWER_DELAY = 15;                // s
            timeConst.TIME_INTERVAL_MANUAL_LEVEL_CHANGE = 60;   // s
            timeConst.TIME_COOLING_DEFAULT = 600;               // s
            timeConst.TIME_COOLING_BIG_MARGIN = 300;            // s
            timeConst.TIME_STEAM_MESSAGE_DISPLAY = 30;          // s

            // Temperatures in °C: targets range from 60 to 121, 135 is the overboil limit, and 3 K
            // is the control band around the target.
            tempConst.TEMP_AMBIENT = 20;
            tempConst.TEMP_BOIL_DEFAULT = 100;
            tempConst.TEMP_TARGET_MIN = 60;
            tempConst.TEMP_TARGET_MAX = 121;
            tempConst.TEMP_MAX_ABSOLUTE = 135;
            tempConst.TEMP_OVERSHOOT_MAX = 5;
            tempConst.TEMP_OVERSHOOT_MIN = 0.5f;
            tempConst.TEMP_OFFSET_TARGET_HEAT_END = 1.5f;
            tempConst.TEMP_TARGET_CONTROL_TOLERANCE = 3;
            tempConst.TEMP_COOK_WEIGHT_ZERO = 10;
            tempConst.TEMP_OFFSET_TARGET_ADD_FOOD = 10;
            tempConst.TEMP_OFFSET_HOT_START = 5;
            tempConst.TEMP_TOL_PRESSURELESS = 100;

            gradConst.GRAD_THRESHOLD_START_HEAT = 0.02;         // K/s
            gradConst.GRAD_HEATING_FORECAST = 0.15;             // K/s
            gradConst.GRAD_COOL_PASSIVE_FORECAST = -0.02;       // K/s
            gradConst.GRAD_COOL_SLOW_FORECAST = -0.05;          // K/s
            gradConst.GRAD_COOL_FAST_FORECAST = -0.2;           // K/s

            factorConst.COEFF_GRAD_TEMP_OVERSHOOT_S_PCS = 10;   // s of heating that follow the switch-off
            factorConst.COEFF_GRAD_TEMP_OVERSHOOT_B_PCS = 20;
            factorConst.FACTOR_COOL_SPEED_SMALL_PCS = 1;
            factorConst.FACTOR_COOL_SPEED_BIG_PCS = 0.8f;

            pidConst.CONTROL_PARAM_P = 8;                       // % per K
            pidConst.CONTROL_PARAM_I = 0.04;                    // % per K and s
            pidConst.CONTROL_PARAM_D = 60;                      // % per K/s
            pidConst.SATURATION_LIMIT_I = 100;                  // %
            pidConst.CONTROL_PARAM_P_BIG = 6;
            pidConst.CONTROL_PARAM_I_BIG = 0.03;
            pidConst.CONTROL_PARAM_D_BIG = 80;
            pidConst.SATURATION_LIMIT_I_BIG = 100;

            // Fractions of the top level used by CalculatePowerLevels and ComputePowerLevelLow.
            powerConst.FACTOR_POWER_FULL = 1;
            powerConst.FACTOR_POWER_MED = 0.5f;
            powerConst.FACTOR_POWER_LOW = 0.3f;
            powerConst.FACTOR_POWER_REDUCED = 0.2f;
            powerConst.FACTOR_POWER_STEP = 0.1f;
            powerConst.FOOD_AMOUNT_USE_BOOST = 67;              // % of the pot volume

            // GetAllowedOfflineTime picks 120 s when the pot is near the target and 300 s
            // otherwise.
            connection.TIME_TOLERATED_OFFLINE_MIN = 120;        // s
            connection.TIME_TOLERATED_OFFLINE_MAX = 300;        // s
            connection.RSSI_DISCONNECTED = -100;                // dBm

            lseConst.MIN_N_POINTS = 3;
            lseConst.MAX_N_POINTS = 6;
            lseConst.VARIANCE_RATIO = 1.0;
            lseConst.NOISE_ACCEPTANCE = 5;
        }

        public override void WaveReset()
        {
        }

        public override void WaveWarmRestart()
        {
        }

        public override void WaveRecognition()
        {
        }

        /// <summary>
        /// time of the first sample in s, -1 before
        /// </summary>
        private double startTime_s = -1;

        /// <summary>
        /// time the current transient state was entered in s
        /// </summary>
        private double transientStart_s;

        /// <summary>
        /// Changes the state of the state machine and notifies it.
        /// </summary>
        internal void ChangeState(DM_State newState)
        {
            // A change to the same state does nothing, so no state notification repeats.
            if (cState.state == newState)
            {
                return;
            }
            // While leaving OffTheStove, oldState keeps the state from before the pot was removed,
            // so the return restores the right state.
            cState.oldState = cState.state == DM_State.OffTheStove ? cState.oldState : cState.state;
            cState.state = newState;
            shell.NotifyState(newState);
        }

        /// <summary>
        /// Counts the cooking time of the last sample, weighted by the temperature.
        /// </summary>
        private void CountCookTime()
        {
            // Example: target 95 and 5 s samples at 88.5 °C give a weight of (88.5 - 85) / (92 -
            // 85) = 0.5, so 2.5 s are counted and taken from the remaining time, while the
            // unscaled total still grows by 5 s.
            double weighted = cTime.sampleInterval * shell.GetCookWeight(cTemp.currentTemp);
            cTime.unscaledElapsedCookingTime += cTime.sampleInterval;
            cTime.elapsedCookingTime += weighted;
            cTime.remainingCookTime = Math.Max(0, cTime.remainingCookTime - weighted);
        }

        /////////////////////// Value members ///////////////////////////////

        public override CookProcessData GetCookProcessData()
        {
            // Null when no process data has been set.
            return cProc.cookProcessData?.Copy();
        }

        public override UserMessageKind GetMessageKind(UserMessages messageID)
        {
            int id = (int)messageID;
            if (id == 0)
            {
                return UserMessageKind.Undefined;
            }
            // the kinds are the upper bounds of their message id ranges
            if (id <= (int)UserMessageKind.Status)
            {
                return UserMessageKind.Status;
            }
            if (id <= (int)UserMessageKind.Alert)
            {
                return UserMessageKind.Alert;
            }
            if (id <= (int)UserMessageKind.Command)
            {
                return UserMessageKind.Command;
            }
            // Ids above the Command bound are treated as connection messages.
            return UserMessageKind.Connection;
        }

        public override OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID, bool playSound, bool showButton, int powerInfo, int timeInfo)
        {
            // The overloads build on each other: this one adds TimeInfo, the next adds PowerInfo,
            // and the three-argument form creates the args, sets the kind and stores them as
            // mess.infoMessage.
            OrdinaryMessageEventArgs ea = shell.CreateOrdinaryMessageEventArgs(messageID, playSound, showButton, powerInfo);
            ea.TimeInfo = timeInfo;
            return ea;
        }

        public override OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID, bool playSound, bool showButton, int powerInfo)
        {
            OrdinaryMessageEventArgs ea = shell.CreateOrdinaryMessageEventArgs(messageID, playSound, showButton);
            ea.PowerInfo = powerInfo;
            return ea;
        }

        public override OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID, bool playSound, bool showButton)
        {
            OrdinaryMessageEventArgs ea = new OrdinaryMessageEventArgs
            {
                MessageID = (int)messageID,
                PlaySound = playSound,
                ShowButton = showButton,
                MessageKind = shell.GetMessageKind(messageID)
            };
            // Every message built, whether sent or not, becomes mess.infoMessage.
            mess.infoMessage = ea;
            return ea;
        }

        public override OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID, bool playSound)
        {
            return shell.CreateOrdinaryMessageEventArgs(messageID, playSound, false);
        }

        public override OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID)
        {
            return shell.CreateOrdinaryMessageEventArgs(messageID, false, false);
        }

        public override OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID, int timeInfo)
        {
            OrdinaryMessageEventArgs ea = shell.CreateOrdinaryMessageEventArgs(messageID, false, false);
            ea.TimeInfo = timeInfo;
            return ea;
        }

        public override OrdinaryMessageEventArgs CreateCookingEndMessage()
        {
            // Early when less weighted cooking time was counted than planned, with 1 s of slack:
            // 20 planned minutes need at least 1199 s, since 1199 + 1 is not below 1200.
            bool early = cTime.elapsedCookingTime + 1 < cProc.cookProcessData.CookTime_min * 60.0;
            return shell.CreateOrdinaryMessageEventArgs(early ? UserMessages.CookingEndedEarly : UserMessages.CookingEnd, true, true, cPow.powerLevelOffStove);
        }

        public override OrdinaryMessageEventArgs CreateSteamingMessage(int timeUntil)
        {
            // Fast cooling gets its own message; slow and any other cooling get the slow one.
            UserMessages id = cProc.cookProcessData.CoolingBehaviour == Cooling.fast ? UserMessages.SteamFast : UserMessages.SteamSlow;
            return shell.CreateOrdinaryMessageEventArgs(id, true, true, cPow.powerLevelOffStove, timeUntil);
        }

        public override PowerRequestNotificationEventArgs CreatePowerNotificationEventArgs(int powerLevel)
        {
            return new PowerRequestNotificationEventArgs { PowerLevel = powerLevel };
        }

        public override GenericMessageEventArgs CreateConnectionMessageEventArgs(int messageID, int timeInfo)
        {
            return new GenericMessageEventArgs { MessageID = messageID, TimeInfo = timeInfo };
        }

        public override GenericMessageEventArgs CreateConnectionMessageEventArgs(bool connected)
        {
            return new GenericMessageEventArgs { MessageID = (int)(connected ? ConnectionMessages.Connected : ConnectionMessages.Disconnected) };
        }

        public override GenericMessageEventArgs CreateConnectionMessageEventArgs(bool connected, int timeBeforeOffline)
        {
            return shell.CreateConnectionMessageEventArgs((int)(connected ? ConnectionMessages.Connected : ConnectionMessages.Disconnected), timeBeforeOffline);
        }

        public override string GetVersion(string appVersion)
        {
            // Kept in cProc.version as well as returned.
            cProc.version = appVersion + "/" + VERSION_STRING;
            return cProc.version;
        }

        public override int EstimateTotalCookTime_min()
        {
            // Rounded up: 28.1 minutes become 29.
            return (int)Math.Ceiling(shell.EstimateTotalCookTime().TotalMinutes);
        }

        public override TimeSpan EstimateTotalCookTime()
        {
            // Sum of the heating, cooking (with soft cooking) and cooling estimates.
            return shell.EstimateHeatingTime() + shell.EstimateCookTime() + shell.EstimateCoolTime();
        }

        public override TimeSpan EstimateHeatingTime()
        {
            DM_State state = cState.state;
            // Heating time is estimated only until heating ends; any later state gives zero.
            if (state != DM_State.Undefined && state != DM_State.Init && state != DM_State.Ready && state != DM_State.Heating)
            {
                return TimeSpan.Zero;
            }
            return TimeSpan.FromSeconds(shell.TotCookTime_estimateHeating());
        }

        public override TimeSpan EstimateCookTime()
        {
            // Soft cooking counts in full until PowerOffEnter has run, then only what is left of
            // it.
            return TimeSpan.FromSeconds(cTime.remainingCookTime + (cState.beenAtStateOff ? cTime.remainingSimmerTime : cProc.cookProcessData.SoftCookTime.TotalSeconds));
        }

        public override TimeSpan EstimateCoolTime()
        {
            if (cProc.cookProcessData.CoolingBehaviour == Cooling.passive)
            {
                return TimeSpan.Zero;
            }
            // During steaming the cooling starts from the current temperature, otherwise from the
            // target.
            double startT = cState.state == DM_State.SteamingControl ? cTemp.currentTemp : cTemp.targetTemperature;
            return TimeSpan.FromSeconds(shell.EstimateCoolTime(startT, shell.GetCoolingEndTemperature()));
        }

        public override double GetCoolingTolerance()
        {
            return tempConst.TEMP_TARGET_CONTROL_TOLERANCE;
        }

        public override int GetSampleTime()
        {
            return timeConst.SAMPLE_TIME;
        }

        public override double GetCoolingEndTemperature()
        {
            // pressureless at the boiling point of the place
            return Math.Min(tempConst.TEMP_TOL_PRESSURELESS, cTemp.boilTemp > 0 ? cTemp.boilTemp : tempConst.TEMP_BOIL_DEFAULT);
        }

        public override bool IsLowTempCookingProcess()
        {
            // Example: target 90 and boiling point 100 give 90 < 97, a low-temperature process;
            // the result is also kept in cProc.isLowTemp.
            cProc.isLowTemp = cTemp.targetTemperature < (cTemp.boilTemp > 0 ? cTemp.boilTemp : tempConst.TEMP_BOIL_DEFAULT) - tempConst.TEMP_TARGET_CONTROL_TOLERANCE;
            return cProc.isLowTemp;
        }

        public override int EstimateTotalCookTime_min(CookProcessData cpd)
        {
            // Estimate from the given data alone, heating from 20 °C at the 0.15 K/s forecast.
            // Example: 100 °C and 20 minutes give 533 s + 1200 s = 1733 s, rounded up to 29
            // minutes.
            double heat = (cpd.CookTemp_C - tempConst.TEMP_AMBIENT) / gradConst.GRAD_HEATING_FORECAST;
            double cook = cpd.CookTime.TotalSeconds > 0 ? cpd.CookTime.TotalSeconds : cpd.CookTime_min * 60.0;
            return (int)Math.Ceiling((Math.Max(0, heat) + cook + cpd.SoftCookTime.TotalSeconds) / 60.0);
        }

        public override int TotCookTime_getTotalTime()
        {
            return (int)Math.Round(shell.EstimateTotalCookTime().TotalSeconds);
        }

        public override int TotCookTime_coolingSelection(double remTime, bool prudentEstimation)
        {
            int cool = (int)shell.EstimateCoolTime().TotalSeconds;
            // The prudent estimate adds TIME_COOLING_SMALL_MARGIN to the cooling time.
            return (int)remTime + (prudentEstimation ? cool + timeConst.TIME_COOLING_SMALL_MARGIN : cool);
        }

        public override int TotCookTime_coolingSelection(double remTime)
        {
            return shell.TotCookTime_coolingSelection(remTime, false);
        }

        public override int TotCookTime_estimateCooling(double steamStartT, double calcCoolGrad, double remCookTime)
        {
            // The pot is taken to cool linearly for remCookTime, not below the cooling end
            // temperature, and the cooling time from that temperature follows.
            double steamT = shell.CalcSteamTemp(remCookTime, steamStartT, calcCoolGrad);
            return (int)Math.Round(shell.EstimateCoolTime(steamT, shell.GetCoolingEndTemperature()));
        }

        public override int TotCookTime_estimateHeating()
        {
            // The measured gradient is used only when available and above the 0.02 K/s start
            // threshold, otherwise the 0.15 K/s forecast. Example: from 20 °C to target 100 less
            // 1.5 at 0.15 K/s takes 78.5 / 0.15 ≈ 523 s.
            double grad = cState.gradientIsAvailable && cGrad.currentGrad > gradConst.GRAD_THRESHOLD_START_HEAT ? cGrad.currentGrad : gradConst.GRAD_HEATING_FORECAST;
            double toHeat = cTemp.targetTemperature - tempConst.TEMP_OFFSET_TARGET_HEAT_END - cTemp.currentTemp;
            return (int)Math.Round(Math.Max(0, toHeat / grad));
        }

        public override double GetCookWeight(double temp)
        {
            // full cooking progress inside the tolerance band, none far below the cook temperature
            double full = cTemp.targetTemperature - tempConst.TEMP_TARGET_CONTROL_TOLERANCE;
            double zero = cTemp.targetTemperature - tempConst.TEMP_COOK_WEIGHT_ZERO;
            // Example with target 95: 1 at 92 °C and above, 0 at 85 °C and below, linear in
            // between, e.g. 0.5 at 88.5 °C.
            if (temp >= full)
            {
                return 1;
            }
            return temp <= zero ? 0 : (temp - zero) / (full - zero);
        }

        public override int GetWeightedCookTimeBetween(double startT, double endT, double gradient, int time)
        {
            // Trapezoid of the weights at both ends: 60 s from 85 °C to 92 °C with target 95 count
            // as 30 s.
            return (int)Math.Round(time * (shell.GetCookWeight(startT) + shell.GetCookWeight(endT)) / 2);
        }

        public override float LinearTemperatureCorrection(float tempIn)
        {
            return tempIn;
        }

        public override bool UseFakedTemperatures_Heating()
        {
            return eH.useFakedValues && cState.state == DM_State.Heating;
        }

        public override int SteamStartControl(bool execute)
        {
            // Steaming starts with the stove off; execute decides whether that level is requested
            // now.
            int level = cPow.powerLevelOffStove;
            if (execute)
            {
                shell.ChangePowerLevel(level);
            }
            return level;
        }

        public override int GetSteamAlertTime()
        {
            return timeConst.TIME_STEAM_MESSAGE_DISPLAY;
        }

        public override int GetAllowedOfflineTime(double temp)
        {
            // the hotter the pot, the shorter it may stay without control
            return temp >= cTemp.targetTemperature - tempConst.TEMP_TARGET_CONTROL_TOLERANCE ? connection.TIME_TOLERATED_OFFLINE_MIN : connection.TIME_TOLERATED_OFFLINE_MAX;
        }

        public override double CalcSteamTemp(double remTime, double currT, double coolGrad)
        {
            // Linear cooling from currT at coolGrad for remTime, not below the cooling end
            // temperature: 110 °C at -0.05 K/s for 100 s gives 105 °C.
            return Math.Max(shell.GetCoolingEndTemperature(), currT + coolGrad * remTime);
        }

        public override double EstimateTimeTillOverheat()
        {
            // Example: maxT 100 at 95 °C and 0.05 K/s gives 100 s; a gradient of zero or less
            // gives double.MaxValue.
            return cGrad.currentGrad > 0 ? Math.Max(0, (cTemp.maxT - cTemp.currentTemp) / cGrad.currentGrad) : double.MaxValue;
        }

        public override double EstimateCoolGrad()
        {
            // Forecasts scaled by coolSpeedfactor: fast -0.2 K/s, slow -0.05 K/s, any other
            // behaviour the passive -0.02 K/s; big pieces multiply these by 0.8.
            switch (cProc.cookProcessData.CoolingBehaviour)
            {
                case Cooling.fast: return gradConst.GRAD_COOL_FAST_FORECAST * cState.coolSpeedfactor;
                case Cooling.slow: return gradConst.GRAD_COOL_SLOW_FORECAST * cState.coolSpeedfactor;
                default: return gradConst.GRAD_COOL_PASSIVE_FORECAST * cState.coolSpeedfactor;
            }
        }

        public override double EstimateCoolTime(double startT, double steamT)
        {
            double grad = shell.EstimateCoolGrad();
            // Example: 110 °C down to 100 °C at -0.2 K/s takes 50 s; a gradient not below zero, as
            // while coolSpeedfactor is still 0, gives TIME_COOLING_DEFAULT (600 s).
            return grad < 0 ? Math.Max(0, (startT - steamT) / -grad) : timeConst.TIME_COOLING_DEFAULT;
        }

        public override float EstimateOvershoot(double grad)
        {
            double coeff = cProc.cookProcessData.Foodkind == FoodKind.big_pieces ? factorConst.COEFF_GRAD_TEMP_OVERSHOOT_B_PCS : factorConst.COEFF_GRAD_TEMP_OVERSHOOT_S_PCS;
            // Expected rise after switching down: gradient times coefficient (10 for small, 20 for
            // big pieces), clamped to 0.5–5 K. Example: 0.4 K/s with big pieces gives 8, clamped
            // to 5.
            return (float)Math.Max(tempConst.TEMP_OVERSHOOT_MIN, Math.Min(tempConst.TEMP_OVERSHOOT_MAX, grad * coeff));
        }

        public override float GetLowerControlLimitTemperature()
        {
            cTemp.lowerTempLimit = cTemp.targetTemperature - tempConst.TEMP_TARGET_CONTROL_TOLERANCE;
            return cTemp.lowerTempLimit;
        }

        public override bool LowPowerCheckValveStuck()
        {
            // Stove at the off level while the temperature still rises faster than 0.02 K/s.
            return cPow.currentPowerLevel == cPow.powerLevelOffStove && cGrad.currentGrad > gradConst.GRAD_THRESHOLD_START_HEAT;
        }

        public override int CalculatePercentStep()
        {
            // TimeManagement keeps percentMaximum at or above percentEstimation, so after it has
            // run the difference is zero or less and the result is 1.
            return Math.Max(1, cState.percentEstimation - cState.percentMaximum);
        }

        public override int ComputeLidOpenLimit()
        {
            // The cast truncates: a target of 95.5 gives 85.
            return (int)(cTemp.targetTemperature - tempConst.TEMP_COOK_WEIGHT_ZERO);
        }

        public override int GetIncreaseLevel()
        {
            // One step up, capped at the heating level.
            return shell.CheckIncreaseLevel(cPow.currentPowerLevel + cPow.powerLevelStep);
        }

        public override int CheckIncreaseLevel(int level)
        {
            return Math.Min(level, cPow.powerLevelHeat);
        }

        public override int CheckIncreaseLevelByGradient(double gradient)
        {
            // A falling temperature doubles the step up; in CheckDecreaseLevelByGradient a rise
            // above 0.02 K/s doubles the step down.
            return gradient < 0 ? 2 * cPow.powerLevelStep : cPow.powerLevelStep;
        }

        public override int GetDecreaseLevel()
        {
            return Math.Max(cPow.powerLevelOffStove, cPow.currentPowerLevel - cPow.powerLevelStep);
        }

        public override int CheckDecreaseLevelByGradient(double gradient)
        {
            return gradient > gradConst.GRAD_THRESHOLD_START_HEAT ? 2 * cPow.powerLevelStep : cPow.powerLevelStep;
        }

        public override int GetPowerLevelStep(sbyte action, bool execute)
        {
            // A positive action raises by one step, a negative one lowers by one step, zero keeps
            // the current level; with execute the level is also requested.
            int level = action > 0 ? shell.GetIncreaseLevel() : action < 0 ? shell.GetDecreaseLevel() : cPow.currentPowerLevel;
            if (execute)
            {
                shell.ChangePowerLevel(level);
            }
            return level - cPow.currentPowerLevel;
        }

        public override int GetConsecutiveReductionActions()
        {
            int count = 0;
            if (cState.userActionMemory != null)
            {
                // Counts negative entries from the end of the list up to the first non-negative
                // one: [1, -1, -2] gives 2; an empty or null list gives 0.
                for (int i = cState.userActionMemory.Count - 1; i >= 0 && cState.userActionMemory[i] < 0; i--)
                {
                    count++;
                }
            }
            return count;
        }

        public override int GetReduceLevel()
        {
            return cPow.powerLevelReduced;
        }

        public override int CalculatePowerLevelByPercent(int percent)
        {
            // Percent is clamped to 0–100, and without stove settings the curve is linear. Example
            // with 9 levels: 50 % gives 4.5 → 4 on the linear curve (halves round to even) and
            // 0.5^(1/1.5) × 9 ≈ 5.67 → 6 on StoveDefault.
            int p = Math.Max(0, Math.Min(100, percent));
            PowerCurve curve = cProc.myStoveSettings != null ? cProc.myStoveSettings.PowerCurve : PowerCurve.Linear;
            double fraction = curve == PowerCurve.StoveDefault ? Math.Pow(p / 100.0, 1 / 1.5) : p / 100.0;
            return (int)Math.Round(fraction * cPow.powerLevelMax);
        }

        public override int CalculatePowerPercentByLevel(int level)
        {
            // Guards the division while no levels have been computed.
            if (cPow.powerLevelMax <= 0)
            {
                return 0;
            }
            // Levels above the top, such as boost, count as 100 %. StoveDefault uses the power
            // 1.5, the inverse of CalculatePowerLevelByPercent: level 6 of 9 gives (2/3)^1.5 ≈
            // 0.544 → 54 %.
            double fraction = Math.Min(1.0, (double)level / cPow.powerLevelMax);
            PowerCurve curve = cProc.myStoveSettings != null ? cProc.myStoveSettings.PowerCurve : PowerCurve.Linear;
            return (int)Math.Round(100 * (curve == PowerCurve.StoveDefault ? Math.Pow(fraction, 1.5) : fraction));
        }

        public override bool UseBoost()
        {
            // Boost only with a boost-capable stove, process data set and a FoodAmount value of at
            // least 67.
            return cProc.myStoveSettings != null && cProc.myStoveSettings.HasBoost && cProc.cookProcessData != null
                && (int)cProc.cookProcessData.FoodAmount >= powerConst.FOOD_AMOUNT_USE_BOOST;
        }

        public override bool GetTurnOffDirectly(double remTime)
        {
            // Turn off at once when no time is left, or with passive cooling when at most
            // TIME_TOL_TURN_OFF_EARLY remains.
            return remTime <= 0 || (cProc.cookProcessData.CoolingBehaviour == Cooling.passive && remTime <= timeConst.TIME_TOL_TURN_OFF_EARLY);
        }

        public override int PIDControl(double kP, double kI, double kD, double controlT)
        {
            // PI control with the derivative taken on the measured gradient. Example: target 95 at
            // 93 °C, 5 s interval, integral 44, gradient 0.05 K/s: error 2, integral 44 + 0.04 × 2
            // × 5 = 44.4, output 8 × 2 + 44.4 - 60 × 0.05 = 57.4 → 57 %, level 5 of 9 on the
            // linear curve.
            double error = controlT - cTemp.trueTemp;
            cParam.currDelta = error;
            cParam.unsaturatedI += kI * error * cTime.sampleInterval;
            // The integral is clamped to iSaturationNeg…iSaturationPos (0–100 % from
            // SetPIDParameters) before use, so it cannot wind up past those bounds.
            cParam.unsaturatedI = Math.Max(cParam.iSaturationNeg, Math.Min(cParam.iSaturationPos, cParam.unsaturatedI));
            cParam.saturatedI = cParam.unsaturatedI;
            double percent = kP * error + cParam.saturatedI - kD * cGrad.currentGrad;
            return shell.CalculatePowerLevelByPercent((int)Math.Round(percent));
        }

        public override float GetPotSideArea_m2()
        {
            PotAttributes pot = cProc.potAttributes;
            // Side area 2πrh from the pot attributes set in SetProcessData; GetPotTopArea_m2 gives
            // πr².
            return (float)(2 * Math.PI * pot.Radius_m * pot.Height_m);
        }

        public override float GetPotTopArea_m2()
        {
            PotAttributes pot = cProc.potAttributes;
            return (float)(Math.PI * pot.Radius_m * pot.Radius_m);
        }

        public override float GetPotVolume_l()
        {
            // Base area times height in cubic metres, times 1000, gives litres.
            return shell.GetPotTopArea_m2() * cProc.potAttributes.Height_m * 1000;
        }

        public override LidType GetLidType()
        {
            CookProcessData cpd = cProc.cookProcessData;
            // Hotpan pots get the hotpan lid and any other pot type the other lid; no process data
            // gives Undefined.
            cProc.lidType = cpd == null ? LidType.Undefined : cpd.Pottype == PotType.Hotpan ? LidType.HotpanSingleWall : LidType.DuromaticSingleWall;
            return cProc.lidType;
        }

        public override float GetHeatLoss_W(float temp, int powerLevel)
        {
            // convection over the pot surface
            return (float)(Physics.ALPHA_CONVECTION * (shell.GetPotSideArea_m2() + shell.GetPotTopArea_m2()) * (temp - tempConst.TEMP_AMBIENT));
        }

        public override float GetFoodHeatCapacity_kJ()
        {
            return (float)(cProc.food_mass * Physics.SPECIFIC_HEAT_CAPACITY_WATER / 1000 * 100);
        }

        public override double GetAbsorptionExponent()
        {
            // Big pieces take heat with the square root of the gradient, other food linearly;
            // GetAbsorptionRate applies this exponent.
            return cProc.cookProcessData.Foodkind == FoodKind.big_pieces ? 0.5 : 1.0;
        }

        public override double GetAbsorptionScaling()
        {
            // Zero when no heat capacity is known, instead of dividing by zero.
            return cProc.heatCapacityFood > 0 ? 1.0 / cProc.heatCapacityFood : 0;
        }

        public override double GetAbsorptionRate()
        {
            // Negative gradients count as no absorption. Example: 0.04 K/s with big pieces gives
            // 0.2 × heat capacity.
            return Math.Pow(Math.Max(0, cGrad.currentGrad), shell.GetAbsorptionExponent()) * cProc.heatCapacityFood;
        }

        public override float SetTargetTemperature(float newTargetT)
        {
            // Clamped to 60–121 °C, with a control band of ±3 K around it. Example: 130 gives 121,
            // upper limit 124 and lower limit 118.
            float target = Math.Max(tempConst.TEMP_TARGET_MIN, Math.Min(tempConst.TEMP_TARGET_MAX, newTargetT));
            cTemp.targetTemperature = target;
            cTemp.upperTempLimit = target + tempConst.TEMP_TARGET_CONTROL_TOLERANCE;
            shell.GetLowerControlLimitTemperature();
            if (cProc.cookProcessData != null)
            {
                // The clamped value is written to ModifiedCookTemp_C; SetProcessData also stores
                // it as OrigCookTemp_C.
                cProc.cookProcessData.ModifiedCookTemp_C = target;
            }
            return target;
        }

        public override bool SetFoodkind(FoodKind foodKind)
        {
            // Reports whether the kind actually changed.
            bool changed = cProc.cookProcessData.Foodkind != foodKind;
            cProc.cookProcessData.Foodkind = foodKind;
            return changed;
        }

        public override FoodKind? SetUseSieve(bool useSieve)
        {
            cProc.cookProcessData.UseSieve = useSieve;
            // Only reports a kind: with the sieve it is big pieces, otherwise the kind already
            // set; Foodkind itself is left unchanged.
            return useSieve ? FoodKind.big_pieces : cProc.cookProcessData.Foodkind;
        }
    }
}
