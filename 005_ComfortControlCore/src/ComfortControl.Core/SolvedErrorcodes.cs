/*
 * Debug-only error codes in which most members share the value zero and only three carry distinct
 * nonzero values.
 */
namespace ComfortControl
{
    /// <summary>
    /// Only for development. Debuggin purpose
    /// </summary>
    public enum SolvedErrorcodes
    {
        /// <summary>
        /// Every member set to 0x00 compares equal, so a zero value cast back to a name cannot tell
        /// these members apart.
        /// </summary>
        PROC_NO_ERROR = 0x00,
        PROC_GO_TO_PAUSE = 0x00,
        PROC_ALLOW_INSTRUCTIONS = 0x00,
        PROC_GENERIC_STAGNATION = 0x00,
        PROC_HEATING_NOT_ON = 0x00,
        PROC_DRY_START = 0x00,
        PROC_TEMP_STAGN_BELOW_DRY = 0x00,
        PROC_TEMP_STAGN_BELOW_BURN = 0x00,
        PROC_TEMP_STAGN_VALVE_DRY = 0x00,
        PROC_TEMP_STAGN_VALVE_BURN = 0x00,
        PROC_TEMP_STAGN_ABOVE_DRY = 0x00,
        PROC_TEMP_STAGN_ABOVE_BURN = 0x00,
        PROC_VALVE_EARLY = 0x0800,
        PROC_LID_OPEN = 0x00,
        PROC_POT_REMOVED = 0x00,
        PROC_RESET_AFTER_OPEN = 0x701F,
        PROC_OVERBOIL = 0x20000
    }
}
