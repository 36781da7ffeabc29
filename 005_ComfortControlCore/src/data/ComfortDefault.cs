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
            add { }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }

        /// <summary>
        /// Event to notify that a power level is requested
        /// </summary>
        public override event PowerRequestNotificationEventHandler PowerRequestNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {}
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {}
        }
        /// <summary>
        /// Event to notify that a error message is received
        /// </summary>
        public override event GenericMessageEventHandler ErrorMessageNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }
        /// <summary>
        /// Event to notify that a connection message is requested
        /// </summary>
        public override event ConnectionMessageEventHandler ConnectionMessageNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }

        /// <summary>
        /// Event to notofy the cooking time
        /// </summary>
        public override event TimeNotificationEventHandler CookTimeNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }

        /// <summary>
        /// Event to notofy the total time
        /// </summary>
        public override event TimeNotificationEventHandler TotalTimeNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }

        /// <summary>
        /// Event to notofy the heat up time
        /// </summary>
        public override event TimeNotificationEventHandler HeatUpTimeNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }
        /// <summary>
        /// Event to notofy the steam time
        /// </summary>
        public override event TimeNotificationEventHandler SteamTimeNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }

        /// <summary>
        /// Event to notify that the hmi needs to update
        /// </summary>
        public override event TimeNotificationEventHandler NextInteractionTimeNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }

        /// <summary>
        /// Event to notify that the status bar showing in percent needs to update
        /// </summary>
        public override event PercentNotificationEventHandler PercentNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }

        /// <summary>
        /// Event to notify that the temperature needs to update
        /// </summary>
        public override event TemperatureNotificationEventHandler TemperatureNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }

        /// <summary>
        /// Event to notify that the control state has changed
        /// </summary>
        public override event ControlStateNotificationEventHandler ControlStateNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }

        /// <summary>
        /// Event to notify that the control is started
        /// </summary>
        public override event ControlStartedEventHandler ControlStartedNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }

        /// <summary>
        /// Event to notify that deugging info are available
        /// </summary>
        public override event DebugMessageEventHandler DebugInfoNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { }
        }

        /// <summary>
        /// number of power levels
        /// </summary>
        public override int PowerLevels
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// is Comfort control running
        /// </summary>
        public override bool IsRunning
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Stove settings of the actual stove
        /// </summary>
        public override StoveSettings MyStoveSettings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// obsolete - is raplaced by CookProcessCommand.
        /// </summary>
        [Obsolete]
        public override CookProcessData ProcessData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Gradient at the actual time point ex: @Warming-Band C/min. @Normal-Band C/min
        /// </summary>
        public override double CurrentGradient
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// RSSI Value, signal strength to the stove
        /// </summary>
        public override int RSSI_Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// time stamp of the last execution of ControlProcess() 
        /// </summary>
        public override double LastExecutionTimestamp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Minimum setting temperature for the the cooking temperature
        /// </summary>
        public override int TemperatureSettingMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Maximum setting temperature for the the cooking temperature
        /// </summary>
        public override int TemperatureSettingMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Stove settings of the actual stove
        /// </summary>
        /// <param name="sts">Stove settings</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetStoveSettings(StoveSettings sts) { }

        /// <summary>
        /// Set cook process data
        /// </summary>
        /// <param name="cpd">Cook process data</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetProcessData(CookProcessData cpd) { }

        /// <summary>
        /// The start / pause button is pressed
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ButtonPressed() { }

        /// <summary>
        /// Power Level, Warming Level and Boost Level shown at the display
        /// </summary>
        /// <param name="powerLevel">Power level</param>
        /// <param name="warmingLevel">Warming level</param>
        /// <param name="boostLevel">Boost level</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PowerLevelFeedback(int powerLevel, int warmingLevel, int boostLevel) { }

        /// <summary>
        /// Power percent shown at the display
        /// </summary>
        /// <param name="percent">Percent</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void PowerPercentFeedback(int percent) { }

        /// <summary>
        ///Optical Pot On Sensing changed state
        /// </summary>
        /// <param name="state">DM_Off or DM_On</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPotOnCooktopChanged(bool state) { }

        /// <summary>
        /// Connection to DM lost
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ConnectionLost() { }

        /// <summary>
        /// Control Loop called by frontend
        /// </summary>
        /// <param name="tempIn">temperature in</param>
        /// <param name="timestamp">time stamp</param>
        /// <param name="isConnected">is DM connected</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ControlLoopSupervision(float tempIn, double timestamp, bool isConnected) { }

        /// <summary>
        /// Temperature curve supervision
        /// </summary>
        /// <param name="tempIn">temperature in</param>
        /// <param name="timestamp">time stamp</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TempCurveSupervision(double tempIn, double timestamp) { }

        /// <summary>
        /// Add a actual temperature value to the temperature buffer
        /// </summary>
        /// <param name="sender">DM_Class object</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AddTempCurveValue(object sender) { }


        /// <summary>
        /// Check if common temperature curve errors occur
        /// </summary>
        /// <param name="_temp">actual temperature</param>
        /// <param name="_grad">actual gradient</param>
        /// <param name="_2ndDeriv">second derivative</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CheckTempCurve(double _temp, double _grad, double _2ndDeriv) { }

        /// <summary>
        /// Cook process is finished some garbage collection
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EndControl() { }

        /// <summary>
        /// Handling of a malfunction
        /// </summary>
        /// <param name="errorID">Id number of the error</param>
        /// <param name="userChoice">For example Terminate cooking process</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ErrorFeedback(int errorID, ErrorHandling userChoice) { }

        /// <summary>
        /// Adopt cooking temerature setting to last experiments
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AdaptCookTempAndTime() { }

        /// <summary>
        /// Initialize this class
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Init() { }

        /// <summary>
        /// set the cooking time
        /// </summary>
        /// <param name="cookTime_min">cooking time in minutes</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetCookingTime(float cookTime_min) { }

        /// <summary>
        ///  set the cooking time
        /// </summary>
        /// <param name="cookTime_min">cooking time in minutes</param>
        /// <param name="softCook_min">Time when to reach cooking temperature</param>
        /// <param name="newTotalTime_min">New total time</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetCookingTime(float cookTime_min, float? softCook_min, float? newTotalTime_min) { }

        /// <summary>
        /// Set cooling behaviour of lid and valve during cookdown and keepwarm phase
        /// </summary>
        /// <param name="coolingBehaviour">Cooling behaviour, OPEN_LID_OPEN_VALVE, OPEN_LID_CLOSE_VALVE or CLOSE_LID_OPEN_VALVE</param>
        /// <param name="setSelection">Optionally: set selection</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetCoolingBehaviour(Cooling coolingBehaviour, bool setSelection) { }

        /// <summary>
        /// set how full the pot is (Low, Medium, Full)
        /// </summary>
        /// <param name="fillGrade">Grade of pot filling set by user</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetFoodAmount(PotFilling fillGrade) { }

        /// <summary>
        /// RSSI Value, signal strength to the stove
        /// </summary>
        /// <param name="signalStrength">signal strengt to the stove</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SignalStrength(float signalStrength) { }

        /// <summary>
        /// Execute the start request
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StartControl() { }

        /// <summary>
        /// Calculates the overheat temperature to protect damage of the material of the pot
        /// Is the OutsideOverheatTemperature passed from the backend system, the OutsideOverheatTemperaure is used, otherwise
        /// the OverheatTemperature is calculated dependent of the boiling temperature
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ComputeOverheatTemperature() { }

        /// <summary>
        /// Calculate the boil temperature based on the height above see level
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CalculateBoilTemperature() { }

        /// <summary>
        /// Calculate the gradient speed factor of the food
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CalculateCoolSpeedFactor() { }

        /// <summary>
        /// Calculate the heat absorption based on the length of each interval
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CalculateHeatAbsorption() { }

        /// <summary>
        /// Calculation of the gradient dependent of the temperature and the cooking ratio
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CalculateMainRampGrad() { }

        /// <summary>
        /// Calculates misfMax and misfMin factor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CalculateMisfunctionTolerance() { }

        /// <summary>
        /// Calculates the PowerLevels dependent of the current power Level
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CalculatePowerLevels() { }

        /// <summary>
        /// Used to compute the low power level for K11/2
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ComputePowerLevelLow() { }

        /// <summary>
        /// Clear the Displayed Command to allow adding a new One
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ClearDisplayedCommand() { }

        /// <summary>
        /// Loop for the control process called in the frontend
        /// </summary>
        /// <param name="new_temp">actual temperature</param>
        /// <param name="timestamp">time stamp</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ControlLoop(float new_temp, double timestamp) { }

        /// <summary>
        /// Estimation of the temperature after a food adding process 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ComputeAddFoodTemperature() { }

        /// <summary>
        /// Display a new message to the HMI
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DisplayNewMessage() { }

        /// <summary>
        /// Enter the pause state
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EnterPause() { }

        /// <summary>
        /// Checks which error occured and takes care that control process is terminated if needed
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ErrorHandler() { }

        /// <summary>
        /// Exit the pause state and restart for staying in the last power level
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ExitPause() { }

        /// <summary>
        /// Fake temperature method, when stove is off and Lid is opened
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FakeTempValues_LidOpen() { }

        /// <summary>
        /// fake temperature when slow heating is executed
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FakeTempValues_Heating() { }

        /// <summary>
        /// Detects the gradient second derivative foot point
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FootPointDetection() { }

        /// <summary>
        /// change of the power level, error cases are included
        /// </summary>
        /// <param name="newPowerLevel">new power level</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ChangePowerLevel(int newPowerLevel) { }

        /// <summary>
        /// Go into offline mode and proceed to shutdown of slave
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GoOffline() { }

        /// <summary>
        /// Stop offline mode and continue normally
        /// </summary>
        /// <param name="newCorrectTemp">new calculated correct temperature</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GoOnline(float newCorrectTemp) { }

        /// <summary>
        /// entering steaming process after offline mode in sleep state and finishing the cook process
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GoToSteaming() { }

        /// <summary>
        /// Gradient control and temperture-gradient  supervision  
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void GradientControl() { }
        /// <summary>
        /// Initialize all constants
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitConstants() { }

        /// <summary>
        /// Initialize all LSE objects
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitLSEObjects() { }

        /// <summary>
        /// Compute rational between power levels set and ideal gradient relying to cookin behaviour
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ManageCookRatio() { }

        /// <summary>
        /// Manages the Misufunctions that could occure during the control process
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfunctionManager() { }

        /// <summary>
        /// Check if stove is communicating
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckStoveConnection() { }

        /// <summary>
        /// Check if misfunction is not present and heating is on
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckHeatingOn() { }

        /// <summary>
        /// check if dry start process is done correctly
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckDryStart() { }

        /// <summary>
        /// Check if stagnation misfunction is persistent
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckStagnation() { }

        /// <summary>
        /// Check if opening misfunction is persistent
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckOpening() { }

        /// <summary>
        /// Check if valve closure misfunction is persistent
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckValveClosure() { }

        /// <summary>
        /// check if overboil misfunction is persistent
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckOverboil() { }

        /// <summary>
        /// Check if PotOnStove is dependet of correct ideal gradient
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_CheckPotOnStove() { }

        /// <summary>
        /// Clear a error immediately if it is solved
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void MisfMan_ClearSolvedError() { }

        /// <summary>
        /// Notify a connection status message
        /// </summary>
        /// <param name="ea">Connection messages</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyConnectionMessage(GenericMessageEventArgs ea) { }

        /// <summary>
        /// Notify the cooking time each second
        /// </summary>
        /// <param name="time_sec">cooking time in seconds</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyCookTime(int time_sec) { }

        /// <summary>
        /// Notify a error message
        /// </summary>
        /// <param name="errorID">Error id number</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyErrorMessage(int errorID) { }

        /// <summary>
        /// Notify the heat up time each second
        /// </summary>
        /// <param name="time_sec">heat up time in seconds</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyHeatUpTime(int time_sec) { }

        /// <summary>
        ///  Notify the time of the next interaction
        /// </summary>
        /// <param name="time_sec">Time of next interaction</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyNextInteractionTime(int time_sec) { }

        /// <summary>
        /// Notify a ordinary message
        /// </summary>
        /// <param name="ea">Ordinary message</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyOrdinaryMessage(OrdinaryMessageEventArgs ea) { }

        /// <summary>
        /// Notify that a power level is requested
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyPowerLevelRequest() { }

        /// <summary>
        /// notify the current Percent value of the cook process
        /// </summary>
        /// <param name="percent">Percent value</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyPercent(int percent) { }

        /// <summary>
        /// notify that the control is started
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyStart() { }

        /// <summary>
        ///  notify the new status of the control process
        /// </summary>
        /// <param name="state">DM_State</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyState(DM_State state) { }

        /// <summary>
        /// Notify the steaming time each second
        /// </summary>
        /// <param name="time_sec">Steam time in seconds</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifySteamTime(int time_sec) { }

        /// <summary>
        /// notify the current temperature to the hmi
        /// </summary>
        /// <param name="temperature">Temperature in degree Celsius</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyTemperature(double temperature) { }

        /// <summary>
        ///  Notify the total time each second
        /// </summary>
        /// <param name="time_sec">Cooking time in seconds</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyTotalTime(int time_sec) { }

        /// <summary>
        /// notify the debugging info to the hmi
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NotifyDebugInfo() { }

        /// <summary>
        /// Assure that the cooking water boiling at the same power level always to avoid the stobbing behaviour
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ResetCookRatio() { }

        /// <summary>
        /// reset all the Error Counter to allow functionality of a new process
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ResetErrorCounters() { }

        /// <summary>
        /// Set the default gradients dependent on the cooking point
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetDefaultGradients() { }

        /// <summary>
        /// Average the steam gradient
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SteamGradientAverage() { }

        /// <summary>
        /// Time overflow and time value to display management
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TimeManagement() { }

        /// <summary>
        /// Detects the top point algorithm , too high temperature management & fooding management
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TopPointDetection() { }

        /// <summary>
        /// Stove turn off management, for slow heat up, cook down, keepwarm process
        /// </summary>
        /// <param name="time2turnOff">time to turn off the stove automatically</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TurnOffManagement(double time2turnOff) { }
        /// <summary>
        /// Manage the Temperature signal to detect the end of the water boiling phase ,
        /// the valve closure is sufficient and allow to begin either the cook down phase or simply the cook phase
        /// </summary>
        /// <param name="nPoints">Number of points during the cooking process</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ValveDetection(int nPoints) { }

        /// <summary>
        /// wave pattern detection 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WaveRecognition() { }

        /// <summary>
        /// Reset wave signal process
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WaveReset() { }

        /// <summary>
        /// Waves-related function: in this function we put the counter waves to zero and make a rollback
        /// on the non-percolated values in order to repeat the detection process starting from a wave-free 
        /// temperature signal. This function is called during the control loop when no wave are detected for a long time
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WaveWarmRestart() { }

        /// <summary>
        /// Set up PID Paramters with machine and process constants
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetPIDParameters() { }

        /// <summary>
        /// Run the PID control
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ExtendedPIDControl() { }

        /// <summary>
        /// Run the finite state machine, step funciton
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void StateMachine() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_Init() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_Ready() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_Heating() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerEnterFromHeating() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerTransientFromHeating() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerEnterFromOff() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerTransientFromOff() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_LowPowerControl() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_PowerOffEnter() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_PowerOffTransient() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_PowerOffControl() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_OffTheStove() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_SteamingEnter() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_SteamingControl() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_WaitForPressureless() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_CookingEnd() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_Terminate() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_Pause() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SM_ExecuteState_Offline() { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void DetectBoilTemperature() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ComfortDefault() { }
    }
}
