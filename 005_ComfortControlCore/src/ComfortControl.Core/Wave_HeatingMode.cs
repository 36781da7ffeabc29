/*
 * Heating pattern stored in WaveVar.heatingMode: continuous, pulsed, or not yet known.
 */
namespace ComfortControl
{
    public enum Wave_HeatingMode
    {
        ContinuousHeating,
        PulsedHeating,
        UnknownHeating
    }
}
