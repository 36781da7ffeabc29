/*
 * Holds a prediction value that starts at the default given to the constructor. ResetPrediction
 * restores that default, and SetPredictionValue overwrites it. The step limits and fast-enter flag
 * are fixed at construction.
 */
using System.Runtime.CompilerServices;

namespace ComfortControl
{
	public class PredictionManager
	{
		#region Members

		readonly int MAX_STEP;
		readonly int MIN_STEP;
		int defaultPrediction;
		readonly bool ENABLES_FAST_ENTER;

		int predictionValue;
		bool started;

		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PredictionManager(int maxStep, int minStep, int predictionDefault, bool fastEnter)
		{
			MAX_STEP = maxStep;
			MIN_STEP = minStep;
			defaultPrediction = predictionDefault;
			ENABLES_FAST_ENTER = fastEnter;
			predictionValue = predictionDefault;
			started = false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ResetPrediction()
		{
			// Only the default captured at construction is restored; the step limits play no part
			// here.
			predictionValue = defaultPrediction;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetPredictionValue(int predVal)
		{
			predictionValue = predVal;
		}
	}
}
