/*
 * Keeps the state for a parabola-based temperature forecast. The static constructor fixes the
 * shared limits: vertex temperatures of 160 and 179 for slow and fast cases, apertures of 0.0058
 * and 0.0188, and a vertex clamp range of 160 to 180. Each instance starts in first-execution mode
 * with a zeroed mean forecast.
 */
using ComfortControl.Facade.ControllerEvents;
using System.Runtime.CompilerServices;

namespace ComfortControl
{
	public class ParabolaFitter
	{
		#region members

		double[] a;

		double vertTemp;

		double[] nextValue;

		bool firstExecution;
		int sampleTime;
		double meanForecast;
		double prevTemp;

		double default_a;
		double best_a;
		static readonly float VERT_TEMP_SLOW;
		static readonly float VERT_TEMP_FAST;
		static readonly double PARABOLA_APERTURE_SLOW;
		static readonly double PARABOLA_APERTURE_FAST;
		static readonly double FORECAST_FILTER_FACTOR;
		static readonly double VERTEX_CORRECTION_FACTOR;
		static readonly float VERTEX_MAX_TEMP;
		static readonly float VERTEX_MIN_TEMP;
		static readonly int NUM_OF_PREDICTIONS;
		double lastTime;
		static readonly int TIME_DEFAULT;

		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ParabolaFitter(Cooling coolingMethod, int sampleT)
		{
			a = new double[1];
			firstExecution = true;
			// The static constructor runs before this line, so NUM_OF_PREDICTIONS is already 7 and
			// the array gets seven slots.
			nextValue = new double[NUM_OF_PREDICTIONS];
			sampleTime = sampleT;
			meanForecast = 0;
			// Starts at TIME_DEFAULT, which is -1.
			lastTime = TIME_DEFAULT;
		}

		#region static initializer

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ParabolaFitter()
		{
			// So, weit das nicht verändert wird, sind diese static und readonly
			// was nur bedeutet, einmal festgelegt und dann NIE wieder geändert

			VERT_TEMP_SLOW = 160.0f;
			VERT_TEMP_FAST = 179.0f;
			PARABOLA_APERTURE_SLOW = 0.0058;
			PARABOLA_APERTURE_FAST = 0.0188;
			FORECAST_FILTER_FACTOR = 0.1;
			VERTEX_CORRECTION_FACTOR = 0.7;

			//prevent model to overshoot
			VERTEX_MAX_TEMP = 180;
			VERTEX_MIN_TEMP = 160;
			NUM_OF_PREDICTIONS = 7;
			TIME_DEFAULT = -1;
		}

		#endregion
	}
}
