using HobController.Communication.BluetoothServices;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace HobController.Communication
{
    public class HobDevice
    {
        public enum OptiLinkMode
        {
            Unpaired,
            Pairing,
            Normal,
        }

        public enum OptiLinkHobStateFlags
        {
            Power       = 0,
            Pause       = 1,
            KeyLock     = 2,
            ExtendedControl = 3,
        }

        public enum HobState
        {
            Unknown,
            Off,
            On,
            OnExtendendEnabled
        }

        public enum HistoryHobState
        {
            Unknown,
            SwitchedOff,
            DisabledExtendedControl
        }

        public HobState CurrentHobState
        {
            get
            {
                if(Status == null || !Status.On) 
                {
                    return HobState.Off;
                }
                if(!Status.ExtendedControl) 
                {
                    return HobState.On;
                }

                return HobState.OnExtendendEnabled;
            }
        }

        public HistoryHobState CurrentHistoryHobState
        {
            get
            {
                if(Status != null)
                {
                    if(!Status.On)
                    {
                        return HistoryHobState.SwitchedOff;
                    }

                    if (PreviousStatus != null && PreviousStatus.On && PreviousStatus.ExtendedControl && !Status.ExtendedControl)
                    {
                        return HistoryHobState.DisabledExtendedControl;
                    }
                }

                return HistoryHobState.Unknown;
            }
        }

        private readonly Dictionary<byte, ControlAreaStatus> _areaStates = new Dictionary<byte, ControlAreaStatus>();
        // stores the last status received (needed in case of a refresh requiring data to be written)
        private readonly Dictionary<byte, ControlAreaStatus> _preAreaStates = new Dictionary<byte, ControlAreaStatus>();
        // store the target states (needed since once dial is changed target state is lost and when a refresh occurs the adjusting overall stops)
        private readonly Dictionary<byte, ControlAreaChange> _areaTargetStates = new Dictionary<byte, ControlAreaChange>();

        private readonly Dictionary<byte, ControlAreaConfiguration> _areaConfigs = new Dictionary<byte, ControlAreaConfiguration>();

        private HobConfiguration _configuration;
        public HobConfiguration Configuration
        {
            get => _configuration;
            set => _configuration = value;
        }

        private HobStatus _status;
        public HobStatus PreviousStatus
        {
            get => _preStatus;
            set => _preStatus = value;
        }

        private HobStatus _preStatus;
        public HobStatus Status
        {
            get => _status;
            set
            {
                _preStatus = _status;
                _status = value;
            }
        }

        private CharacteristicCurve _curve;
        public CharacteristicCurve Curve
        {
            get => _curve;
            set => _curve = value;
        }

        private int _notificationCounter;
        public int NotificationCounter
        {
            get => _notificationCounter;
            set => _notificationCounter = value;
        }

        private string _peripheralName;
        public string PeripheralName
        {
            get => _peripheralName;
            set => _peripheralName = value;
        }
        private object _peripheralObject;
        public object PeripheralObject
        {
            get => _peripheralObject;
            set => _peripheralObject = value;
        }
        private string _peripheralIdentifier;
        public string PeripheralIdentifier
        {
            get => _peripheralIdentifier;
            set => _peripheralIdentifier = value;
        }
        private int _rssi;
        public int Rssi
        {
            get => _rssi;
            set => _rssi = value;
        }
        private BluetoothPeripheralState _state;
        public BluetoothPeripheralState State
        {
            get => _state;
            set => _state = value;
        }
        private byte[] _manufacturerData;
        public byte[] ManufacturerData
        {
            get => _manufacturerData;
            set => _manufacturerData = value;
        }
        private string _modelNumber;
        public string ModelNumber
        {
            get => _modelNumber;
            set => _modelNumber = value;
        }
        private ControlCharacteristic _controlCharacteristic;
        /// <summary>
        /// the per-area control characteristic of the older hob profile (none for the cooktop service)
        /// </summary>
        public ControlCharacteristic ControlCharacteristic
        {
            get => _controlCharacteristic;
            set => _controlCharacteristic = value;
        }
        private string _serialNumber;
        public string SerialNumber
        {
            get => _serialNumber;
            set => _serialNumber = value;
        }

        public HobDevice() { }

        public HobDevice(BluetoothScanResult result)
        {
            _peripheralName = result.PeripheralName;
            _peripheralObject = result.PeripheralObject;
            _peripheralIdentifier = result.PeripheralIdentifier;
            _rssi = result.Rssi;
            _state = BluetoothPeripheralState.Disconnected;
            _manufacturerData = result.ManufacturerData;
        }
        /// <summary>
        /// Sets the last status received on given area. This area status will then be used in the next Control Area Write Request
        /// </summary>
        /// <param name="status"></param>
        /// <param name="areaId"></param>
        public void SetAreaStatus(ControlAreaStatus status, byte areaId)
        {
            lock (_areaStates)
            {
                _areaStates[areaId] = status;
            }
        }
        /// <summary>
        /// Sets the last configuration on a given area. This area configuration will be provided as default in Contron Area writeRequest
        /// </summary>
        /// <param name="config"></param>
        public void SetAreaConfiguration(ControlAreaConfiguration config)
        {
            lock (_areaConfigs)
            {
                _areaConfigs[config.AreaId] = config;
            }
        }
        /// <summary>
        /// Sets the target state on a given area. This target state is used in the Control Area Write Request. If target state is not given and a refresh is received then the Control Area Write Request will be sent without any Control Area Change (which will result to stop adjusting)
        /// </summary>
        /// <param name="change"></param>
        public void SetAreaChange(ControlAreaChange change)
        {
            lock (_areaTargetStates)
            {
                _areaTargetStates[change.AreaId] = change;
            }
        }
        /// <summary>
        /// Whether the status reports the level of the change last written to its area
        /// </summary>
        public bool ReportsAreaChange(ControlAreaStatus status)
        {
            lock (_areaTargetStates)
            {
                return _areaTargetStates.TryGetValue(status.AreaId, out ControlAreaChange change)
                    && change.Level == status.Level && change.LevelValue == status.LevelValue;
            }
        }
        /// <summary>
        /// resets all states on all Control Areas. This has to be called once the iOS api is disconnected (iOS resets all notification flags)
        /// </summary>
        public void ResetAllLiveStates()
        {
            lock (_areaStates)
            {
                lock (_preAreaStates)
                {
                    lock (_areaTargetStates)
                    {
                        _areaStates.Clear();
                        _preAreaStates.Clear();
                        _areaTargetStates.Clear();
                    }
                }
            }
        }
        /// <summary>
        /// Resets the current target states on given area.
        /// </summary>
        /// <param name="areaId"></param>
        public void ResetAreaTargetState(byte areaId)
        {
            lock (_areaTargetStates)
            {
                _areaTargetStates.Remove(areaId);
            }
        }

        /// <summary>
        /// used for a control area write operation to wait until the value was written and used as a barrier against a time out on the watchdog.
        /// </summary>
        public TaskCompletionSource<bool> ControlAreaLevelWriteDone { get => _controlAreaLevelWriteDone; set => _controlAreaLevelWriteDone = value; }

        /// <summary>
        /// Object for each Control Area that blocks until the device reports back its new status. Inteded to sychronize Control Area changes
        /// </summary>
        public Dictionary<int, SemaphoreSlim> ControlAreaStatusSignals => _controlAreaStatusSignals;

        private TaskCompletionSource<bool> _controlAreaLevelWriteDone;

        private readonly Dictionary<int, SemaphoreSlim> _controlAreaStatusSignals = new Dictionary<int, SemaphoreSlim>();   
    }
}
