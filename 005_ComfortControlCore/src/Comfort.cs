using System;

namespace ComfortControl
{
    /// <summary>
    /// Interface to the Comfort control class.
    /// </summary>
    public abstract class Comfort : IComfort
    {
        /// <summary>
        /// Reference to the core, to call its public functions with restricted access
        /// </summary>
        private ComfortCore core;

        /// <summary>
        /// Shell for multidimensional class inheritance
        /// </summary>
        private Comfort inner;

        /// <summary>
        /// Shell for multidimensional class inheritance
        /// </summary>
        private Comfort outer;

        /// <summary>
        /// Shell for multidimensional class inheritance
        /// </summary>
        private Comfort shellInstance;

        /// <summary>
        /// Shell for multidimensional class inheritance
        /// </summary>
        protected Comfort shell;

        // define events
        private OrdinaryMessageEventHandler ordinaryMessageNotification;
        private PowerRequestNotificationEventHandler powerRequestNotification;
        private GenericMessageEventHandler errorMessageNotification;
        private ConnectionMessageEventHandler connectionMessageNotification;
        private TimeNotificationEventHandler cookTimeNotification;
        private TimeNotificationEventHandler totalTimeNotification;
        private TimeNotificationEventHandler heatUpTimeNotification;
        private TimeNotificationEventHandler steamTimeNotification;
        private TimeNotificationEventHandler nextInteractionTimeNotification;
        private PercentNotificationEventHandler percentNotification;
        private TemperatureNotificationEventHandler temperatureNotification;
        private ControlStateNotificationEventHandler controlStateNotification;
        private ControlStartedEventHandler controlStartedNotification;
        private DebugMessageEventHandler debugInfoNotification;

        /// <summary>
        /// Number of power levels available to the user
        /// </summary>
        public abstract int PowerLevels { get; set; }

        /// <summary>
        /// Gets a value indicating whether the cooking process is running at the moment
        /// </summary>
        public abstract bool IsRunning { get; set; }

        /// <summary>
        /// Defines the stove settings used by the control algorithm
        /// </summary>
        /// <param name="sts">Settings</param>
        public abstract void SetStoveSettings(StoveSettings sts);

        /// <summary>
        /// Gets or sets the stored stove settings
        /// </summary>
        public abstract StoveSettings MyStoveSettings { get; set; }

        /// <summary>
        /// Defines a consistent cooking process setting, which can be used by the control loop
        /// </summary>
        /// <param name="cpd">Cooking process data</param>
        public abstract void SetProcessData(CookProcessData cpd);

        /// <summary>
        /// Property to quickly read and write the current cooking process data
        /// </summary>
        [Obsolete("Direct access to the Property is deprecated, please use SetProcessData() or Core.cProc.processData for R/W access", true)]
        public abstract CookProcessData ProcessData { get; set; }

        /// <summary>
        /// Returns a copy of the current cooking process data.
        /// </summary>
        /// <returns>Copied process data</returns>
        public abstract CookProcessData GetCookProcessData();

        /// <summary>
        /// Gets or sets the maximum temperature the control allows to be set
        /// </summary>
        public abstract int TemperatureSettingMax { get; set; }

        /// <summary>
        /// Gets or sets the minimum temperature the control allows to be set
        /// </summary>
        public abstract int TemperatureSettingMin { get; set; }

        /// <summary>
        /// Gets or sets the current temperature gradient
        /// </summary>
        public abstract double CurrentGradient { get; set; }

        /// <summary>
        /// Gets or sets the last received RSSI value indicating the signal strength of the connection
        /// </summary>
        public abstract int RSSI_Value { get; set; }

        /// <summary>
        /// Gets the timestamp of the last call of the control loop
        /// </summary>
        public abstract double LastExecutionTimestamp { get; set; }

        /// <summary>
        /// Notify the Comfort Control about an ordinary message
        /// </summary>
        /// <param name="ea">Ordinary message event arguments</param>
        public abstract void NotifyOrdinaryMessage(OrdinaryMessageEventArgs ea);

        /// <summary>
        /// Notify the Comfort Control about the request for a power level
        /// </summary>
        public abstract void NotifyPowerLevelRequest();

        /// <summary>
        /// Notify the Comfort Control about an error
        /// </summary>
        public abstract void NotifyErrorMessage(int errorID);

        /// <summary>
        /// Notify the Comfort Control about a connection signal
        /// </summary>
        /// <param name="ea">Generic message event arguments</param>
        public abstract void NotifyConnectionMessage(GenericMessageEventArgs ea);

        /// <summary>
        /// Notify the Comfort Control about a changed cook time.
        /// </summary>
        /// <param name="time_sec">Cook time in seconds</param>
        public abstract void NotifyCookTime(int time_sec);

        /// <summary>
        /// Notify the Comfort Control about a changed total time.
        /// </summary>
        /// <param name="time_sec">Total remaining cook time in seconds</param>
        public abstract void NotifyTotalTime(int time_sec);

        /// <summary>
        /// Notify the Comfort Control about a changed heat up time.
        /// </summary>
        /// <param name="time_sec">Heat up time in seconds</param>
        public abstract void NotifyHeatUpTime(int time_sec);

        /// <summary>
        /// Notify the Comfort Control about the steaming time.
        /// </summary>
        /// <param name="time_sec">Steaming time in seconds</param>
        public abstract void NotifySteamTime(int time_sec);

        /// <summary>
        /// Notify the Comfort Control about the next recommended interaction time.
        /// </summary>
        /// <param name="time_sec">Time in seconds</param>
        public abstract void NotifyNextInteractionTime(int time_sec);

        /// <summary>
        /// Notify the Comfort Control about changed cook process percent
        /// </summary>
        /// <param name="percent">Percent</param>
        public abstract void NotifyPercent(int percent);

        /// <summary>
        /// Notify the Comfort Control about a changed state
        /// </summary>
        /// <param name="state">State</param>
        public abstract void NotifyState(DM_State state);

        /// <summary>
        /// Notify the Comfort Control about a new temperature measurement
        /// </summary>
        /// <param name="temperature">Measured temperature</param>
        public abstract void NotifyTemperature(double temperature);

        /// <summary>
        /// Notifies the Comfort Control about the start of its control loop
        /// </summary>
        public abstract void NotifyStart();

        /// <summary>
        /// Notifies the Comfort Control about debug information
        /// </summary>
        public abstract void NotifyDebugInfo();

        /// <summary>
        /// Clears the displayed command
        /// </summary>
        public abstract void ClearDisplayedCommand();

        /// <summary>
        /// Forces the display to show a new message, which is currently in the message queue
        /// </summary>
        public abstract void DisplayNewMessage();

        /// <summary>
        /// Translates a MessageID to kind constant
        /// </summary>
        /// <param name="messageID">User message id</param>
        /// <returns>User message kind</returns>
        public abstract UserMessageKind GetMessageKind(UserMessages messageID);

        /// <summary>
        /// Creates an ordinary message event argument for generic messages
        /// </summary>
        /// <param name="messageID">User message id</param>
        /// <param name="playSound">Play sound</param>
        /// <param name="showButton">Show button</param>
        /// <param name="powerInfo">The power info</param>
        /// <param name="timeInfo">The time info</param>
        /// <returns>Ordinary message event argument</returns>
        public abstract OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID, bool playSound,
            bool showButton, int powerInfo, int timeInfo);

        /// <summary>
        /// Creates an ordinary message event argument for generic messages
        /// </summary>
        /// <param name="messageID">User message id</param>
        /// <param name="playSound">Play sound</param>
        /// <param name="showButton">Show button</param>
        /// <param name="powerInfo">The power info</param>
        /// <returns>Ordinary message event argument</returns>
        public abstract OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID, bool playSound,
            bool showButton, int powerInfo);

        /// <summary>
        /// Creates an ordinary message event argument for generic messages
        /// </summary>
        /// <param name="messageID">User message id</param>
        /// <param name="playSound">Play sound</param>
        /// <param name="showButton">Show button</param>
        /// <returns>Ordinary message event argument</returns>
        public abstract OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID, bool playSound, bool showButton);

        /// <summary>
        /// Creates an ordinary message event argument for generic messages
        /// </summary>
        /// <param name="messageID">User message id</param>
        /// <param name="playSound">Play sound</param>
        /// <returns>Ordinary message event argument</returns>
        public abstract OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID, bool playSound);

        /// <summary>
        /// Creates an ordinary message event argument for generic messages
        /// </summary>
        /// <param name="messageID">User message id</param>
        /// <returns>Ordinary message event argument</returns>
        public abstract OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID);

        /// <summary>
        /// Creates an ordinary message event argument for generic messages
        /// </summary>
        /// <param name="messageID">User message id</param>
        /// <param name="timeInfo">Time info</param>
        /// <returns>Ordinary message event argument</returns>
        public abstract OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID, int timeInfo);

        /// <summary>
        /// Create a message, which indicates that the cooking process ends
        /// </summary>
        /// <returns>Ordinary message event argument</returns>
        public abstract OrdinaryMessageEventArgs CreateCookingEndMessage();

        /// <summary>
        /// Creates a steaming message
        /// </summary>
        /// <param name="timeUntil">Time until message deadline should be shown</param>
        /// <returns>Ordinary message event argument</returns>
        public abstract OrdinaryMessageEventArgs CreateSteamingMessage(int timeUntil);

        /// <summary>
        /// Creates a power notification event args object
        /// </summary>
        /// <param name="powerLevel">Power level</param>
        /// <returns>Power notification event args object</returns>
		public abstract PowerRequestNotificationEventArgs CreatePowerNotificationEventArgs(int powerLevel);

        /// <summary>
        /// Creates a generic message event argument for simple messages
        /// </summary>
        /// <param name="messageID">Message identifier</param>
        /// <param name="timeInfo">Time info</param>
        /// <returns>Generic message event argument</returns>
        public abstract GenericMessageEventArgs CreateConnectionMessageEventArgs(int messageID, int timeInfo);

        /// <summary>
        /// Creates a generic message event argument for simple messages
        /// </summary>
        /// <param name="connected">Determines if the device is connected</param>
        /// <returns>Generic message event argument</returns>
        public abstract GenericMessageEventArgs CreateConnectionMessageEventArgs(bool connected);

        /// <summary>
        /// Creates a generic message event argument for simple messages
        /// </summary>
        /// <param name="connected">Determines if the device is connected</param>
        /// <param name="timeBeforeOffline">The time information</param>
        /// <returns>Generic message event argument</returns>
        public abstract GenericMessageEventArgs CreateConnectionMessageEventArgs(bool connected, int timeBeforeOffline);

        /// <summary>
        /// Starts the control loop
        /// </summary>
        public abstract void StartControl();

        /// <summary>
        /// Stops the control loop
        /// </summary>
        public abstract void EndControl();

        /// <summary>
        /// Initializes all control states and variables
        /// </summary>
        public abstract void Init();

        /// <summary>
        /// Initializes the predefined constants
        /// </summary>
        public abstract void InitConstants();

        /// <summary>
        /// Initializes the LSE objects
        /// </summary>
        public abstract void InitLSEObjects();

        public abstract string GetVersion(string appVersion);

        /// <summary>
        /// Estimates the total cook time till the end of the cooking process
        /// </summary>
        /// <returns>The estimated total cook time in minutes</returns>
        public abstract int EstimateTotalCookTime_min();

        /// <summary>
        /// Estimates the total cook time till the end of the cooking process
        /// </summary>
        /// <returns>A TimeSpan, which estimates the complete cook process</returns>
        public abstract TimeSpan EstimateTotalCookTime();

        /// <summary>
        /// Estimates the heating time
        /// </summary>
        /// <returns>The estimated heating time</returns>
        public abstract TimeSpan EstimateHeatingTime();

        /// <summary>
        /// Calculates the pure cook time
        /// </summary>
        /// <returns>The estimated cook time</returns>
        public abstract TimeSpan EstimateCookTime();

        /// <summary>
        /// Calculates the time for the cool down phase
        /// </summary>
        /// <returns>The estimated cool down time</returns>
        public abstract TimeSpan EstimateCoolTime();

        public abstract double GetCoolingTolerance();

        public abstract int GetSampleTime();

        public abstract double GetCoolingEndTemperature();

        /// <summary>
        /// Specifies if the cooking process is a low temperature cooking process
        /// </summary>
        /// <returns>Value if it is a low temp cooking process</returns>
        public abstract bool IsLowTempCookingProcess();

        public abstract void AdaptCookTempAndTime();

        /// <summary>
        /// Estimates the total cook time for the given cooking process data
        /// </summary>
        /// <param name="cpd">Cooking process data</param>
        /// <returns>The estimated total cook time in minutes</returns>
        public abstract int EstimateTotalCookTime_min(CookProcessData cpd);

        /// <summary>
        /// Total cooking time estimate.
        /// </summary>
        /// <returns>Total estimated cooking time</returns>
        public abstract int TotCookTime_getTotalTime();

        public abstract int TotCookTime_coolingSelection(double remTime, bool prudentEstimation);

        public abstract int TotCookTime_coolingSelection(double remTime);

        public abstract int TotCookTime_estimateCooling(double steamStartT, double calcCoolGrad, double remCookTime);

        public abstract int TotCookTime_estimateHeating();

        public abstract void TimeManagement();

        /// <summary>
        /// Calculates the temperature-based cook weight
        /// </summary>
        /// <param name="temp">Temperature</param>
        /// <returns>Cook weight</returns>
        public abstract double GetCookWeight(double temp);

        /// <summary>
        /// Calculates the weighted cook time between two temperatures.
        /// </summary>
        /// <param name="startT">Start temperature</param>
        /// <param name="endT">End temperature</param>
        /// <param name="gradient">Gradient</param>
        /// <param name="time">Measured time</param>
        /// <returns>Weighted time</returns>
        public abstract int GetWeightedCookTimeBetween(double startT, double endT, double gradient, int time);

        /// <summary>
        /// Supervises the control loop.
        /// </summary>
        /// <param name="tempIn">Current temperature</param>
        /// <param name="timestamp">Timestamp</param>
        /// <param name="isConnected">Indicates if there is a connection</param>
        public abstract void ControlLoopSupervision(float tempIn, double timestamp, bool isConnected);

        /// <summary>
        /// Supervises the temperature curve and its derivatives.
        /// </summary>
        /// <param name="tempIn">Current temperature</param>
        /// <param name="timestamp">Timestamp in ms</param>
        public abstract void TempCurveSupervision(double tempIn, double timestamp);

        /// <summary>
        /// Adds a value to the temperature curve.
        /// </summary>
        public abstract void AddTempCurveValue(object sender);

        public abstract void CheckTempCurve(double _temp, double _grad, double _2ndDeriv);

        /// <summary>
        /// Temperature correction maps the measured temperature to a more precise one
        /// that represents the actual internal pot temperature
        /// </summary>
        /// <param name="tempIn">Inner sensor measured temperature</param>
        /// <returns>Corrected temperature</returns>
        public abstract float LinearTemperatureCorrection(float tempIn);

        public abstract void FakeTempValues_LidOpen();

        public abstract void FakeTempValues_Heating();

        public abstract bool UseFakedTemperatures_Heating();

        /// <summary>
        /// Performs the fundamental control methods and calls the state machine
        /// </summary>
        /// <param name="new_temp">Measured temperature</param>
        /// <param name="timestamp">Timestamp in ms</param>
        public abstract void ControlLoop(float new_temp, double timestamp);

        /// <summary>
        /// Computes the temperature value used after a food addition event.
        /// </summary>
        public abstract void ComputeAddFoodTemperature();

        public abstract void GoToSteaming();

        public abstract int SteamStartControl(bool execute);

        public abstract int GetSteamAlertTime();

        /// <summary>
        /// Manages the turn-off at a given time.
        /// </summary>
        /// <param name="time2turnOff">Remaining time, which means that zero = turn off</param>
        public abstract void TurnOffManagement(double time2turnOff);

        public abstract void ExitPause();

        public abstract void EnterPause();

        public abstract void GoOffline();

        public abstract int GetAllowedOfflineTime(double temp);

        public abstract void GoOnline(float newCorrectTemp);

        /// <summary>
        /// Computes the overheat temperature.
        /// </summary>
        public abstract void ComputeOverheatTemperature();

        /// <summary>
        /// Steam temperature estimation
        /// </summary>
        /// <returns>The estimated steam temperature</returns>
        public abstract double CalcSteamTemp(double remTime, double currT, double coolGrad);

        /// <summary>
        /// Estimates the time needed to reach the overheat temperature
        /// </summary>
        /// <returns>The estimated time till overheat</returns>
        public abstract double EstimateTimeTillOverheat();

        public abstract void SetDefaultGradients();

        /// <summary>
        /// Evaluates the current temperature gradient
        /// </summary>
        public abstract void GradientControl();

        public abstract double EstimateCoolGrad();

        public abstract double EstimateCoolTime(double startT, double steamT);

        public abstract void SteamGradientAverage();

        /// <summary>
        /// Estimates the temperature overshoot
        /// </summary>
        /// <returns>Estimated temperature overshoot</returns>
        public abstract float EstimateOvershoot(double grad);

        /// <summary>
        /// Valve detection
        /// </summary>
        /// <param name="nPoints">Number of points to calculate average</param>
        public abstract void ValveDetection(int nPoints);

        /// <summary>
        /// Detects the boil temperature
        /// </summary>
        public abstract void DetectBoilTemperature();

        public abstract void CalculateMainRampGrad();

        public abstract void TopPointDetection();

        public abstract void FootPointDetection();

        public abstract void CalculateBoilTemperature();

        /// <summary>
        /// Gets the lower control limit temperature.
        /// </summary>
        /// <returns>LowerLimitTemperature in deg C</returns>
        public abstract float GetLowerControlLimitTemperature();

        /// <summary>
        /// Checks in the Low Power Control state whether the valve got stuck
        /// </summary>
        /// <returns>Returns true, if the valve got stuck</returns>
        public abstract bool LowPowerCheckValveStuck();

        /// <summary>
        /// Manages the cook ratio.
        /// </summary>
        public abstract void ManageCookRatio();

        public abstract void ResetCookRatio();

        public abstract int CalculatePercentStep();

        public abstract void ErrorFeedback(int errorID, ErrorHandling userChoice);

        public abstract void CalculateMisfunctionTolerance();

        public abstract void MisfunctionManager();

        public abstract void ErrorHandler();

        public abstract void ResetErrorCounters();

        public abstract int ComputeLidOpenLimit();

        public abstract void MisfMan_CheckStoveConnection();

        public abstract void MisfMan_CheckHeatingOn();

        /// <summary>
        /// Checks for dry start misfunctions.
        /// </summary>
        public abstract void MisfMan_CheckDryStart();

        public abstract void MisfMan_CheckStagnation();

        /// <summary>
        /// Checks for openings of the pot.
        /// </summary>
        public abstract void MisfMan_CheckOpening();

        public abstract void MisfMan_CheckValveClosure();

        public abstract void MisfMan_CheckOverboil();

        public abstract void MisfMan_CheckPotOnStove();

        public abstract void MisfMan_ClearSolvedError();

        public abstract int GetIncreaseLevel();

        /// <summary>
        /// Checks the power level against an allowed max power level.
        /// </summary>
        /// <returns>Power level change request argument</returns>
        public abstract int CheckIncreaseLevel(int level);

        /// <summary>
        /// Specifies the power increase rate, which is determined on the gradient.
        /// </summary>
        /// <returns>The power level increase rate</returns>
        public abstract int CheckIncreaseLevelByGradient(double gradient);

        public abstract int GetDecreaseLevel();

        /// <summary>
        /// Specifies the power reduction rate, which is determined on the gradient.
        /// </summary>
        /// <returns>The power level decrease rate</returns>
        public abstract int CheckDecreaseLevelByGradient(double gradient);

        public abstract int GetPowerLevelStep(sbyte action, bool execute);

        public abstract int GetConsecutiveReductionActions();

        public abstract void CalculatePowerLevels();

        public abstract void ComputePowerLevelLow();

        public abstract int GetReduceLevel();

        public abstract int CalculatePowerLevelByPercent(int percent);

        public abstract int CalculatePowerPercentByLevel(int level);

        public abstract bool UseBoost();

        /// <summary>
        /// Decides whether the stove is to be turned off directly.
        /// </summary>
        /// <returns>decision to turn off (true = turn off)</returns>
        public abstract bool GetTurnOffDirectly(double remTime);

        public abstract void ChangePowerLevel(int newPowerLevel);

        public abstract void WaveReset();

        public abstract void WaveWarmRestart();

        public abstract void WaveRecognition();

        /// <summary>
        /// Sets the control parameters.
        /// </summary>
        public abstract void SetPIDParameters();

        /// <summary>
        /// PID control implementation.
        /// </summary>
        /// <param name="kP">Proportional coefficient</param>
        /// <param name="kI">Integral coefficient</param>
        /// <param name="kD">Derivative coefficient</param>
        /// <param name="controlT">Control temperature setpoint for error calculation</param>
        /// <returns>PID controlled power level</returns>
        public abstract int PIDControl(double kP, double kI, double kD, double controlT);

        /// <summary>
        /// Extended PID control.
        /// </summary>
        public abstract void ExtendedPIDControl();

        /// <summary>
        /// Is the core of the state machine.
        /// </summary>
        public abstract void StateMachine();

        /// <summary>
        /// State handler for state Init
        /// </summary>
        public abstract void SM_ExecuteState_Init();

        /// <summary>
        /// State handler for state Ready
        /// </summary>
        public abstract void SM_ExecuteState_Ready();

        /// <summary>
        /// State handler for state Heating.
        /// </summary>
        public abstract void SM_ExecuteState_Heating();

        /// <summary>
        /// State handler for state LowPowerEnterFromHeating.
        /// </summary>
        public abstract void SM_ExecuteState_LowPowerEnterFromHeating();

        /// <summary>
        /// State handler for state LowPowerTransientFromHeating.
	    /// </summary>
        public abstract void SM_ExecuteState_LowPowerTransientFromHeating();

        /// <summary>
        /// State handler for state LowPowerEnterFromOff.
        /// </summary>
        public abstract void SM_ExecuteState_LowPowerEnterFromOff();

        /// <summary>
        /// State handler for state LowPowerTransientFromOff.
        /// </summary>
        public abstract void SM_ExecuteState_LowPowerTransientFromOff();

        /// <summary>
        /// State handler for state LowPowerControl.
        /// </summary>
        public abstract void SM_ExecuteState_LowPowerControl();

        /// <summary>
        /// State handler for state PowerOffEnter.
        /// </summary>
        public abstract void SM_ExecuteState_PowerOffEnter();

        /// <summary>
        /// State handler for state PowerOffTransient.
        /// </summary>
        public abstract void SM_ExecuteState_PowerOffTransient();

        /// <summary>
        /// State handler for state PowerOffControl.
        /// </summary>
        public abstract void SM_ExecuteState_PowerOffControl();

        /// <summary>
        /// State handler for state OffTheStove.
        /// </summary>
        public abstract void SM_ExecuteState_OffTheStove();

        /// <summary>
        /// State handler for state SteamingEnter
        /// </summary>
        public abstract void SM_ExecuteState_SteamingEnter();

        /// <summary>
        /// State handler for state SteamingControl.
        /// </summary>
        public abstract void SM_ExecuteState_SteamingControl();

        /// <summary>
        /// State handler for state WaitForPressureless.
        /// </summary>
        public abstract void SM_ExecuteState_WaitForPressureless();

        /// <summary>
        /// State handler for state CookingEnd.
        /// </summary>
        public abstract void SM_ExecuteState_CookingEnd();

        public abstract void SM_ExecuteState_Terminate();

        public abstract void SM_ExecuteState_Pause();

        public abstract void SM_ExecuteState_Offline();

        // Pot & Absorption Parameters /////////////////////////////////////////////////

        /// <summary>
        /// Calculate the side area of the pot in m2.
        /// </summary>
        /// <returns>The side area.</returns>
        public abstract float GetPotSideArea_m2();

        public abstract float GetPotTopArea_m2();

        /// <summary>
        /// Calculate the volume of a pot in liters.
        /// </summary>
        /// <returns>The volume.</returns>
        public abstract float GetPotVolume_l();

        /// <summary>
        /// Gets the lid type of the pot.
        /// </summary>
        /// <returns>The lid kind.</returns>
        public abstract LidType GetLidType();

        /// <summary>
        /// Calculates the heat loss in W.
        /// </summary>
        /// <returns>The heat loss in W.</returns>
        public abstract float GetHeatLoss_W(float temp, int powerLevel);

        /// <summary>
        /// Calculate the heat capacity of the food in kJ
        /// </summary>
        /// <returns>The food heat capacity.</returns>
        public abstract float GetFoodHeatCapacity_kJ();

        /// <summary>
        /// Gets the absorption exponent.
        /// </summary>
        /// <returns>Absorption normalization parameter.</returns>
        public abstract double GetAbsorptionExponent();

        /// <summary>
        /// Gets the absorption scaling.
        /// </summary>
        /// <returns>Absorption output normalization parameter</returns>
        public abstract double GetAbsorptionScaling();

        /// <summary>
        /// Returns the absorption rate.
        /// </summary>
        /// <returns>The absorption rate.</returns>
        public abstract double GetAbsorptionRate();

        /// <summary>
        /// Calculates the heat absorption.
        /// </summary>
        public abstract void CalculateHeatAbsorption();

        // Control methods ///////////////////////////////////////////////////

        public abstract void CalculateCoolSpeedFactor();

        public abstract void SetCoolingBehaviour(Cooling coolingBehaviour, bool setSelection);

        public abstract void SetCookingTime(float cookTime_min, float? softCook_min, float? newTotalTime_min);

        public abstract void SetCookingTime(float cookTime_min);

        /// <summary>
        /// Sets the target temperature
        /// </summary>
        /// <param name="newTargetT">New target temperature</param>
        /// <returns>The adapted target temperature</returns>
        public abstract float SetTargetTemperature(float newTargetT);

        public abstract bool SetFoodkind(FoodKind foodKind);

        /// <summary>
        /// Sets the usage of the sieve
        /// </summary>
        /// <param name="useSieve">If set to <c>true</c>, the sieve is used, otherwise not.</param>
        /// <returns>The corresponding food kind or null</returns>
        public abstract FoodKind? SetUseSieve(bool useSieve);

        public abstract void SetFoodAmount(PotFilling fillGrade);

        /// <summary>
        /// Notify the Comfort Control about a pressed button
        /// </summary>
        public abstract void ButtonPressed();

        /// <summary>
        /// Handles the power level change by setting and feedbacking the value
        /// </summary>
        /// <param name="powerLevel">The needed power level</param>
        /// <param name="warmingLevel">The warming threshold power level</param>
        /// <param name="boostLevel">The booster threshold power level</param>
        public abstract void PowerLevelFeedback(int powerLevel, int warmingLevel, int boostLevel);

        /// <summary>
        /// Handles the power percent change by feedbacking the value
        /// </summary>
        /// <param name="percent">The needed power percent</param>
        public abstract void PowerPercentFeedback(int percent);

        /// <summary>
        /// Forwards a PotOnCooktop change from the hardware implementation
        /// </summary>
        /// <param name="state">State of PotOnCooktop</param>
        public abstract void OnPotOnCooktopChanged(bool state);

        /// <summary>
        /// Sets the signal strength in dBm of the connection
        /// </summary>
        /// <param name="signalStrength">Signal strength in dBm</param>
        public abstract void SignalStrength(float signalStrength);

        /// <summary>
        /// Signals the end of the connection
        /// </summary>
        public abstract void ConnectionLost();

        /// <summary>
        /// Reference to the core, to call its public functions with restricted access
        /// </summary>
        public ComfortCore Core { get { return core; } set { core = value; } }

        public Comfort Inner { get { return inner; } set { inner = value; } }

        public Comfort Outer { get { return outer; } set { outer = value; } }

        public Comfort Shell { get { return shellInstance; } set { SetShell(value); } }

        public virtual void SetShell(Comfort shell) { this.shell = shellInstance = shell; }

        // event definitions

        public virtual event OrdinaryMessageEventHandler OrdinaryMessageNotification
        {
            add { }
            remove { }
        }

        public virtual event PowerRequestNotificationEventHandler PowerRequestNotification
        {
            add { }
            remove { }
        }

        public virtual event GenericMessageEventHandler ErrorMessageNotification
        {
            add { }
            remove { }
        }

        public virtual event ConnectionMessageEventHandler ConnectionMessageNotification
        {
            add { }
            remove { }
        }

        public virtual event TimeNotificationEventHandler CookTimeNotification
        {
            add { }
            remove { }
        }

        public virtual event TimeNotificationEventHandler TotalTimeNotification
        {
            add { }
            remove { }
        }

        public virtual event TimeNotificationEventHandler HeatUpTimeNotification
        {
            add { }
            remove { }
        }

        public virtual event TimeNotificationEventHandler SteamTimeNotification
        {
            add { }
            remove { }
        }

        public virtual event TimeNotificationEventHandler NextInteractionTimeNotification
        {
            add { }
            remove { }
        }

        public virtual event PercentNotificationEventHandler PercentNotification
        {
            add { }
            remove { }
        }

        public virtual event TemperatureNotificationEventHandler TemperatureNotification
        {
            add { }
            remove { }
        }

        public virtual event ControlStateNotificationEventHandler ControlStateNotification
        {
            add { }
            remove { }
        }

        public virtual event ControlStartedEventHandler ControlStartedNotification
        {
            add { }
            remove { }
        }

        public virtual event DebugMessageEventHandler DebugInfoNotification
        {
            add { }
            remove { }
        }

    }
}
