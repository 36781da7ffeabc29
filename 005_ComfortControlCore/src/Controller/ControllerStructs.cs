using System;
using System.Collections.Generic;

namespace ComfortControl
{
    #region control state
    /// <summary>
    /// Handler for controller state change events.
    /// </summary>
    /// <param name="sender">Sending object.</param>
    /// <param name="e">State event arguments.</param>
    public delegate void ControlStateNotificationEventHandler(object sender, ControlStateNotificationEventArgs e);

    /// <summary>
    /// State structure of the controller
    /// </summary>
    public struct ControlState
    {

        /// <summary>
        /// saving the temperatures for a whole cooking cycle for later analysis
        /// </summary>
        public LeastSquareEstimator LSE_Temperature;

        /// <summary>
        /// saving the gradients for a whole cooking cycle for later analysis
        /// </summary>
        public LeastSquareEstimator LSE_LocalGrad;

        /// <summary>
        /// saving the gradients for a whole cooking cycle for later analysis
        /// </summary>
        public LeastSquareEstimator LSE_Gradient;

        /// <summary>
        /// saving the temperatures for a whole cooking cycle for later analysis
        /// </summary>
        public LeastSquareEstimator LSE_1sTemperature;

        /// <summary>
        /// saving the gradients for a whole cooking cycle for later analysis
        /// </summary>
        public LeastSquareEstimator LSE_1sGradient;

        /// <summary>
        /// Timer for cyclic checks.
        /// </summary>
        public System.Threading.Timer valueCheck;
        /// <summary>
        /// Actual measured values - surface-, process temperature, power gradient
        /// </summary>
        public TemperaturePoint newTempValue;

        /// <summary>
        /// Indication that the thread in which the controller is running is active.
        /// </summary>
        public bool isRunning;

        /// <summary>
        /// Status of the controller
        /// </summary>
        public bool isInitialised;
        /// <summary>
        /// Current state, and the state recorded for resuming after Pause. A default-initialised
        /// ControlState has both at Undefined, the member with value 0, and the same holds for
        /// stateBeforeOffline and oldState. ControlState is a value type, so assigning it copies
        /// every field. A change made to a copy's state never reaches the original. Reference
        /// fields such as userActionMemory (a List) and valueCheck (a Timer) still point to the
        /// same objects in both copies.
        /// </summary>
        public DM_State state, stateBeforePause;
        public bool wasOpened;
        public bool isOpening;

        /// <summary>
        /// state of the controller before the connection was lost
        /// </summary>
        public DM_State stateBeforeOffline;

        /// <summary>
        /// <c>true</c> if the controller was in the LOW_POWER state at least once (needed to avoid influence of the simmering time to states other than cooking).
        /// </summary>
        public bool beenAtStateLow;

        /// <summary>
        /// <c>true</c> if the controller was in the POWER_OFF state at least once (needed to avoid influence of the remaining heating time to cooking states).
        /// </summary>
        public bool beenAtStateOff;


        /// <summary>
        /// <c>true</c> if at least one gradient has been calculated.
        /// </summary>
        public bool gradientIsAvailable;

        /// <summary>
        /// <c>true</c> if the heating has been switched on by the user.
        /// </summary>
        public bool heatingEnterByButton;

        /// <summary>
        /// <c>true</c> if the heating temperature has been reached
        /// </summary>
        public bool heatingTemperatureReached;


        /// <summary>
        /// <c>true</c> if the <code>TargetTemperature</code> has been reached.
        /// </summary>
        public bool targetTemperatureReached;

        /// <summary>
        /// <c>true</c> if the user has been asked to switch on heating bc no heating events occured.
        /// </summary>
        public bool heatWarningTriggered;
        /// <summary>
        /// <c>true</c> if at least one warning about absence of boiling events was displayed.
        /// </summary>
        public bool softCookWarningShown;

        /// <summary>
        /// If <c>true</c> wait for info that the node is pressureless before switching off to avid steam burns.
        /// </summary>
        public bool waitPressurelessQuit;

        /// <summary>
        /// backup of a state where the controller was changed to off
        /// </summary>
        public DM_State oldState;

        /// <summary>
        /// point that marks the lowest temperature since the valve was opened.
        /// </summary>
        public TemperaturePoint footPoint;

        /// <summary>
        /// point that marks the highest temperature since the valve was opened.
        /// </summary>
        public TemperaturePoint topPoint;

        /// <summary>
        /// Current cooking progress estimation - in percent
        /// </summary>
        public int percentEstimation;

        /// <summary>
        /// Maximum reached so far
        /// </summary>
        public int percentMaximum;

        public PredictionManager percentEstimator;

        /// <summary>
        /// Step adaptation for cooking progress estimation - in percent
        /// </summary>
        public int percentEstimationStep;

        public bool safeToOpen;

        /// <summary>
        /// Signal strength value from the TVU10 hob
        /// </summary>
        public int rssi_value;

        /// <summary>
        /// obsolete
        /// </summary>
        public bool forceShortRegression;
        /// <summary>
        /// obsolete
        /// </summary>
        public double cookWeightFixed;
        /// <summary>
        /// obsolete
        /// </summary>
        public double cookWeightFixedLow;
        /// <summary>
        /// user multiplies control speed up/down by some factor
        /// </summary>
        public double powerFactor;

        /// <summary>
        /// saving the actions of the user to agnostically react when power is too high / low wrt. food.
        /// </summary>
        public List<sbyte> userActionMemory;
        /// <summary>
        /// Target temperature shown to user - does not change any more!
        /// </summary>
        public bool lockTargetTemperature;

        /// <summary>
        /// Food heating progress
        /// </summary>
        public double absorbedHeatFood;

        /// <summary>
        /// remaining heat to reach target temperature
        /// </summary>
        public double remainingHeatFood;

        /// <summary>
        /// rate at which heat is transfered to food
        /// </summary>
        public double absorptionRate;

        /// <summary>
        /// cooling correction shift because of too less cooling
        /// </summary>
        public double coolGradCorrFactor;

        /// <summary>
        /// cooling factor for accelerated cooling e.g. after opening lid
        /// </summary>
        public double coolSpeedfactor;

        /// <summary>
        /// set to true after openig the lid 
        /// - it will become false after the first tolerated T increase  >0.333K
        /// - the algorithm can use this to react faster in a heating phase
        /// </summary>
        public bool accelerateTransition;

        /// <summary>
        /// set to true when user clicks the button 
        /// </summary>
        public bool userConfirmedLevelChange;
        /// <summary>
        /// Like the flags above, these bools start false in a default-initialised ControlState, so
        /// false is the assumed condition until code sets it otherwise. For example, potIsOnStove
        /// and foodIsInPot both read false before any detection has happened.
        /// </summary>
        public bool levelRequestConfirmed;
        public bool coolingDetected;
        public bool sensingGradientForCooling;
        public bool canStartCooling;
        public bool coolingSlowed;
        public bool potIsOnStove;
        public bool foodIsInPot;
        public bool steamingMessageQuit;
        /// <summary>
        /// Starts at whichever FoodStates member has value 0 when the struct is
        /// default-initialised.
        /// </summary>
        public FoodStates foodState;
        public bool firstHeating;
        public bool startedHot;
        public bool heatingConfirmed;
        public bool fakeTempWhileHeating;

        /// <summary>
        /// true if the cooking process time is allowed to rise
        /// </summary>
        public bool allowProcessTimeRise;
        public bool suppressPowerChange;
        /// <summary>
        /// shows if controller knows about the opened valve
        /// </summary>
        public ValveStates valveState;

        /// <summary>
        /// class containing temperature / time stamps at important moments during cooking
        /// </summary>
        public RelevantMoments snapshots;

    }
    #endregion

    #region gradients
    /// <summary>
    /// Struct for gradients and their special characteristics/processing.
    /// </summary>
    public struct ControlGradients
    {

        /// <summary>
        /// current value of the primary slope estimation
        /// </summary>
        public double currentGrad;

        /// <summary>
        /// feedback gradient for the controller
        /// </summary>
        public double localGrad;

        /// <summary>
        /// Gradient that was present before valveClose or after some delay removed - important for regulation after lid has been opened
        /// </summary>
        public double maxGrad;
        /// <summary>
        /// The gradients from here on carry no summaries. All are double and start at 0.0 in a
        /// default-initialised struct. That value cannot be told apart from a measured zero slope,
        /// which is why ControlState.gradientIsAvailable separately records whether any gradient
        /// has been calculated.
        /// </summary>
        public double valveCloseGrad;
        public double mainRampGrad;
        public double forecastGradient;
        public double minGradient;
        public double prevGrad;
        public double gradientBeforeOpening;
        public double meanHeatingGradient;
        public double meanCoolingGradient;
        public double gradientBeforeSteaming;
        public double steamingGradient;
        public double gradBeforeSwitch;
        public double coolGrad;
        public double coolGradEstimation;
        public double meanGradForecast;
        public double temp2nd_deriv;
        public double old2nd_deriv;
        public double filteredGrad;
    }
    #endregion

    #region parameters
    /// <summary>
    /// Controller parameters for different levels
    /// </summary>
    public struct ControlParameters
    {

        /// <summary>
        /// factors for basic PID components
        /// </summary>
        public double kP;
        /// <summary>
        /// kI and kD follow kP as the integral and derivative factors. A default-initialised
        /// ControlParameters has all three at 0.0, so an unassigned parameter set holds zero gains.
        /// </summary>
        public double kI;
        public double kD;
        public double smoothed_kD;
        /// <summary>
        /// Separate limits for the positive and negative side, both 0.0 by default. Nothing in the
        /// struct keeps iSaturationNeg at or below iSaturationPos.
        /// </summary>
        public double iSaturationPos;
        public double iSaturationNeg;
        public double saturatedI;
        public double unsaturatedI;
        public double currDelta;
        public double deltaDiff;

        /// <summary>
        /// Least-square estimation. 
        /// </summary>
        public LeastSquareEstimator outputTrend;
    }

    /// <summary>
    /// List of power level for various stoves setups - information collections
    /// </summary>
    public struct ControlPowerLevels
    {

        /// <summary>
        /// Information about all power levels.
        /// </summary>
        public PowerLevelInfoCollection<PowerLevelInformation> powerLevelInfo;

        /// <summary>
        /// Power level that is attained when the stove is switched off.
        /// </summary>
        public int powerLevelOffStove;

        /// <summary>
        /// Power level that is attained when the boost feature is activated.
        /// </summary>
        public int powerLevelBoost;

        /// <summary>
        /// Total number of power levels available.
        /// </summary>
        public int powerLevels;

        /// <summary>
        /// The power-level that is attained after pressing the "DOWN"-button.
        /// </summary>
        public int powerLevelReduced;
        /// <summary>
        /// Plain int level numbers, 0 by default like every level field here. The struct does not
        /// check them against powerLevels or powerLevelMax.
        /// </summary>
        public int powerLevelMed;
        public int powerLevelLow;

        /// <summary>
        /// Number of power level steps.
        /// </summary>
        public int powerLevelStep;

        /// <summary>
        /// Current power level.
        /// </summary>
        public int currentPowerLevel;

        /// <summary>
        /// Maximum power level.
        /// </summary>
        public int powerLevelMax;

        /// <summary>
        /// Heating power level.
        /// </summary>
        public int powerLevelHeat;

        /// <summary>
        /// Previous power level.
        /// </summary>
        public int previousPowerLevel;

        /// <summary>
        /// Storage variable for temporary power level (Danger of Overboil)
        /// </summary>
        public int requestedPowerLevel;

        /// <summary>
        /// backup of the power level requested by the user
        /// </summary>
        public int userLevelManipulation;
    }

    /// <summary>
    /// Per-process settings for the chosen cooking process, stove and pot. As a struct, it is
    /// copied on assignment and when passed by value. Edits made to a copy are lost unless the copy
    /// is written back.
    /// </summary>
    public struct ControlProcess
    {

        /// <summary>
        /// definition of the cooking process chosen by the caller - particularly in terms of end-of-process size
        /// </summary>
        public CookProcessData cookProcessData;

        /// <summary>
        /// Essential values concerning the stove type
        /// </summary>
        public StoveSettings myStoveSettings;


        /// <summary>
        /// cooling strategy actively chosen by the user
        /// </summary>
        public Cooling coolingBehaviourUserSelection;

        public float misfToleranceFood;

        /// <summary>
        /// space left in the pot before overboiling can happen
        /// </summary>
        public double emptyPotSpace;

        /// <summary>
        /// pot parameters are taken from the comfort port
        /// </summary>
        public PotAttributes potAttributes;

        /// <summary>
        /// heat that is required to bring the contained mass from 0°C to 100°C
        /// </summary>
        public double heatCapacityFood;

        /// <summary>
        /// food mass (default or given by the user)
        /// </summary>
        public double food_mass;
        /// <summary>
        /// Null in a default-initialised ControlProcess, since string is a reference type. Code
        /// reading it has to allow for null until a value is assigned.
        /// </summary>
        public string version;
        public bool isLowTemp;

        /// <summary>
        /// lid state of the pot
        /// </summary>
        public LidType lidType;
    }

    /// <summary>
    /// Handler for control start events.
    /// </summary>
    /// <param name="sender">Sending object.</param>
    /// <param name="e">Start event arguments.</param>
    public delegate void ControlStartedEventHandler(object sender, EventArgs e);
    #endregion

    #region counter
    /// <summary>
    /// Controller counters
    /// </summary>
    public struct ControlCounters
    {
        /// <summary>
        /// All counters start at 0 in a default-initialised struct. Because they are struct fields,
        /// incrementing a counter on a copy leaves the original count unchanged.
        /// </summary>
        public int needToChangeCnt, valveStuckCnt, gradientReducingCnt;
        public int needToTurnOffCnt;
        /// <summary>
        /// The misf counts are float rather than int, so they can accumulate fractional steps. A
        /// float holds whole numbers exactly only up to 2^24 (16,777,216); above that, adding 1 can
        /// leave the value unchanged.
        /// </summary>
        public float misfStoveCount, misfHeatCount, misfStagnationCount, misfLidOpenCount;
        public float misfLidClosedCount, misfDryStartCount, misfPotAwayCount;
        public float misfOverboilCount;
        /// <summary>
        /// Also float, so the same fractional counting and exactness limit apply.
        /// </summary>
        public float levelChangeDetectionCnt;
        public int counterStillRising;
        public int countOfflineSamples;
        public int cyclesAtEnd;
        public int boilTempDetectionCnt;
        public int nPoints_T_Regression;
        public int falseFeedback;
        public int addFoodMessageCnt;
        public int countSuppressedPowerChange;
    }
    #endregion

    #region control errors
    /// <summary>
    ///  structure describing the error handling
    /// </summary>
    public struct ErrHandling
    {
        /// <summary>
        /// Error codes
        /// </summary>
        public int detectedErrors, processedErrors, errToHandle;

        public int errorProcessingTimeout;
        public bool errorProcessingFlag;
        public bool valveEarlyFlag;
        public bool closeLidFlag;
        public bool potRemovedFlag;
        public int dryDetectionTime;
        public bool useFakedValues;
        public bool processingLidOpen;
        public bool potRemovedFromStove;
        public bool potRemovedUnsolicited;
        /// <summary>
        /// shows if the lid open controller has a lid signal at all
        /// </summary>
        public LidOpenStates LidState;

    }
    #endregion

    #region error detection
    /// <summary>
    /// Error detection structure
    /// </summary>
    public struct ErrorDetection
    {


        // coefficients of the error compensation

        /// <summary>
        /// gradient tolerance for low power levels has been doubled
        /// </summary>
        public float FACTOR_MISF_LOW_POWER;
        /// <summary>
        /// Despite their constant-style names, these are mutable instance fields and carry no
        /// initialisers. A default-initialised ErrorDetection therefore has every factor, threshold
        /// and acceptance count at 0 until assigned.
        /// </summary>
        public float FACTOR_MISF_WARM_START;
        public float FACTOR_MISF_FROZEN_FOOD;
        public float TEMP_THRESHOLD_COLD_START;
        /// <summary>
        /// at temperatures above this threshold, the dry start detection ends
        /// </summary>
        public float TEMP_THRESHOLD_DRY_START_DETECTION_END;
        public double VAR_THRESHOLD_DRY_START;
        /// <summary>
        /// min. misfs (needed at lowest gradient threshold) for accepting a dry start
        /// </summary>
        public int MISF_DRY_START_ACCEPTANCE;

        // temperature definitions for error detection

        /// <summary>
        /// above this temperature the detected dry start error is given up
        /// </summary>
        public float TEMP_MISF_DETECT_THRESHOLD;
        /// <summary>
        /// below this temperature an almost gapless detection of the dry start is active
        /// </summary>
        public float TEMP_DRY_DETECT_THRESHOLD;

        // gradient definitions for error detection: defined in control mode 2 and above

        /// <summary>
        /// if gradient climbs slower than this, there's no feedback
        /// </summary>
        public double GRAD_MISF_NO_GROWTH;
        /// <summary>
        /// gradient threshold in zone with high uncertainties - under STATE_PLATEAU_MIN this protocol variant is active in all states
        /// </summary>
        public double GRAD_MISF_UNCERTAIN_GROWTH;
        /// <summary>
        /// max. slope for detection burnt-on-food noisy temperature
        /// </summary>
        public double GRAD_MISF_NOISY;

        /// <summary>
        /// lid open detection: revised definition of the alert gradient threshold in case of opening until end in one sample
        /// </summary>
        public double GRAD_THRESHOLD_SUDDEN_OPEN;

        //variance thresholds for error detection (low power levels)         

        /// <summary>
        /// variance threshold for noisy temperature
        /// </summary>
        public double VAR_MISF_NOISY;
        /// <summary>
        /// online detection of dry missfeedback - for gradient max > GRAD_MISF
        /// </summary>
        public double RATIO_GRAD_DRY_STITCHING;
        /// <summary>
        /// number of misfs that are tolerated  
        /// </summary>
        public int MISF_HEAT_ACCEPTANCE;
        /// <summary>
        /// number of accepted "stove not connected" messages
        /// </summary>
        public int MISF_STOVE_CONNECTION_ACCEPTANCE;

        /// <summary>
        /// - number of accepted stagnations for all states below the simmering state - using valve closure must be higher!
        /// </summary>
        public int MISF_STAGNATION_ACCEPTANCE_LOW;
        /// <summary>
        /// Keep this above MISF_STAGNATION_ACCEPTANCE_LOW, as the note on that field requires. The
        /// struct itself does not check this ordering.
        /// </summary>
        public int MISF_STAGNATION_ACCEPTANCE_VALVE;
        /// <summary>
        /// - number of accepted stagnations for all states in cooking phase using the variance
        /// </summary>
        public int MISF_STAGNATION_ACCEPTANCE_HIGH;
        public int MISF_STAGNATION_ACCEPTANCE_SIMMER;
        public int MISF_STAGNATION_ACCEPTANCE_VALVE_SIMMER;

        /// <summary>
        /// number of accepted missfeedback messages for open lid
        /// </summary>
        public int MISF_LID_OPEN_ACCEPTANCE;

        /// <summary>
        /// min. temp decrease to signalize lid-opening in all phases without a preceding increasing phase
        /// </summary>
        public float TEMP_FALL_OPENING;
        public float TEMP_FALL_MAYBE_OPENING;
        /// <summary>
        /// min. time in s that is kept as minimum threshold
        /// </summary>
        public int TIME_RECOVER_AFTER_DRY;

        /// <summary>
        /// seconds needed to finally give up error processing
        /// </summary>
        public int ERROR_PROCESSING_TIMEOUT_THRESHOLD;

        /// <summary>
        /// multiplier of the gradient based error detection threshold in case high power levels are active for a longer time
        /// </summary>
        public double COEFF_GRAD_MISF_TOLERANCE;
        /// <summary>
        /// tolerate valve opening as long as temp loss below this temperature
        /// </summary>
        public float TEMP_OFFSET_VALVE_CLOSE_WARN;

        /// <summary>
        /// number of accepted missfeedback messages for relaxed conditions to enable steam valve closure
        /// </summary>
        public int MISF_LID_PUT_BACK_ACCEPTANCE;
        /// <summary>
        /// number of accepted missfeedback with pot off the stove
        /// </summary>
        public int MISF_POT_AWAY_FROM_STOVE_ACCEPTANCE;
        /// <summary>
        /// max. gradient - pointing now onwards only towards pot empty situations (hopefully)
        /// </summary>
        public double GRAD_MISF_OVERBOIL;
        /// <summary>
        /// for detecting too quick rise above dry-detection threshold
        /// </summary>
        public float TEMP_OFFSET_OVERBOIL_STRONG;
        /// <summary>
        /// .. mild signals (tolerated maybe longer with cold pot or so)
        /// </summary>
        public float TEMP_OFFSET_OVERBOIL_WEAK;
        public float TEMP_OFFSET_OVERBOIL_DETECTION;
        public float TEMP_OFFSET_LID_ON_HOT_DETECTION;
        /// <summary>
        /// power level above which overboil detection is active
        /// </summary>
        public int MISF_OVERBOIL_DETECTION_LEVEL;
        public double MISF_OVERBOIL_VAR_FOAM_RISING;


    }

    /// <summary>
    /// Errors - status bits.
    /// </summary>
    public enum ErrorHandling
    {
        /// <summary>
        /// default state: controlling food temperature to within tolerance limits about the set temperature.
        /// </summary>
        SOLVED,
        /// <summary>
        /// 	 failure detected: requires special control parameters to meet the targeted cooking process.
        /// </summary>
        PAUSED
    }
    #endregion

    #region communication
    /// <summary>
    /// Messages last sent or notified by the controller.
    /// </summary>
    public struct ControlMessages
    {
        /// <summary>
        /// Information message.
        /// </summary>
        public OrdinaryMessageEventArgs infoMessage;
        /// <summary>
        /// Power request message.
        /// </summary>
        public PowerRequestNotificationEventArgs powerMessage;
        /// <summary>
        /// Message to be displayed to the user.
        /// </summary>
        public OrdinaryMessageEventArgs messageToDisplay;
        /// <summary>
        /// Message that was displayed before the connection was lost.
        /// </summary>
        public OrdinaryMessageEventArgs messageBeforeOffline;
        /// <summary>
        /// Each of these ints starts at 0 in a default-initialised struct. That is the same as a
        /// genuinely notified value of 0, so a 0 alone does not show whether anything has been
        /// notified yet.
        /// </summary>
        public int steamTimeNotified;
        public int totTimeNotified;
        public int heatTimeNotified;
        public int cookTimeNotified;
        public int interactionTimeNotified;
        public int percentNotified;
        public int errorNotified;
        public OrdinaryMessageEventArgs ordinaryMessageNotified;
        public GenericMessageEventArgs connectionMessageNotified;
        /// <summary>
        /// Starts at Undefined, the same starting value as ControlState.state, so before any update
        /// the notified state and the current state compare equal.
        /// </summary>
        public DM_State stateNotified;
        /// <summary>
        /// Null in a default-initialised struct, since string is a reference type.
        /// </summary>
        public string DebugInfo;
        public DebugMessageEventArgs debugMessageNotified;
        /// <summary>
        /// Starts at 0 °C in a default-initialised struct, which cannot be told apart from a real
        /// notified 0 °C.
        /// </summary>
        public float tempNotified;
    }

    /// <summary>
    /// Handler for debug message events.
    /// </summary>
    /// <param name="sender">Sending object.</param>
    /// <param name="e">Debug message event arguments.</param>
    public delegate void DebugMessageEventHandler(object sender, DebugMessageEventArgs e);
    #endregion

    #region Ring buffers

    /// <summary>
    /// Struct for various values in full cycles - enforcing minimal length of the buffers
    /// </summary>
    public struct ControlTemperatures
    {
        /// <summary>
        /// User selection for starting temperature
        /// </summary>
        public float targetTemperature;
        /// <summary>
        /// Upper limit of the temperature acceptance band 
        /// </summary>
        public float upperTempLimit;
        /// <summary>
        /// Lower limit of the temperature acceptance band 
        /// </summary>
        public float lowerTempLimit;
        /// <summary>
        /// feedback temperature could come below this zone
        /// </summary>
        public float lowerSensingLimit;

        /// <summary>
        /// Current temperature as read from the measurement [°C].
        /// </summary>
        public float currentTemp;
        /// <summary>
        /// Starts at 0 °C until first assigned. A difference taken against it on the first sample
        /// would equal currentTemp itself: 20 °C gives 20 K.
        /// </summary>
        public float prevTemp;
        /// <summary>
        /// current temperature after removal of temp artefacts due to lid opening/closing
        /// </summary>
        public float trueTemp;
        /// <summary>
        /// the previous corrected temperature without artefacts due to lid opening - for accumulation of the shift needed
        /// </summary>
        public float prevTrueTemp;

        /// <summary>
        /// lid-based temperature correction added to ensure continuity after change from "not open" to "open" and back 
        /// </summary>
        public float lidCorrectionTemp;
        public float prevLidCorrectionTemp;
        /// <summary>
        /// continuity assurance of performance after changing the basis parameters, lid on again etc. 
        /// </summary>
        public float heatCorrectionTemp;
        public float prevHeatCorrectionTemp;
        /// <summary>
        /// modified display temperature - comfort stability for better impression
        /// </summary>
        public float displayTemp;


        /// <summary>
        /// Single temperature value at the start of open phases.
        /// </summary>
        public float T_start;

        /// <summary>
        /// single temperature value at start of the controller's pause state
        /// </summary>
        public float T_pause;

        /// <summary>
        /// older value of the true current temperature before closing the steam valve - needed in order to compensate for overcompensation of early valve openings
        /// </summary>
        public float T_valveClose;

        /// <summary>
        /// max. foot point of a gradient path
        /// </summary>
        public float maxT;

        /// <summary>
        /// Temperature at the end of slow reduce - reference temperature for steaming detection
        /// </summary>
        public float tempBeforeSteaming;

        /// <summary>
        /// temperature at the end of the minimum phase - essential for better determining the local minimum in phases of low gradients
        /// </summary>
        public float localMinTemp;

        /// <summary>
        /// locked linear temperature reference for better error detection
        /// </summary>
        public float linTempLocked;
        public float heatOvershootEstimation;
        public float turnOffTemp;
        public float boilTemp;
        public float boilLimitLow;
        public float boilLimitHigh;
        /// <summary>
        /// true process temperature before the lid has been opened - needed for gradient compensation
        /// </summary>
        public float tempBeforeOpening;
        public float tempBeforeOffline;

        /// <summary>
        /// target temperature after summing up the steps until detected overboil
        /// </summary>
        public double lockedTargetTemp;
        /// <summary>
        /// temp where boil actually was observed 
        /// </summary>
        public float detectedBoilTemp;
        /// <summary>
        /// temperature variance indicating temporarily close temperature min and max For better cooking end state determination
        /// </summary>
        public double tempVariance;
        /// <summary>
        /// where do we end the cooling (interesting for openning lid during cooling)
        /// </summary>
        public double estimatedEndCoolingTemp;
        /// <summary>
        /// max power off temperature
        /// </summary>
        public float maxToff;
        public float cookWeightEdgeTemp;
        public float addFoodTemperature;
        /// <summary>
        /// temperature seen after bringing the first food into the pot - for calibration of the finetuning feature
        /// </summary>
        public float overtemperature;

        /// <summary>
        /// previous difference of the gradient between max gradient and actual feedback gradient
        /// </summary>
        public double prev_dT_max;
        public float temp_offRelaxed;

    }
    #endregion

    #region time
    /// <summary>
    ///  structure for everything time related
    /// </summary>
    public struct ControlTime
    {
        public double lastExecutionTime;
        /// <summary>
        /// Defaults to 0.0. In double arithmetic, a rate divided by it gives Infinity, or NaN for
        /// 0/0, rather than an exception, until a real interval is set.
        /// </summary>
        public double sampleInterval;
        public double time;
        public double elapsedCookingTime;
        /// <summary>
        ///  since last pause - not speed-adapted 
        /// /// </summary>
        public double unscaledElapsedCookingTime;

        public double elapsedCoolingTime;
        /// <summary>
        /// Elapsed cooling time of the current process - not speed-adapted
        /// </summary>
        public double unscaledElapsedCoolingTime;
        /// <summary>
        /// transitional times which are not supposed to be included in any timeout checks
        /// </summary>
        public double notRelevantTime;

        /// <summary>
        /// scheduled point in time for lowering the power level
        /// </summary>
        public int turnDownTime;
        /// <summary>
        ///  scheduled point in time for requesting a temperature value
        /// </summary>
        public int requestTime;
        /// <summary>
        /// maximum cooking time calculation
        /// </summary>
        public PredictionManager reduceTimer;
        public PredictionManager turnOffTimer;
        public PredictionManager turnOnTimer;
        public PredictionManager steamTimer;
        /// <summary>
        /// Declared int, unlike the double time fields, as are turnDownTime and requestTime.
        /// Assigning a double here needs an explicit cast, which truncates toward zero: 12.9
        /// becomes 12.
        /// </summary>
        public int alertTime;

        public PredictionManager totCookingTimer;
        public PredictionManager heatTimeTimer;
        public PredictionManager steamTimeTimer;
        public PredictionManager coolTimeTimer;
        public PredictionManager offlineTimer;

        /// <summary>
        /// time the internet connection is lost until the process is stopped
        /// </summary>
        public int timeBeforeOffline;
        /// <summary>
        /// backup of the last forecast - needed whenever we go offline and there is no new forecast
        /// </summary>
        public double oldRemTimeForecast;
        /// <summary>
        /// mark the remaining steaming time by counting into it
        /// </summary>
        public int steamingStartTime;

        /// <summary>
        /// Note the near-identical names: steamForecast is a ParabolaFitter object, while
        /// steamingForecast below is a plain double. Updating one does not change the other.
        /// </summary>
        public ParabolaFitter steamForecast;
        public double steamingForecast;

        /// <summary>
        /// remaining time to reach the target temperature
        /// </summary>
        public double remainingHeatTime;

        /// <summary>
        /// time to be spent at simmering temperatures
        /// </summary>
        public double remainingSimmerTime;

        /// <summary>
        /// time to delay the stove restart in simmer mode to not overcook the food
        /// </summary>
        public double timeBeforeTurnOn;

        /// <summary>
        /// time to remain at the target temperature in order to get to a good end temperature
        /// </summary>
        public double remainingCookTime;

        /// <summary>
        /// time needed to recover from early lid-opening after turn off
        /// </summary>
        public double weightedCoolingTime;

        /// <summary>
        /// allowed time until the stove is turned off completely
        /// </summary>
        public double timeUntilTurnOff;

        /// <summary>
        /// backup of the weighted time 
        /// </summary>
        public double timeUntilOvertemperature;

        /// <summary>
        /// needed time 
        /// </summary>
        public double estimatedCoolingTime;
        /// <summary>
        /// new structure to display the total estimated time
        /// </summary>
        public double estimatedRemainingProcessTime;

        /// <summary>
        /// A separate field from remainingHeatTime, despite the similar name. Writing one does not
        /// update the other, and both default to 0.0.
        /// </summary>
        public double estimatedRemainingHeatTime;

        public int timeAboveTargetT;

        /// <summary>
        /// @ref misf.desc.group.states.cook
        /// </summary>
        public int softCookDurationLimit;

        /// <summary>
        /// avoids early entry into cooling state
        /// </summary>
        public double coolTimeBelowLimit;

    }
    #endregion
}
