/*
 * Phase of a temperature wave, stored in WaveVar.waveState: a first rise and a first fall, then
 * repeated rises and falls.
 */
namespace ComfortControl
{
    public enum Wave_State
    {
        FirstRise,
        FirstFall,
        Rise,
        Fall
    }
}
