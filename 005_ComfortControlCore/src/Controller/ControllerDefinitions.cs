namespace ComfortControl
{
    #region controller states

    /// <summary>
    /// Defines the control states.
    /// </summary>
    public enum DM_State : short
    {
        /// <summary>
        /// Undefined: Initial state of the state machine.
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Init: Controller preparing after being called from the GUI.
        /// </summary>
        Init = 10,
        /// <summary>
        /// Ready: Waiting for DSN to become active.
        /// </summary>
        Ready = 20,
        /// <summary>
        /// Heating: Stove switched on, controller running.
        /// </summary>
        Heating = 30,
        /// <summary>
        /// Preparation for the low power state from heating.
        /// </summary>
        LowPowerEnterFromHeating = 41,
        /// <summary>
        /// Preparation for the low power state from off.
        /// </summary>
        LowPowerEnterFromOff = 42,
        /// <summary>
        /// Transient low-power state entered from heating, counterpart of LowPowerTransientFromOff
        /// (44). The low-power family keeps the 4x block: enter states 41 and 42, transients 43 and
        /// 44, control 45. The enum is backed by short, so any new value must lie within -32768 to
        /// 32767. Values are explicit, so inserting a member does not shift the others.
        /// </summary>
        LowPowerTransientFromHeating = 43,
        /// <summary>
        /// Low power after power off.
        /// </summary>
        LowPowerTransientFromOff = 44,
        /// <summary>
        /// Low power control during cooking.
        /// </summary>
        LowPowerControl = 45,
        /// <summary>
        /// Preparation for power off state.
        /// </summary>
        PowerOffEnter = 51,
        /// <summary>
        /// Transient power-off state between PowerOffEnter (51) and PowerOffControl (55), in the
        /// same enter, transient, control order used by the low-power states. Values 53 and 54 are
        /// free, so new power-off states can be placed inside 51 to 59 and keep that grouping.
        /// </summary>
        PowerOffTransient = 52,
        /// <summary>
        /// Power off control during cooking.
        /// </summary>
        PowerOffControl = 55,
        /// <summary>
        /// Pot removed from stove: Waiting for Pot.
        /// </summary>
        OffTheStove = 60,
        /// <summary>
        /// Preparation for steam phase.
        /// </summary>
        SteamingEnter = 71,
        /// <summary>
        /// Control for steam phase
        /// </summary>
        SteamingControl = 75,
        /// <summary>
        /// Waiting for pot to be removed from stove.
        /// </summary>
        WaitForPressureless = 80,
        /// <summary>
        /// Hold temperature for predefined time.
        /// </summary>
        CookingEnd = 90,
        /// <summary>
        /// Temporarily interrupt the controller and continue if allowed to.
        /// </summary>
        Pause = 100,
        /// <summary>
        /// GSM connection disconnect and restore.
        /// </summary>
        Offline = 200,
        /// <summary>
        /// Menu given back to the user.
        /// </summary>
        Terminate = 300
    }

    #endregion

    #region cooking
    /// <summary>
    /// Cooking control strategy.
    /// </summary>
    public enum CookControlStrategy
    {
        /// <summary>
        /// Default for stationary boiling processes.
        /// </summary>
        boiling,
        /// <summary>
        /// Aggressive strategy.
        /// </summary>
        offensive,
        /// <summary>
        /// Careful strategy.
        /// </summary>
        defensive,
        /// <summary>
        /// Foaming state.
        /// </summary>
        foaming
    }

    /// <summary>
    /// State of the valve 
    /// </summary>
    public enum ValveStates
    {
        /// <summary>
        /// Controller is saving the temperature. 
        /// </summary>
        SavingTemperature,
        /// <summary>
        /// Steam valve is closed. 
        /// </summary>
        Closed,
        /// <summary>
        /// Steam valve has reached the desired position. 
        /// </summary>
        Open,
        /// <summary>
        /// Steam valve is manually operated. 
        /// </summary>
        Manual
    }

    /// <summary>
    /// State of the lid 
    /// </summary>
    public enum LidOpenStates
    {
        /// <summary>
        /// no attempt to compensate for opening visible in the temperature
        /// </summary>
        notOpened,
        /// <summary>
        /// lid is gently opening  
        /// </summary>
        openingSlowly,
        /// <summary>
        /// lid is opening in a strong rush 
        /// </summary>
        openingRapid,
        /// <summary>
        /// true lid is open, temperature compensation active 
        /// </summary>
        open_TC,
        /// <summary>
        /// true lid is open, temperature not compensated due to misf accumulation 
        /// </summary>
        open_uncompensated,
        /// <summary>
        /// true lid is open, temperature compensation not active  
        /// </summary>
        closedRecently,
        /// <summary>
        /// Final lid state. Members of this enum carry no explicit values, so they are numbered by
        /// position: notOpened is 0 and closed is 6. Adding, removing or reordering members changes
        /// these numbers, which matters wherever the values are stored, cast to int or compared
        /// with &lt; or &gt;. A default-initialised LidOpenStates field, such as
        /// ErrHandling.LidState, reads as notOpened.
        /// </summary>
        closed
    }

    /// <summary>
    /// Cooling speed
    /// </summary>
    public enum Cooling
    {
        /// <summary>
        /// passive cooling
        /// </summary>
        passive,
        /// <summary>
        /// slow cooling
        /// </summary>
        slow,
        /// <summary>
        /// fast cooling
        /// </summary>
        fast
    }

    #endregion

    #region control

    /// <summary>
    /// Kind of control
    /// </summary>
    public enum ControlKind
    {
        /// <summary>
        /// no control
        /// </summary>
        NoControl,
        /// <summary>
        /// manual control
        /// </summary>
        Manual,
        /// <summary>
        /// automatic control
        /// </summary>
        Automatic
    }

    /// <summary>
    /// Errorcodes 
    /// </summary>
    public enum Errorcodes
    {
        /// <summary>
        /// No error
        /// </summary>
        NO_ERROR = 0,
        /// <summary>
        /// Stay in HEATING, pause and continue only --> TEMP_STAGN_BELOW_DRY, TEMP_STAGN_BELOW_BURN, VALVE_EARLY
        /// </summary>
        GO_TO_PAUSE = 1,
        /// <summary>
        /// Instructions only to be given in HEATING or COOKING_END - otherwise go to pause? --> LID_OPEN
        /// </summary>
        ALLOW_INSTRUCTIONS = 2,
        /// <summary>
        /// Unknown cause
        /// </summary>
        GENERIC_STAGNATION = 4,
        /// <summary>
        /// Burner is on? --> LID_OPEN, LID_OPEN2, LID_NOT_ON_DRY
        /// </summary>
        HEATING_NOT_ON = 13,
        /// <summary>
        /// Low or no faeedback control. --> TEMP_STAGN_BELOW_DRY, TEMP_STAGN_VALVE_DRY, TEMP_STAGN_ABOVE_DRY
        /// </summary>
        DRY_START = 18,
        /// <summary>
        /// state where the dry start is triggered early
        /// </summary>
        TEMP_STAGN_BELOW_DRY = 39,
        /// <summary>
        /// state where the burnt-on is triggered early
        /// </summary>
        TEMP_STAGN_BELOW_BURN = 71,
        /// <summary>
        /// steam valve is open while lid closed? --> TEMP_STAGN_ABOVE_DRY, LID_NOT_ON_DRY
        /// </summary>
        TEMP_STAGN_VALVE_DRY = 135,
        /// <summary>
        /// state where the burnt-on is triggered after valve opening
        /// </summary>
        TEMP_STAGN_VALVE_BURN = 263,
        /// <summary>
        /// food too dry --> TEMP_STAGN_VALVE_BURN
        /// </summary>
        TEMP_STAGN_ABOVE_DRY = 519,
        /// <summary>
        /// food burnt on --> GO_TO_PAUSE
        /// </summary>
        TEMP_STAGN_ABOVE_BURN = 1031,
        /// <summary>
        /// early valve opening --> GO_TO_PAUSE
        /// </summary>
        VALVE_EARLY = 2048,
        /// <summary>
        /// Detection of open lid in moderate cases --> ALLOW_INSTRUCTIONS
        /// </summary>
        LID_OPEN = 4096,
        /// <summary>
        /// Detection of open lid - clear pattern ALLOW_INSTRUCTIONS
        /// </summary>
        LID_OPEN2 = 8192,
        /// <summary>
        /// Pot away from stove - GO_TO_PAUSE?
        /// </summary>
        POT_REMOVED = 16384,
        /// <summary>
        /// Lid not on --> GO_TO_PAUSE
        /// </summary>
        LID_NOT_ON_DRY = 32774,
        /// <summary>
        /// Stove not connected --> GO_TO_PAUSE
        /// </summary>
        STOVE_NOT_CONNECTED = 65542,
        /// <summary>
        /// Loss of variance --> GO_TO_PAUSE - obsolete? 
        /// </summary>
        OVERBOIL = 131072,
        /// <summary>
        /// Mask
        /// </summary>
        MASK_ERRORKIND = 0x7FFFFFFC
    }

    #endregion
}
