using System.Runtime.CompilerServices;

namespace ComfortControl
{
	/// <summary>
	/// Threshold for indecting curvetypes and regulate wavemovements
	/// </summary>
	public struct WaveConst
	{
		/// <summary>
		/// Static readonly, so only the static constructor or an initializer can set these.
		/// </summary>
		public static readonly double	RATIO_GRAD_WAVE_COOL;
		public static readonly double	RATIO_GRAD_HEAT_FULL_REDUCED;
		public static readonly double	TEMP_OVS_TOL_PULSED_HEAT;
		public static readonly double	GRAD_OFFSET_WAVE_FLAT_STEEP;
		public static readonly double	GRAD_OFFSET_WAVE_FLAT_STEEP_UNKNOWN;
		public static readonly double	RATIO_GRAD_WAVE_FALL_FLAT;
		public static readonly double	RATIO_GRAD_WAVE_RISE_FLAT;

		public static readonly double	TEMP_WAVE_HEIGHT_UPPER_LIMIT;

		public static readonly double	GRADDERIV_TEMP_RISE_STOP;

		// Indicate a gradient value that could be a stuck valve or defect sensor
		public static readonly double	GRAD_STUCK_VALVE_TEMP;

		// adjustment
		public static readonly double	TEMP_OFFSET_WAVE_INVERSION			= -0.4;
		public static readonly double	TEMP_OFFSET_WAVE_INVERSION_CONTINUOUS	= -0.15;

		// based on a 350 ml 20°C start and 80% power stove switching to pulsed operation, this is a good value
		public static readonly double	TEMP_RISE_CONTINUOUS				= 1.7;

		public static readonly double	COEFF_TEMP_FALL_PULSED	= 3.0;
		public static readonly double	COEFF_TEMP_FALL_CONTINUOUS = 2.0;
		/// <summary>
		/// Unknown shares the continuous value, 2.0, while pulsed uses 3.0.
		/// </summary>
		public static readonly double	COEFF_TEMP_FALL_UNKNOWN = 2.0;

		/// <summary>
		/// The field initializers above run before this body, so every field is set before first
		/// use; RATIO_GRAD_WAVE_COOL comes to -1.75 and RATIO_GRAD_HEAT_FULL_REDUCED to -2.07.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static WaveConst()
		{
			// based on sample rate 2 seconds, indicates the gradient range of measurements on cooling with no effective load
			RATIO_GRAD_WAVE_COOL = (-2.5 * 0.7);

			// Full to reduced heating
			RATIO_GRAD_HEAT_FULL_REDUCED = (-1.8 * 1.15);

			// max temperature if heating in wave mode and pot fillvolume is too small 
			TEMP_OVS_TOL_PULSED_HEAT = 0.7;

			// Gradient offset for unknown and known stove-types
			GRAD_OFFSET_WAVE_FLAT_STEEP = -0.05;
			// The unknown-type offset, -0.7, is fourteen times the known-type -0.05.
			GRAD_OFFSET_WAVE_FLAT_STEEP_UNKNOWN = -0.7;

			// Tested temp-gradient behavior
			RATIO_GRAD_WAVE_FALL_FLAT = -0.6;
			RATIO_GRAD_WAVE_RISE_FLAT = -0.666;

			TEMP_WAVE_HEIGHT_UPPER_LIMIT = 0.00;

			GRADDERIV_TEMP_RISE_STOP = 0.0;

			GRAD_STUCK_VALVE_TEMP = -0.77;
		}
	}
}
