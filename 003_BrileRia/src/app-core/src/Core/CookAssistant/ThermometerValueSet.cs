/*
 * Holds the values a thermometer page displays, each set through its IThermometer property. Every
 * property except CurrentTemperature is write-only. Each setter stores its argument unchanged,
 * with no validation, conversion or change notification. Settings don't affect one another:
 * changing Unit, for example, leaves the stored temperatures as they were.
 */
using BrileRia.Storage.Settings;
using BrileRia.Utils;
using System;
using System.Runtime.CompilerServices;


namespace BrileRia.Core.CookAssistant
{
    /// <summary>
    /// Value set for thermometer page.
    /// </summary>
    public class ThermometerValueSet : IThermometer
    {
        /// <summary>
        /// Null until a reading is set; the only field that can be read back, through
        /// CurrentTemperature.
        /// </summary>
        private int? _currentTemperature;
        private string _bluetoothSearchText;
        private bool _bluetoothSearchTextVisible;
        /// <summary>
        /// Non-nullable, so it is TimeSpan.Zero until set, whereas the two clock fields below start
        /// as null.
        /// </summary>
        private TimeSpan _bluetoothCountDown;
        private ThermometerUpperText _upperTextKind;
        private TimeSpan? _timeClock;
        private bool _blinkTimeClock;
        private TimeSpan? upperTextTimeClock;
        /// <summary>
        /// Kept apart from the temperatures: a stored 100 stays 100 whatever unit is set.
        /// </summary>
        private TemperatureUnit.Unit _unit;
        /// <summary>
        /// Stored as given with no clamping, so 150 or -5 is kept as is.
        /// </summary>
        private double _progressPercent;
        private ThermometerBluetoothState _bluetoothState;
        private int? _targetTemperature;
        private float _animationDuration;
        private ThermometerBluetoothReception _bluetoothReception;
        /// <summary>
        /// Null until set; LowerText stores whatever it is given, including null.
        /// </summary>
        private string _lowerText;
        private PortableColor _color;
        private string _upperText;

        public int? CurrentTemperature
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _currentTemperature;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _currentTemperature = value;
        }

        public TemperatureUnit.Unit Unit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _unit = value;
        }

        public double ProgressPercent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _progressPercent = value;
        }

        /// <summary>
        /// A clock separate from TimeClock; the two setters write different fields.
        /// </summary>
        public TimeSpan? UpperTextTimeClock
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => upperTextTimeClock = value;
        }

        public ThermometerBluetoothState BluetoothState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _bluetoothState = value;
        }

        public ThermometerBluetoothReception BluetoothReception
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _bluetoothReception = value;
        }

        public float AnimationDuration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _animationDuration = value;
        }

        public int? TargetTemperature
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _targetTemperature = value;
        }

        public string BluetoothSearchText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _bluetoothSearchText = value;
        }

        public bool BluetoothSearchTextVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _bluetoothSearchTextVisible = value;
        }

        /// <summary>
        /// Zero is a valid value and also the starting one, so the field alone can't tell an unset
        /// countdown from an expired one.
        /// </summary>
        public TimeSpan BluetoothCountDown
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _bluetoothCountDown = value;
        }

        public ThermometerUpperText UpperTextKind
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _upperTextKind = value;
        }

        public TimeSpan? TimeClock
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _timeClock = value;
        }

        public bool BlinkTimeClock
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _blinkTimeClock = value;
        }

        public string LowerText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _lowerText = value;
        }

        public PortableColor Color
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _color = value;
        }

        /// <summary>
        /// UpperText, UpperTextKind and UpperTextTimeClock are three independent fields; setting
        /// one leaves the others untouched.
        /// </summary>
        public string UpperText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _upperText = value;
        }
    }
}
