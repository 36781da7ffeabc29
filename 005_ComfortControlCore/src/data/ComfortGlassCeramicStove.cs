using System;
using System.Runtime.CompilerServices;
using System.Linq;

namespace ComfortControl
{
    /// <summary>
    /// Class implementing the comfort control algorithm for the glass ceramic top stove
    /// </summary>
    public class ComfortGlassCeramicStove : ComfortStove
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComfortGlassCeramicStove(ComfortCore inner)
            : base(inner)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void InitConstants()
        {
            base.InitConstants();
#if DM_FIRMWARE // members of the DM firmware this code comes from, which this code base does not have
            dms2n = 0.35f;
            dmm2n = 0.4f;
            VavlveCloseWindow = 20; // sec
            SteamGradientWindow = 20; //sec
            StagnationGradientWindow = 45; //sec
            CookingGradientWindow = 5; //sec : intentionally different from Stagnation and Steam window
            HardSteamFootpoint = false;
            SteamInfluenceTime_Max = 0; //min
            lowPowerFilter = new MathFunctions.LowPassFilter(1, 42, 3);
            sQuantityMiddlePower = 1.5f; // FIc_AMA_137_44034; FIc_AMA_137_44034; FIc_AMA_137_44034; FIc_AMA_143_44387
            sQuantityLowPower = 15; // FIc_AMA_137_44034; FIc_AMA_137_44034; FIc_AMA_137_44680; FIc_AMA_143_44387
            TemperatureSettingMin = 98;
            TemperatureSettingMax = 180;
            misfunct_temp_low = 70;
            grad_lower_bounds = -2.5f;

            ignoreWaveDetection = true;
            steamMainGrad = 8;

            HasSimmer = true;

            LowHeatingFilterKoef = 0.12f;
#endif
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetProcessData(CookProcessData cpd)
        {
            base.SetProcessData(cpd);
#if DM_FIRMWARE // members of the DM firmware this code comes from, which this code base does not have
		// FIc_AMA_143_44550                                      Ascending                                 Push
            PowerLevelsGlassCeramic = cpd.Overrides.PowerLevels_GC ? new[] { cpd.Overrides.PowerLevels_GCArray[5], cpd.Overrides.PowerLevels_GCArray[4], cpd.Overrides.PowerLevels_GCArray[3], DM_Power_Level } : new int[] { 3, 2, 9, 5 };
#endif
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WaveReset()
        {
#if DM_FIRMWARE // members of the DM firmware this code comes from, which this code base does not have
            if (DebugWave)
                DueToWave = true;

            if (temperatureManager.DayTau < 100)
            {
                temperatureManager.DayTau += 1.5f;
            }
            else
            {
                temperatureManager.DayTau *= 1.05f;
                temperatureManager.DayTau = Math.Min(temperatureManager.DayTau, 200.0f);
            }
#else
            base.WaveReset();
#endif
        }
    }
}
