using ComfortControl.Facade.ControllerEvents;
using System;
using System.Runtime.CompilerServices;

namespace ComfortControl.Facade
{
    /// <summary>
    /// The CookParameters class contains the input parameters that are known during the cooking process.
    /// 
    /// The class must implement all parameters interesting to controlling that are knwo only during the cook process.
    /// This includes behaviour as wells as family differences.
    /// 
    /// </summary>
    public class CookParameters
    {
        #region Members
        /// <summary>
        /// Read only when Start builds the controller's process data, where it is also sent as
        /// float minutes. For example, 1 h 30 min becomes 90.0. Changing any parameter after Start
        /// has no effect until the next Start.
        /// </summary>
        TimeSpan _targetCookTime;
        /// <summary>
        /// A null value reaches the controller as TimeSpan.Zero (GetValueOrDefault), so the
        /// controller cannot tell "not set" from a zero-length soft cook time.
        /// </summary>
        TimeSpan? _targetMinimumCookTime;
        /// <summary>
        /// Unlike SoftCookTime, this is handed to the controller as a nullable, so null survives as
        /// "no upper bound given".
        /// </summary>
        TimeSpan? _targetMaximumCookTime;
        /// <summary>
        /// Copied into both CookTemp_C and OrigCookTemp_C. The temperature the controller settles
        /// on is read back through CalculatedTargetTemperature and may differ from this.
        /// </summary>
        int _temperature;
        /// <summary>
        /// Passed through unchanged. 1.0 stands for the default fill volume, so 0.5 means half of
        /// it.
        /// </summary>
        float _fillVolumeFactor;
        PotFilling _potFilling;
        FoodKind _foodKind;
        /// <summary>
        /// Null is passed through to the controller as null rather than being replaced by a default
        /// strategy.
        /// </summary>
        CookControlStrategy? _cookStrategy;
        bool _fragileFood;
        /// <summary>
        /// A null add point reaches the controller as FoodAddingPoint.FromBeginning.
        /// </summary>
        FoodAddingPoint? _addPoint;
        bool _hotStart;
        Cooling _cooling;
        bool _sieve;
        /// <summary>
        /// Sent to the controller as HeatPower_percent.
        /// </summary>
        int _maxHeat;
        /// <summary>
        /// 0 is treated as "not given". When the stove parameters carry metrics, their altitude is
        /// used instead, cast to int. For example, 512.7 becomes 512. A nonzero value here always
        /// wins over the stove metrics.
        /// </summary>
        int _altitude;
        /// <summary>
        /// Also one input to ComfortController.PotTypeOf, which receives this whole parameter
        /// object.
        /// </summary>
        PotSize _potSize;
        bool _foamOrSwell;
        #endregion

        #region Getters/Setters

        /// <summary>
        /// The target cooktime.
        /// Allows the application to override the cook time selection accoring to the cook strategy.
        /// </summary>
        public TimeSpan CookTime 
        {
            get { return _targetCookTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _targetCookTime = value;
            }
        }
        /// <summary>
        /// The lower bound of the cook time range accepted by the active cook process.
        ///
        /// If no Softcook range is available behaviour is as if the Cook time was passed in instead.
        /// 
        /// The lower bound of the cook time is the time the process may at least take in iteration mode.
        /// It may be extended for example when maximum cook time is known beforehand.
        /// For example, the application leaves it to the process to automatically select a maximum time.
        /// </summary>
        public TimeSpan? SoftCookTime
        {
            get { return _targetMinimumCookTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _targetMinimumCookTime = value;
            }
        }
        /// <summary>
        /// The upper bound(maximum) of the cook time range in iteration mode accepted by the cook process.
        /// Ignored if no minimum time is available.
        /// </summary>
        public TimeSpan? UserCookTime
        {
            get { return _targetMaximumCookTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _targetMaximumCookTime = value;
            }
        }
        /// <summary>
        /// The target temperature.
        /// Allows the application to override the target temperature independentyl of the cook strategy selection
        /// (for example in cases where the temperature selection is user-overridable)
        /// </summary>
        public int Temperature 
        {
            get { return _temperature; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _temperature = value;
            }
        }
        /// <summary>
        /// The factor of default fill volume, for example: 2.0 means twince of default fill volume.
        ///
        /// Used for machines that provide table with cook times / temperature
        /// depending on the fill volume.
        /// </summary>
        public float VolumeFactor 
        {
            get { return _fillVolumeFactor; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _fillVolumeFactor = value;
            }
        }
        /// <summary>
        /// The pot filling type. Used for timing and temperature in historic mode.
        /// </summary>
        public PotFilling PotFilling 
        {
            get { return _potFilling; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _potFilling = value;
            }
        }

        /// <summary>
        /// The type of food that should be cook.
        /// Used for distinguishing between water-based cooking and oil-based cooking.
        /// </summary>
        public FoodKind FoodKind
        {
            get { return _foodKind; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _foodKind = value;
            }
        }
        /// <summary>
        /// The cook control strategy mode to be used.
        /// 
        /// This may override other parameters passed in if the cook strategy is for example based on other inputs
        /// (for example, the temp-> degree-of-doneness mapping
        /// </summary>
        public CookControlStrategy? CookStrategy
        {
            get { return _cookStrategy; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _cookStrategy = value;
            }
        }
        /// <summary>
        /// Indicates that the cooking food is sensitive to overshooting heating process.
        /// </summary>
        public bool FragileFood 
        {
            get { return _fragileFood; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _fragileFood = value;
            }
        }
        /// <summary>
        /// How food is added to the pot, obsolete in Level2.5
        /// </summary>
        public FoodAddingPoint? AddPoint 
        {
            get { return _addPoint; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _addPoint = value;
            }
        }
        /// <summary>
        /// Indicates that the pot is already hot (pot was on stove and is placed back on the stove)
        /// </summary>
        public bool HotStart 
        {
            get { return _hotStart; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _hotStart = value;
            }
        }
        /// <summary>
        /// Indicates to cool the pot instead of "heating" it (i.e. cook stage is cooling).
        /// </summary>
        public Cooling Cooling 
        {
            get { return _cooling; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _cooling = value;
            }
        }
        /// <summary>
        /// <c>true</c> for Siv cooked food and other coarse foods.
        /// </summary>
        public bool Sieve 
        {
            get { return _sieve; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _sieve = value;
            }
        }
        /// <summary>
        /// The maximum allowed heat the pot is allowed to warm up after the end of the iteration phase.
        ///
        /// The value is the maximum temperature difference to the last temperature reading in the iteration phase.
        /// For example, a value of 20 means the maximu data point may be no more than last data point + 20.
        /// </summary>
        public int MaxHeat 
        {
            get { return _maxHeat; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _maxHeat = value;
            }
        }
        /// <summary>
        /// The hight in meters above sea-level. 
        ///
        /// Machines supporting this are allowed to adjust cook time accordingly.
        /// </summary>
        public int Altitude 
        {
            get { return _altitude; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _altitude = value;
            }
        }
        /// <summary>
        /// The size of the pot.
        /// </summary>
        public PotSize PotSize 
        {
            get { return _potSize; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _potSize = value;
            }
        }
        /// <summary>
        /// <c>true</c> if the cooked food is foam- or swelling forming.
        ///
        /// Machines supporting this are allowed to adjust cook time accordingly.
        /// </summary>
        public bool FoamOrSwell 
        {
            get { return _foamOrSwell; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _foamOrSwell = value;
            }
        }

        #endregion
    }
}
