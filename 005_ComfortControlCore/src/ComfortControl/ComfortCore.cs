namespace ComfortControl
{
    #region imports

    using System;

    #endregion

    public class ComfortCore : Comfort, ICore
    {
        // Notification Delegates
        public static string VERSION_STRING = "1.0.0.0";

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

        public event OrdinaryMessageEventHandler OrdinaryMessageNotification;
        public event PowerRequestNotificationEventHandler PowerRequestNotification;
        public event GenericMessageEventHandler ErrorMessageNotification;
        public event ConnectionMessageEventHandler ConnectionMessageNotification;
        public event TimeNotificationEventHandler CookTimeNotification;
        public event TimeNotificationEventHandler TotalTimeNotification;
        public event TimeNotificationEventHandler HeatUpTimeNotification;
        public event TimeNotificationEventHandler SteamTimeNotification;
        public event TimeNotificationEventHandler NextInteractionTimeNotification;
        public event PercentNotificationEventHandler PercentNotification;
        public event TemperatureNotificationEventHandler TemperatureNotification;
        public event ControlStateNotificationEventHandler ControlStateNotification;
        public event ControlStartedEventHandler ControlStartedNotification;
        public event DebugMessageEventHandler DebugInfoNotification;

        // Notification Functions
        public override void NotifyOrdinaryMessage(OrdinaryMessageEventArgs ea)
        {
        }

        public override void NotifyPowerLevelRequest()
        {
        }

        public override void NotifyErrorMessage(int errorID)
        {
        }

        public override void NotifyConnectionMessage(GenericMessageEventArgs ea)
        {
        }

        public override void NotifyCookTime(int time_sec)
        {
        }

        public override void NotifyTotalTime(int time_sec)
        {
        }

        public override void NotifyHeatUpTime(int time_sec)
        {
        }

        public override void NotifySteamTime(int time_sec)
        {
        }

        public override void NotifyNextInteractionTime(int time_sec)
        {
        }

        public override void NotifyPercent(int percent)
        {
        }

        public override void NotifyState(DM_State state)
        {
        }

        public override void NotifyTemperature(double temperature)
        {
        }

        public override void NotifyStart()
        {
        }

        public override void NotifyDebugInfo()
        {
        }

        ///////////////////////// Power Management /////////////////////////////

        public override void CalculatePowerLevels()
        {
        }

        public override void ComputePowerLevelLow()
        {
        }

        public override void ChangePowerLevel(int newPowerLevel)
        {
        }

        //////////////////////////// Control /////////////////////////////////

        /*!
         * Set the PID parameters
         */
        public override void SetPIDParameters()
        {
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
        }

        public override void MisfMan_CheckPotOnStove()
        {
        }

        public override void MisfMan_ClearSolvedError()
        {
        }

        public override void MisfMan_CheckValveClosure()
        {
        }

        public override void MisfMan_CheckOverboil()
        {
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
        }

        //////////////////////// Time Management /////////////////////////////

        public override void TimeManagement()
        {
        }

        public override void TurnOffManagement(double time2turnOff)
        {
        }

        public override void GoToSteaming()
        {
        }

        //////////////////////////// Pause ////////////////////////////

        public override void ExitPause()
        {
        }

        public override void EnterPause()
        {
        }

        //////////////////////////// Gradient ////////////////////////////

        public override void ComputeOverheatTemperature()
        {
        }

        public override void GradientControl()
        {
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
        }

        public override void InitLSEObjects()
        {
        }

        public override void ResetErrorCounters()
        {
        }
        
        ////////////////////////// Back to Online/////////////////////////////

        public override void GoOffline()
        {
        }
        
        public override void GoOnline(float newCorrectTemp)
        {
        }

        ///////////////////////////// Add Food //////////////////////////////

        public override void ComputeAddFoodTemperature()
        {
        }

        public override void AdaptCookTempAndTime()
        {

        }

        /////////////////////////////// Parameter Settings ////////////////////////////

        public override int PowerLevels {
            set {}
        }

        public override bool IsRunning {
            set {}
        }

        public override StoveSettings MyStoveSettings
        {
            set {}
        }

        public override void SetStoveSettings(StoveSettings sts)
        {

        }

        public override void SetProcessData(CookProcessData cpd)
        {

        }

        [Obsolete]
        public override CookProcessData ProcessData
        {
            set {}
        }

        public override int TemperatureSettingMax
        {
            set {}
        }

        public override int TemperatureSettingMin
        {
            set {}
        }

        public override double CurrentGradient
        {
            set {}
        }

        public override int RSSI_Value
        {
            set {}
        }

        public override double LastExecutionTimestamp
        {
            set {}
        }

        public override void SetCoolingBehaviour(Cooling coolingBehaviour, bool setSelection)
        {

        }

        public override void SetCookingTime(float cookTime_min)
        {
        }

        public override void SetCookingTime(float cookTime_min, float? softCook_min, float? newTotalTime_min)
        {
        }

        public override void SetFoodAmount(PotFilling fillGrade)
        {

        }

        /*!
         * Button was pressed, react on this kind of information and 
         * determie the currently required steps. 
         * 
         */
        public override void ButtonPressed()
        {

        }

        public override void ErrorFeedback(int errorID, ErrorHandling userChoice)
        {
        }

        public override void ControlLoopSupervision(float tempIn, double timestamp, bool isConnected)
        {
        }

        public override void TempCurveSupervision(double tempIn, double timestamp)
        {
        }

        public override void AddTempCurveValue(object sender)
        {

        }

        public override void SignalStrength(float signalStrength)
        {
        }

        public override void ConnectionLost()
        {
        }

        public override void StartControl()
        {
            
        }

        public override void EndControl()
        {
        }

        public override void Init()
        {
            ErrorHandler();

            cState.State.State = DM_State.PowerOff;
            cState.NextState = DM_State.PowerOff;

            InitConstants();

            cParam.weight = eH.foodWeightPresetValue;              // Weight of food will be measured

            InitLSEObjects();

            // Initialize Snapshots
            initSnapshots();
        }

        private void initSnapshots()
        {

        }

        public override void PowerLevelFeedback(int powerLevel, int warmingLevel, int boostLevel)
        {
        }

        public override void PowerPercentFeedback(int percent)
        {
        }

        public override void OnPotOnCooktopChanged(bool state)
        {
        }

        /// <summary>
        /// governs the main control loops
        /// </summary>
        public override void ControlLoop(float new_temp, double timestamp)
        {

        }

        public override void ExtendedPIDControl()
        {
        }

        ////////////////////// State Machine /////////////////////////////
        public override void StateMachine()
        {
        }

        public override void SM_ExecuteState_Init()
        {
        }

        public override void SM_ExecuteState_Ready()
        {
        }

        public override void SM_ExecuteState_Heating()
        {
        }

        public override void SM_ExecuteState_LowPowerEnterFromHeating()
        {
        }

        public override void SM_ExecuteState_LowPowerTransientFromHeating()
        {
        }


        public override void SM_ExecuteState_LowPowerEnterFromOff()
        {
        }

        public override void SM_ExecuteState_LowPowerTransientFromOff()
        {
        }


        public override void SM_ExecuteState_LowPowerControl()
        {
        }

        public override void SM_ExecuteState_PowerOffEnter()
        {
        }

        public override void SM_ExecuteState_PowerOffTransient()
        {
        }

        public override void SM_ExecuteState_PowerOffControl()
        {
        }

        public override void SM_ExecuteState_OffTheStove()
        {
        }


        public override void SM_ExecuteState_SteamingEnter()
        {
        }

        public override void SM_ExecuteState_SteamingControl()
        {
        }

        public override void SM_ExecuteState_WaitForPressureless()
        {
        }

        public override void SM_ExecuteState_CookingEnd()
        {
        }

        public override void SM_ExecuteState_Terminate()
        {
            // End the control thread -> done through the IThread interface
        }

        public override void SM_ExecuteState_Pause()
        {
        }

        public override void SM_ExecuteState_Offline()
        {
        }

        public override void CalculateHeatAbsorption()
        {

        }
        public override void CalculateCoolSpeedFactor()
        {
        }

        public ComfortCore()
        {
            
        }

        public override void SetShell(Comfort shell)
        {
        }

        public override void InitConstants()
        {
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
    }
}
