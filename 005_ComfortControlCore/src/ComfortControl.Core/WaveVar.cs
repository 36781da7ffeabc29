namespace ComfortControl
{
    public struct WaveVar
    {
        public TemperaturePoint through1;
        public TemperaturePoint through2;
        public TemperaturePoint crest;
        public TemperaturePoint possibleCrestPoint;
        public double waveHeight;
        public double waveTempGain;
        public double waveCoolGrad;
        public double waveMinGrad;
        public double waveMaxGrad;
        public double waveStepwiseRefGrad;
        public int waveLength;
        public int waveRiseTime;
        public int waveFallTime;
        public int waveCnt;
        public int continuousHeatCnt;
        public Wave_State waveState;
        public Wave_HeatingMode heatingMode;
        /// <summary>
        /// Is set false in case the wave history is reset to detect FTS, e.g. because the lid was open.
        /// </summary>
        public bool waveDetectionCompleted;
    }
}
