/*
 * Sets up a least-squares estimator over a ring buffer of (Y, X) sample pairs, sized by the
 * maximum point count. The constructor stores the fit limits and converts the sample time from
 * milliseconds to minutes. It then runs one fit on a fixed set of seed points before any real
 * sample exists.
 */
using ComfortControl.Facade.ControllerEvents;
using System.Runtime.CompilerServices;

namespace ComfortControl
{
	public partial class LeastSquareEstimator
	{
		#region members

		/// <summary>
		/// Shared across all instances; each constructor takes the current value and increments it,
		/// so the first instance gets 0.
		/// </summary>
		static int instanceIndex = 0;

		double[,] ringbuffer;
		int ringFront;
		int ringEnd;

		#region Cache-Value

		// Ring renewal condition
		int old_nPoints;
		double oldVar;

		double[] b;
		double[] e;
		int noiseCounter;

		#endregion

		#region Constansts

		readonly int MAX_N_POINTS;
		readonly double VARIANCE_RATIO;
		readonly int NOISE_ACCEPTANCE;
		readonly int MIN_N_POINTS;
		readonly int Y_VAL;
		readonly int X_VAL;
		readonly int myInstanceIndex;

		#endregion

		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LeastSquareEstimator(int minPoints, int maxPoints, double varRatio, int noiseCnt, int sampleTime)
		{
			// Instance
			myInstanceIndex = instanceIndex++;

			// Constants
			MIN_N_POINTS = minPoints;
			MAX_N_POINTS = maxPoints;
			VARIANCE_RATIO = varRatio;
			NOISE_ACCEPTANCE = noiseCnt;

			// Row indices into the ring buffer: row 0 holds Y values, row 1 holds X values.
			Y_VAL = 0; X_VAL = 1;

			b = new double[2];
			e = new double[2];

			// Seed data of 66 points: X is (int)(0.3f * i), so it runs 0, 0, 0, 0, 1, … up to 19
			// at i = 65, and Y is a constant 160.
			double[] _pointX = new double[66];
			double[] _pointY = new double[66];
			for(int i = 0; i < 66; ++i)
			{
				_pointX[i] = (int)(0.3f * i);
				_pointY[i] = 160;
			}

			// clear indicators
			oldVar = 0.0000;
			old_nPoints = -1;
			ringFront = 0;
			noiseCounter = 0;

			// set sample time (ms)
			this.sampleTime = sampleTime;

			// sampleTimeInMinutes
			sampleTimeInMinutes = sampleTime / 60000.0;

			// reset estimation values
			m = 0; c = 0;

			// prepare ring buffer (Y, X) as size of MAX_N_POINTS
			ringbuffer = new double[2, MAX_N_POINTS];

			// This call relies on m, c and the ring buffer already being set above.
			CalculateLeastSquare(_pointX, _pointY);
		}

		#region Least square implementation

		// time sample rate [ms]
		double sampleTime;

		// sample rate [min]
		double sampleTimeInMinutes;

		double m, c;

		#endregion Least square implementation
	}
}
