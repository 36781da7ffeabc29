using System;
using System.Runtime.CompilerServices;
using System.Linq;

namespace ComfortControl
{
    /// <summary>
    /// Class that implements stove specifc functionalities
    /// </summary>
    public abstract class ComfortDefault : Comfort
    {
        /// <summary>
        /// Event to notify that a ordinary message is received
        /// </summary>
        public override event OrdinaryMessageEventHandler OrdinaryMessageNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { Inner.OrdinaryMessageNotification += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { Inner.OrdinaryMessageNotification -= value; }
        }

        /// <summary>
        /// Event to notify that a power level is requested
        /// </summary>
        public override event PowerRequestNotificationEventHandler PowerRequestNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { Inner.PowerRequestNotification += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { Inner.PowerRequestNotification -= value; }
        }
        /// <summary>
        /// Event to notify that a error message is received
        /// </summary>
        public override event GenericMessageEventHandler ErrorMessageNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { Inner.ErrorMessageNotification += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { Inner.ErrorMessageNotification -= value; }
        }
        /// <summary>
        /// Event to notify that a connection message is requested
        /// </summary>
        public override event ConnectionMessageEventHandler ConnectionMessageNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { Inner.ConnectionMessageNotification += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { Inner.ConnectionMessageNotification -= value; }
        }

        /// <summary>
        /// Event to notofy the cooking time
        /// </summary>
        public override event TimeNotificationEventHandler CookTimeNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { Inner.CookTimeNotification += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { Inner.CookTimeNotification -= value; }
        }

        /// <summary>
        /// Event to notofy the total time
        /// </summary>
        public override event TimeNotificationEventHandler TotalTimeNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { Inner.TotalTimeNotification += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { Inner.TotalTimeNotification -= value; }
        }

        /// <summary>
        /// Event to notofy the heat up time
        /// </summary>
        public override event TimeNotificationEventHandler HeatUpTimeNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { Inner.HeatUpTimeNotification += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { Inner.HeatUpTimeNotification -= value; }
        }
        /// <summary>
        /// Event to notofy the steam time
        /// </summary>
        public override event TimeNotificationEventHandler SteamTimeNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { Inner.SteamTimeNotification += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { Inner.SteamTimeNotification -= value; }
        }

        /// <summary>
        /// Event to notify that the hmi needs to update
        /// </summary>
        public override event TimeNotificationEventHandler NextInteractionTimeNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { Inner.NextInteractionTimeNotification += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { Inner.NextInteractionTimeNotification -= value; }
        }

        /// <summary>
        /// Event to notify that the status bar showing in percent needs to update
        /// </summary>
        public override event PercentNotificationEventHandler PercentNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { Inner.PercentNotification += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { Inner.PercentNotification -= value; }
        }

        /// <summary>
        /// Event to notify that the temperature needs to update
        /// </summary>
        public override event TemperatureNotificationEventHandler TemperatureNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { Inner.TemperatureNotification += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { Inner.TemperatureNotification -= value; }
        }

        /// <summary>
        /// Event to notify that the control state has changed
        /// </summary>
        public override event ControlStateNotificationEventHandler ControlStateNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { Inner.ControlStateNotification += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { Inner.ControlStateNotification -= value; }
        }

        /// <summary>
        /// Event to notify that the control is started
        /// </summary>
        public override event ControlStartedEventHandler ControlStartedNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { Inner.ControlStartedNotification += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { Inner.ControlStartedNotification -= value; }
        }

        /// <summary>
        /// Event to notify that deugging info are available
        /// </summary>
        public override event DebugMessageEventHandler DebugInfoNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { Inner.DebugInfoNotification += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { Inner.DebugInfoNotification -= value; }
        }

        /// <summary>
        /// number of power levels
        /// </summary>
        public override int PowerLevels
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Inner.PowerLevels; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Inner.PowerLevels = value; }
        }

        /// <summary>
        /// is Comfort control running
        /// </summary>
        public override bool IsRunning
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Inner.IsRunning; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Inner.IsRunning = value; }
        }

        /// <summary>
        /// Stove settings of the actual stove
        /// </summary>
        public override StoveSettings MyStoveSettings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Inner.MyStoveSettings; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Inner.MyStoveSettings = value; }
        }

        /// <summary>
        /// obsolete - is raplaced by CookProcessCommand.
        /// </summary>
        [Obsolete]
        public override CookProcessData ProcessData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetCookProcessData(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetProcessData(value); }
        }

        /// <summary>
        /// Gradient at the actual time point ex: @Warming-Band C/min. @Normal-Band C/min
        /// </summary>
        public override double CurrentGradient
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Inner.CurrentGradient; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Inner.CurrentGradient = value; }
        }

        /// <summary>
        /// RSSI Value, signal strength to the stove
        /// </summary>
        public override int RSSI_Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Inner.RSSI_Value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Inner.RSSI_Value = value; }
        }

        /// <summary>
        /// time stamp of the last execution of ControlProcess() 
        /// </summary>
        public override double LastExecutionTimestamp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Inner.LastExecutionTimestamp; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Inner.LastExecutionTimestamp = value; }
        }

        /// <summary>
        /// Minimum setting temperature for the the cooking temperature
        /// </summary>
        public override int TemperatureSettingMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Inner.TemperatureSettingMin; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Inner.TemperatureSettingMin = value; }
        }

        /// <summary>
        /// Maximum setting temperature for the the cooking temperature
        /// </summary>
        public override int TemperatureSettingMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Inner.TemperatureSettingMax; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Inner.TemperatureSettingMax = value; }
        }

        /// <summary>
        /// Stove settings of the actual stove
        /// </summary>
        /// <param name="sts">Stove settings</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetStoveSettings(StoveSettings sts) { Inner.SetStoveSettings(sts); }

        /// <summary>
        /// Set cook process data
        /// </summary>
        /// <param name="cpd">Cook process data</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetProcessData(CookProcessData cpd) { Inner.SetProcessData(cpd); }

        /// <summary>
        /// The start / pause button is pressed
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ButtonPressed() { Inner.ButtonPressed(); }

        /// <summary>
        /// Power Level, Warming Level and Boost Level shown at the display
        /// </summary>
        /// <param name="powerLevel">Power level</param>
        /// <param name="warmingLevel">Warming level</param>
        /// <param name="boostLevel">Boost level</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PowerLevelFeedback(int powerLevel, int warmingLevel, int boostLevel) { Inner.PowerLevelFeedback(powerLevel, warmingLevel, boostLevel); }

        /// <summary>
        /// Power percent shown at the display
        /// </summary>
        /// <param name="percent">Percent</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PowerPercentFeedback(int percent) { Inner.PowerPercentFeedback(percent); }

        /// <summary>
        ///Optical Pot On Sensing changed state
        /// </summary>
        /// <param name="state">DM_Off or DM_On</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPotOnCooktopChanged(bool state) { Inner.OnPotOnCooktopChanged(state); }

        /// <summary>
        /// Connection to DM lost
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConnectionLost() { Inner.ConnectionLost(); }

        /// <summary>
        /// Control Loop called by frontend
        /// </summary>
        /// <param name="tempIn">temperature in</param>
        /// <param name="timestamp">time stamp</param>
        /// <param name="isConnected">is DM connected</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ControlLoopSupervision(float tempIn, double timestamp, bool isConnected) { Inner.ControlLoopSupervision(tempIn, timestamp, isConnected); }

        /// <summary>
        /// Temperature curve supervision
        /// </summary>
        /// <param name="tempIn">temperature in</param>
        /// <param name="timestamp">time stamp</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TempCurveSupervision(double tempIn, double timestamp) { Inner.TempCurveSupervision(tempIn, timestamp); }

        /// <summary>
        /// Add a actual temperature value to the temperature buffer
        /// </summary>
        /// <param name="sender">DM_Class object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AddTempCurveValue(object sender) { Inner.AddTempCurveValue(sender); }


        /// <summary>
        /// Check if common temperature curve errors occur
        /// </summary>
        /// <param name="_temp">actual temperature</param>
        /// <param name="_grad">actual gradient</param>
        /// <param name="_2ndDeriv">second derivative</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CheckTempCurve(double _temp, double _grad, double _2ndDeriv) { Inner.CheckTempCurve(_temp, _grad, _2ndDeriv); }

        /// <summary>
        /// Cook process is finished some garbage collection
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EndControl() { Inner.EndControl(); }

        /// <summary>
        /// Handling of a malfunction
        /// </summary>
        /// <param name="errorID">Id number of the error</param>
        /// <param name="userChoice">For example Terminate cooking process</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ErrorFeedback(int errorID, ErrorHandling userChoice) { Inner.ErrorFeedback(errorID, userChoice); }

        /// <summary>
        /// Adopt cooking temerature setting to last experiments
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AdaptCookTempAndTime() { Inner.AdaptCookTempAndTime(); }

        /// <summary>
        /// Initialize this class
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init() { Inner.Init(); }

        /// <summary>
        /// set the cooking time
        /// </summary>
        /// <param name="cookTime_min">cooking time in minutes</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetCookingTime(float cookTime_min) { Inner.SetCookingTime(cookTime_min); }

        /// <summary>
        ///  set the cooking time
        /// </summary>
        /// <param name="cookTime_min">cooking time in minutes</param>
        /// <param name="softCook_min">Time when to reach cooking temperature</param>
        /// <param name="newTotalTime_min">New total time</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetCookingTime(float cookTime_min, float? softCook_min, float? newTotalTime_min) { Inner.SetCookingTime(cookTime_min, softCook_min, newTotalTime_min); }

        /// <summary>
        /// Set cooling behaviour of lid and valve during cookdown and keepwarm phase
        /// </summary>
        /// <param name="coolingBehaviour">Cooling behaviour, OPEN_LID_OPEN_VALVE, OPEN_LID_CLOSE_VALVE or CLOSE_LID_OPEN_VALVE</param>
        /// <param name="setSelection">Optionally: set selection</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetCoolingBehaviour(Cooling coolingBehaviour, bool setSelection) { Inner.SetCoolingBehaviour(coolingBehaviour, setSelection); }

        /// <summary>
        /// set how full the pot is (Low, Medium, Full)
        /// </summary>
        /// <param name="fillGrade">Grade of pot filling set by user</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetFoodAmount(PotFilling fillGrade) { Inner.SetFoodAmount(fillGrade); }

        /// <summary>
        /// RSSI Value, signal strength to the stove
        /// </summary>
        /// <param name="signalStrength">signal strengt to the stove</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SignalStrength(float signalStrength) { Inner.SignalStrength(signalStrength); }

        /// <summary>
        /// Execute the start request
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StartControl() { Inner.StartControl(); }

        /// <summary>
        /// Calculates the overheat temperature to protect damage of the material of the pot
        /// Is the OutsideOverheatTemperature passed from the backend system, the OutsideOverheatTemperaure is used, otherwise
        /// the OverheatTemperature is calculated dependent of the boiling temperature
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ComputeOverheatTemperature() { Inner.ComputeOverheatTemperature(); }

        /// <summary>
        /// Calculate the boil temperature based on the height above see level
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CalculateBoilTemperature() { Inner.CalculateBoilTemperature(); }

        /// <summary>
        /// Calculate the gradient speed factor of the food
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CalculateCoolSpeedFactor() { Inner.CalculateCoolSpeedFactor(); }

        /// <summary>
        /// Calculate the heat absorption based on the length of each interval
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CalculateHeatAbsorption() { Inner.CalculateHeatAbsorption(); }

        /// <summary>
        /// Calculation of the gradient dependent of the temperature and the cooking ratio
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CalculateMainRampGrad() { Inner.CalculateMainRampGrad(); }

        /// <summary>
        /// Calculates misfMax and misfMin factor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CalculateMisfunctionTolerance() { Inner.CalculateMisfunctionTolerance(); }

        /// <summary>
        /// Calculates the PowerLevels dependent of the current power Level
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CalculatePowerLevels() { Inner.CalculatePowerLevels(); }

        /// <summary>
        /// Used to compute the low power level for K11/2
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ComputePowerLevelLow() { Inner.ComputePowerLevelLow(); }

        /// <summary>
        /// Clear the Displayed Command to allow adding a new One
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ClearDisplayedCommand() { Inner.ClearDisplayedCommand(); }

        /// <summary>
        /// Loop for the control process called in the frontend
        /// </summary>
        /// <param name="new_temp">actual temperature</param>
        /// <param name="timestamp">time stamp</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ControlLoop(float new_temp, double timestamp) { Inner.ControlLoop(new_temp, timestamp); }

        /// <summary>
        /// Estimation of the temperature after a food adding process 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ComputeAddFoodTemperature() { Inner.ComputeAddFoodTemperature(); }

        /// <summary>
        /// Display a new message to the HMI
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DisplayNewMessage() { Inner.DisplayNewMessage(); }

        /// <summary>
        /// Enter the pause state
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EnterPause() { Inner.EnterPause(); }

        /// <summary>
        /// Checks which error occured and takes care that control process is terminated if needed
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ErrorHandler() { Inner.ErrorHandler(); }

        /// <summary>
        /// Exit the pause state and restart for staying in the last power level
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ExitPause() { Inner.ExitPause(); }

        /// <summary>
        /// Fake temperature method, when stove is off and Lid is opened
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FakeTempValues_LidOpen() { Inner.FakeTempValues_LidOpen(); }

        /// <summary>
        /// fake temperature when slow heating is executed
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FakeTempValues_Heating() { Inner.FakeTempValues_Heating(); }

        /// <summary>
        /// Detects the gradient second derivative foot point
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FootPointDetection() { Inner.FootPointDetection(); }

        /// <summary>
        /// change of the power level, error cases are included
        /// </summary>
        /// <param name="newPowerLevel">new power level</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ChangePowerLevel(int newPowerLevel) { Inner.ChangePowerLevel(newPowerLevel); }

        /// <summary>
        /// Go into offline mode and proceed to shutdown of slave
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GoOffline() { Inner.GoOffline(); }

        /// <summary>
        /// Stop offline mode and continue normally
        /// </summary>
        /// <param name="newCorrectTemp">new calculated correct temperature</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GoOnline(float newCorrectTemp) { Inner.GoOnline(newCorrectTemp); }

        /// <summary>
        /// entering steaming process after offline mode in sleep state and finishing the cook process
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GoToSteaming() { Inner.GoToSteaming(); }

        /// <summary>
        /// Gradient control and temperture-gradient  supervision  
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GradientControl() { Inner.GradientControl(); }
        /// <summary>
        /// Initialize all constants
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitConstants() { Inner.InitConstants(); }

        /// <summary>
        /// Initialize all LSE objects
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitLSEObjects() { Inner.InitLSEObjects(); }

        /// <summary>
        /// Compute rational between power levels set and ideal gradient relying to cookin behaviour
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ManageCookRatio() { Inner.ManageCookRatio(); }

        /// <summary>
        /// Manages the Misufunctions that could occure during the control process
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfunctionManager() { Inner.MisfunctionManager(); }

        /// <summary>
        /// Check if stove is communicating
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckStoveConnection() { Inner.MisfMan_CheckStoveConnection(); }

        /// <summary>
        /// Check if misfunction is not present and heating is on
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckHeatingOn() { Inner.MisfMan_CheckHeatingOn(); }

        /// <summary>
        /// check if dry start process is done correctly
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckDryStart() { Inner.MisfMan_CheckDryStart(); }

        /// <summary>
        /// Check if stagnation misfunction is persistent
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckStagnation() { Inner.MisfMan_CheckStagnation(); }

        /// <summary>
        /// Check if opening misfunction is persistent
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckOpening() { Inner.MisfMan_CheckOpening(); }

        /// <summary>
        /// Check if valve closure misfunction is persistent
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckValveClosure() { Inner.MisfMan_CheckValveClosure(); }

        /// <summary>
        /// check if overboil misfunction is persistent
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckOverboil() { Inner.MisfMan_CheckOverboil(); }

        /// <summary>
        /// Check if PotOnStove is dependet of correct ideal gradient
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckPotOnStove() { Inner.MisfMan_CheckPotOnStove(); }

        /// <summary>
        /// Clear a error immediately if it is solved
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_ClearSolvedError() { Inner.MisfMan_ClearSolvedError(); }

        /// <summary>
        /// Notify a connection status message
        /// </summary>
        /// <param name="ea">Connection messages</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyConnectionMessage(GenericMessageEventArgs ea) { Inner.NotifyConnectionMessage(ea); }

        /// <summary>
        /// Notify the cooking time each second
        /// </summary>
        /// <param name="time_sec">cooking time in seconds</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyCookTime(int time_sec) { Inner.NotifyCookTime(time_sec); }

        /// <summary>
        /// Notify a error message
        /// </summary>
        /// <param name="errorID">Error id number</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyErrorMessage(int errorID) { Inner.NotifyErrorMessage(errorID); }

        /// <summary>
        /// Notify the heat up time each second
        /// </summary>
        /// <param name="time_sec">heat up time in seconds</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyHeatUpTime(int time_sec) { Inner.NotifyHeatUpTime(time_sec); }

        /// <summary>
        ///  Notify the time of the next interaction
        /// </summary>
        /// <param name="time_sec">Time of next interaction</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyNextInteractionTime(int time_sec) { Inner.NotifyNextInteractionTime(time_sec); }

        /// <summary>
        /// Notify a ordinary message
        /// </summary>
        /// <param name="ea">Ordinary message</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyOrdinaryMessage(OrdinaryMessageEventArgs ea) { Inner.NotifyOrdinaryMessage(ea); }

        /// <summary>
        /// Notify that a power level is requested
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyPowerLevelRequest() { Inner.NotifyPowerLevelRequest(); }

        /// <summary>
        /// notify the current Percent value of the cook process
        /// </summary>
        /// <param name="percent">Percent value</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyPercent(int percent) { Inner.NotifyPercent(percent); }

        /// <summary>
        /// notify that the control is started
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyStart() { Inner.NotifyStart(); }

        /// <summary>
        ///  notify the new status of the control process
        /// </summary>
        /// <param name="state">DM_State</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyState(DM_State state) { Inner.NotifyState(state); }

        /// <summary>
        /// Notify the steaming time each second
        /// </summary>
        /// <param name="time_sec">Steam time in seconds</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifySteamTime(int time_sec) { Inner.NotifySteamTime(time_sec); }

        /// <summary>
        /// notify the current temperature to the hmi
        /// </summary>
        /// <param name="temperature">Temperature in degree Celsius</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyTemperature(double temperature) { Inner.NotifyTemperature(temperature); }

        /// <summary>
        ///  Notify the total time each second
        /// </summary>
        /// <param name="time_sec">Cooking time in seconds</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyTotalTime(int time_sec) { Inner.NotifyTotalTime(time_sec); }

        /// <summary>
        /// notify the debugging info to the hmi
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyDebugInfo() { Inner.NotifyDebugInfo(); }

        /// <summary>
        /// Assure that the cooking water boiling at the same power level always to avoid the stobbing behaviour
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ResetCookRatio() { Inner.ResetCookRatio(); }

        /// <summary>
        /// reset all the Error Counter to allow functionality of a new process
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ResetErrorCounters() { Inner.ResetErrorCounters(); }

        /// <summary>
        /// Set the default gradients dependent on the cooking point
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetDefaultGradients() { Inner.SetDefaultGradients(); }

        /// <summary>
        /// Average the steam gradient
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SteamGradientAverage() { Inner.SteamGradientAverage(); }

        /// <summary>
        /// Time overflow and time value to display management
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TimeManagement() { Inner.TimeManagement(); }

        /// <summary>
        /// Detects the top point algorithm , too high temperature management & fooding management
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TopPointDetection() { Inner.TopPointDetection(); }

        /// <summary>
        /// Stove turn off management, for slow heat up, cook down, keepwarm process
        /// </summary>
        /// <param name="time2turnOff">time to turn off the stove automatically</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TurnOffManagement(double time2turnOff) { Inner.TurnOffManagement(time2turnOff); }
        /// <summary>
        /// Manage the Temperature signal to detect the end of the water boiling phase ,
        /// the valve closure is sufficient and allow to begin either the cook down phase or simply the cook phase
        /// </summary>
        /// <param name="nPoints">Number of points during the cooking process</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ValveDetection(int nPoints) { Inner.ValveDetection(nPoints); }

        /// <summary>
        /// wave pattern detection 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WaveRecognition() { Inner.WaveRecognition(); }

        /// <summary>
        /// Reset wave signal process
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WaveReset() { Inner.WaveReset(); }

        /// <summary>
        /// Waves-related function: in this function we put the counter waves to zero and make a rollback
        /// on the non-percolated values in order to repeat the detection process starting from a wave-free 
        /// temperature signal. This function is called during the control loop when no wave are detected for a long time
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WaveWarmRestart() { Inner.WaveWarmRestart(); }

        /// <summary>
        /// Set up PID Paramters with machine and process constants
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetPIDParameters() { Inner.SetPIDParameters(); }

        /// <summary>
        /// Run the PID control
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ExtendedPIDControl() { Inner.ExtendedPIDControl(); }

        /// <summary>
        /// Run the finite state machine, step funciton
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StateMachine() { Inner.StateMachine(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_Init() { Inner.SM_ExecuteState_Init(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_Ready() { Inner.SM_ExecuteState_Ready(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_Heating() { Inner.SM_ExecuteState_Heating(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerEnterFromHeating() { Inner.SM_ExecuteState_LowPowerEnterFromHeating(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerTransientFromHeating() { Inner.SM_ExecuteState_LowPowerTransientFromHeating(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerEnterFromOff() { Inner.SM_ExecuteState_LowPowerEnterFromOff(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerTransientFromOff() { Inner.SM_ExecuteState_LowPowerTransientFromOff(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerControl() { Inner.SM_ExecuteState_LowPowerControl(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_PowerOffEnter() { Inner.SM_ExecuteState_PowerOffEnter(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_PowerOffTransient() { Inner.SM_ExecuteState_PowerOffTransient(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_PowerOffControl() { Inner.SM_ExecuteState_PowerOffControl(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_OffTheStove() { Inner.SM_ExecuteState_OffTheStove(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_SteamingEnter() { Inner.SM_ExecuteState_SteamingEnter(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_SteamingControl() { Inner.SM_ExecuteState_SteamingControl(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_WaitForPressureless() { Inner.SM_ExecuteState_WaitForPressureless(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_CookingEnd() { Inner.SM_ExecuteState_CookingEnd(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_Terminate() { Inner.SM_ExecuteState_Terminate(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_Pause() { Inner.SM_ExecuteState_Pause(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_Offline() { Inner.SM_ExecuteState_Offline(); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DetectBoilTemperature() { Inner.DetectBoilTemperature(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ComfortDefault() { }

        // value-returning members: forwarded to the wrapped layer

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override CookProcessData GetCookProcessData() { return Inner.GetCookProcessData(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override UserMessageKind GetMessageKind(UserMessages messageID) { return Inner.GetMessageKind(messageID); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID, bool playSound, bool showButton, int powerInfo, int timeInfo) { return Inner.CreateOrdinaryMessageEventArgs(messageID, playSound, showButton, powerInfo, timeInfo); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID, bool playSound, bool showButton, int powerInfo) { return Inner.CreateOrdinaryMessageEventArgs(messageID, playSound, showButton, powerInfo); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID, bool playSound, bool showButton) { return Inner.CreateOrdinaryMessageEventArgs(messageID, playSound, showButton); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID, bool playSound) { return Inner.CreateOrdinaryMessageEventArgs(messageID, playSound); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID) { return Inner.CreateOrdinaryMessageEventArgs(messageID); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override OrdinaryMessageEventArgs CreateOrdinaryMessageEventArgs(UserMessages messageID, int timeInfo) { return Inner.CreateOrdinaryMessageEventArgs(messageID, timeInfo); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override OrdinaryMessageEventArgs CreateCookingEndMessage() { return Inner.CreateCookingEndMessage(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override OrdinaryMessageEventArgs CreateSteamingMessage(int timeUntil) { return Inner.CreateSteamingMessage(timeUntil); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PowerRequestNotificationEventArgs CreatePowerNotificationEventArgs(int powerLevel) { return Inner.CreatePowerNotificationEventArgs(powerLevel); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override GenericMessageEventArgs CreateConnectionMessageEventArgs(int messageID, int timeInfo) { return Inner.CreateConnectionMessageEventArgs(messageID, timeInfo); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override GenericMessageEventArgs CreateConnectionMessageEventArgs(bool connected) { return Inner.CreateConnectionMessageEventArgs(connected); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override GenericMessageEventArgs CreateConnectionMessageEventArgs(bool connected, int timeBeforeOffline) { return Inner.CreateConnectionMessageEventArgs(connected, timeBeforeOffline); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetVersion(string appVersion) { return Inner.GetVersion(appVersion); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int EstimateTotalCookTime_min() { return Inner.EstimateTotalCookTime_min(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TimeSpan EstimateTotalCookTime() { return Inner.EstimateTotalCookTime(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TimeSpan EstimateHeatingTime() { return Inner.EstimateHeatingTime(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TimeSpan EstimateCookTime() { return Inner.EstimateCookTime(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TimeSpan EstimateCoolTime() { return Inner.EstimateCoolTime(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double GetCoolingTolerance() { return Inner.GetCoolingTolerance(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetSampleTime() { return Inner.GetSampleTime(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double GetCoolingEndTemperature() { return Inner.GetCoolingEndTemperature(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsLowTempCookingProcess() { return Inner.IsLowTempCookingProcess(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int EstimateTotalCookTime_min(CookProcessData cpd) { return Inner.EstimateTotalCookTime_min(cpd); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int TotCookTime_getTotalTime() { return Inner.TotCookTime_getTotalTime(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int TotCookTime_coolingSelection(double remTime, bool prudentEstimation) { return Inner.TotCookTime_coolingSelection(remTime, prudentEstimation); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int TotCookTime_coolingSelection(double remTime) { return Inner.TotCookTime_coolingSelection(remTime); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int TotCookTime_estimateCooling(double steamStartT, double calcCoolGrad, double remCookTime) { return Inner.TotCookTime_estimateCooling(steamStartT, calcCoolGrad, remCookTime); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int TotCookTime_estimateHeating() { return Inner.TotCookTime_estimateHeating(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double GetCookWeight(double temp) { return Inner.GetCookWeight(temp); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetWeightedCookTimeBetween(double startT, double endT, double gradient, int time) { return Inner.GetWeightedCookTimeBetween(startT, endT, gradient, time); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override float LinearTemperatureCorrection(float tempIn) { return Inner.LinearTemperatureCorrection(tempIn); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool UseFakedTemperatures_Heating() { return Inner.UseFakedTemperatures_Heating(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int SteamStartControl(bool execute) { return Inner.SteamStartControl(execute); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetSteamAlertTime() { return Inner.GetSteamAlertTime(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetAllowedOfflineTime(double temp) { return Inner.GetAllowedOfflineTime(temp); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double CalcSteamTemp(double remTime, double currT, double coolGrad) { return Inner.CalcSteamTemp(remTime, currT, coolGrad); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double EstimateTimeTillOverheat() { return Inner.EstimateTimeTillOverheat(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double EstimateCoolGrad() { return Inner.EstimateCoolGrad(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double EstimateCoolTime(double startT, double steamT) { return Inner.EstimateCoolTime(startT, steamT); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override float EstimateOvershoot(double grad) { return Inner.EstimateOvershoot(grad); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override float GetLowerControlLimitTemperature() { return Inner.GetLowerControlLimitTemperature(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool LowPowerCheckValveStuck() { return Inner.LowPowerCheckValveStuck(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int CalculatePercentStep() { return Inner.CalculatePercentStep(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ComputeLidOpenLimit() { return Inner.ComputeLidOpenLimit(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetIncreaseLevel() { return Inner.GetIncreaseLevel(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int CheckIncreaseLevel(int level) { return Inner.CheckIncreaseLevel(level); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int CheckIncreaseLevelByGradient(double gradient) { return Inner.CheckIncreaseLevelByGradient(gradient); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetDecreaseLevel() { return Inner.GetDecreaseLevel(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int CheckDecreaseLevelByGradient(double gradient) { return Inner.CheckDecreaseLevelByGradient(gradient); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetPowerLevelStep(sbyte action, bool execute) { return Inner.GetPowerLevelStep(action, execute); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetConsecutiveReductionActions() { return Inner.GetConsecutiveReductionActions(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetReduceLevel() { return Inner.GetReduceLevel(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int CalculatePowerLevelByPercent(int percent) { return Inner.CalculatePowerLevelByPercent(percent); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int CalculatePowerPercentByLevel(int level) { return Inner.CalculatePowerPercentByLevel(level); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool UseBoost() { return Inner.UseBoost(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool GetTurnOffDirectly(double remTime) { return Inner.GetTurnOffDirectly(remTime); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int PIDControl(double kP, double kI, double kD, double controlT) { return Inner.PIDControl(kP, kI, kD, controlT); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override float GetPotSideArea_m2() { return Inner.GetPotSideArea_m2(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override float GetPotTopArea_m2() { return Inner.GetPotTopArea_m2(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override float GetPotVolume_l() { return Inner.GetPotVolume_l(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override LidType GetLidType() { return Inner.GetLidType(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override float GetHeatLoss_W(float temp, int powerLevel) { return Inner.GetHeatLoss_W(temp, powerLevel); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override float GetFoodHeatCapacity_kJ() { return Inner.GetFoodHeatCapacity_kJ(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double GetAbsorptionExponent() { return Inner.GetAbsorptionExponent(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double GetAbsorptionScaling() { return Inner.GetAbsorptionScaling(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override double GetAbsorptionRate() { return Inner.GetAbsorptionRate(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override float SetTargetTemperature(float newTargetT) { return Inner.SetTargetTemperature(newTargetT); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool SetFoodkind(FoodKind foodKind) { return Inner.SetFoodkind(foodKind); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override FoodKind? SetUseSieve(bool useSieve) { return Inner.SetUseSieve(useSieve); }
    }
}
