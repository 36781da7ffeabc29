namespace ComfortControl
{
    public enum PowerCurve
    {
        /// <summary>
        /// Power steps do not follow a curve.
        /// </summary>
        NoCurve = 0,
        /// <summary>
        /// Curve is as close as possible to the power curve of traditional gas stoves. They are not linear.
        /// They are actually estimated by a polynominal fit of the measured data with three coefficients.
        /// </summary>
        StoveDefault = 1,
        /// <summary>
        /// Power curve where the levels between lowest and highest are equally distributed.
        /// So, power follows linear steps.
        /// </summary>
        Linear = 2
    }
}
