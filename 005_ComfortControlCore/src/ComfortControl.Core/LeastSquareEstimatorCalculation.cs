using System;

namespace ComfortControl
{
    /// <summary>
    /// Least square fit of a straight line through the last points of a curve (ring buffer of MAX_N_POINTS).
    /// </summary>
    public partial class LeastSquareEstimator
    {
        int count;

        /// <summary>
        /// <c>true</c> once MIN_N_POINTS points are known.
        /// </summary>
        public bool IsValid
        {
            // Counts points added since construction or Reset, capped at MAX_N_POINTS.
            get { return count >= MIN_N_POINTS; }
        }

        /// <summary>
        /// Slope of the fitted line (y per x).
        /// </summary>
        public double Slope
        {
            get { return m; }
        }

        /// <summary>
        /// Offset of the fitted line at x = 0.
        /// </summary>
        public double Offset
        {
            get { return c; }
        }

        /// <summary>
        /// Adds a point and fits the line through the points of the ring buffer.
        /// </summary>
        public void AddValue(double x, double y)
        {
            ringbuffer[X_VAL, ringFront] = x;
            ringbuffer[Y_VAL, ringFront] = y;
            // ringFront is the next write slot; once the ring is full, the oldest point is
            // overwritten.
            ringFront = (ringFront + 1) % MAX_N_POINTS;
            count = Math.Min(count + 1, MAX_N_POINTS);
            // Oldest point still kept. Example: with MAX_N_POINTS 6, count 3 and ringFront 3 give
            // 0; a full ring with ringFront 2 gives 2.
            ringEnd = (ringFront - count + MAX_N_POINTS) % MAX_N_POINTS;
            if (!IsValid)
            {
                // Below MIN_N_POINTS the previous line stays: the seed fit on a new instance,
                // zeros after Reset.
                return;
            }
            double[] xs = new double[count];
            double[] ys = new double[count];
            for (int i = 0; i < count; i++)
            {
                int k = (ringEnd + i) % MAX_N_POINTS;
                xs[i] = ringbuffer[X_VAL, k];
                ys[i] = ringbuffer[Y_VAL, k];
            }
            CalculateLeastSquare(xs, ys);
        }

        /// <summary>
        /// Forgets all points.
        /// </summary>
        public void Reset()
        {
            // Buffer contents stay, but count 0 keeps them from being read.
            count = 0;
            ringFront = 0;
            ringEnd = 0;
            m = 0;
            c = 0;
        }

        void CalculateLeastSquare(double[] x, double[] y)
        {
            int n = Math.Min(x.Length, y.Length);
            double sx = 0, sy = 0, sxx = 0, sxy = 0;
            for (int i = 0; i < n; i++)
            {
                sx += x[i];
                sy += y[i];
                sxx += x[i] * x[i];
                sxy += x[i] * y[i];
            }
            // Zero when every x is equal or n is below 2; the slope is then 0 and the offset is
            // the mean of y (0 for no points). Example: (1,2), (2,4), (3,6) give denominator 6,
            // slope 2 and offset 0.
            double denominator = n * sxx - sx * sx;
            m = denominator != 0 ? (n * sxy - sx * sy) / denominator : 0;
            c = n > 0 ? (sy - m * sx) / n : 0;
            old_nPoints = n;
        }
    }
}
