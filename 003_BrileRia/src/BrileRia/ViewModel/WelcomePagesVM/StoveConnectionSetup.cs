using GalaSoft.MvvmLight.Command;
using HobController.Communication;
using HobController.Communication.BluetoothServices;
using BrileRia.Analytics;
using BrileRia.Constants;
using BrileRia.I18n;
using BrileRia.Model;
using BrileRia.Services;
using BrileRia.Storage;
using BrileRia.Views.Dialogs;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace BrileRia.ViewModel.WelcomePagesVM
{
    public class StoveConnectionSetup : IHobManagerDelegate
    {
        public enum SetupState
        {
            Initial,           //default setup state
            BluetoothOff,      //Bluetooth is turned off
            Scanning,          //Bluetooth switched on/or started for the 1. time
            Connecting,        //Connecting to the stove
            Connected,         //Connected
            ServiceDiscoveryFinished, //Connected and read stove info
            Done,              //Done, save info and proceed
        }

        private const int SetupTimeoutSeconds = 60;
        private const int EnforeScanningSeconds = 10;
        private const int MinConnectAttemptIntervalSeconds = 20; //do not try too often 
        private const int ServiceDiscoveryTimeout = 30;
        private const int ServiceDiscoveryTimeoutSeconds = 1;
        private readonly IMainThreadDispatcherService _dispatcher;
        private readonly MainVM.StartScreenViewModel _startScreenViewModel;
        private readonly List<string> DialogIcons = new List<string>();
        private I18nString _initialDialogMessage;
        private I18nString _title;
        private IDialog _dialog;
        private SetupState _state = SetupState.Initial;
        private IHobService _hobService;
        private HobManager _hobManager;
        private HobDevice _device;
        private bool _stoveStoreSuccess;
        private System.Threading.CancellationTokenSource _highScanningRateToken;
        private System.Threading.CancellationTokenSource _connectedToken;
        private DateTime? _lastConnectionAttempt = null;
        private Action _successAction;
        private BluetoothAdapterState _adapterState;


        public EventHandler<bool> StoveStored;
        public EventHandler StoveSetupAborted;

        public StoveConnectionSetup()
        {
            _hobService = DependencyService.Get<IHobService>();
            _hobManager = new HobManager(this, _hobService);
        }

        /// <summary>
        /// Start setup
        /// </summary>
        /// <param name="initialDialogMessage">Initial message shown as dialog.</param>
        /// <param name="initialDialogTitle">Title shown as toolbar</param>
        public void DoStart(string initialDialogMessage, string initialDialogTitle)
        {
            _highScanningRateToken = new System.Threading.CancellationTokenSource();

            if (!IsBluetoothAdapterOn())
                _state = SetupState.Initial;            
            else
                _state = SetupState.Scanning;

            try
            {
                _device = null;
                _initialDialogMessage = initialDialogMessage;
                _title = initialDialogTitle;
                _hobManager.Initialize();
                CreateDialog(_initialDialogMessage);
                _ = Task.Factory.StartNew(async () =>
                {
                    while (_state != SetupState.Done)
                    {
                        RunSetupState();

                        await Task.Delay(_state == SetupState.Scanning ? 500 : 1000);
                    }
                });
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"_hobManager.Startup: {ex.Message}");
            }
        }

        /// <summary>
        /// Whether the Bluetooth adapter is on: it is, unless it reported otherwise.
        /// </summary>
        private bool IsBluetoothAdapterOn()
        {
            return _adapterState != BluetoothAdapterState.PoweredOff && _adapterState != BluetoothAdapterState.Unsupported;
        }

        /// <summary>
        /// Stops the scan and the hob's reports to the setup, and disconnects the hob found.
        /// </summary>
        private void DisconnectFromStove()
        {
            _hobManager.StopDiscovery();
            _hobManager.Dispose();
            _hobManager.Disconnect(_device);
        }

        private void ButtonAction()
        {
        }

        private void CreateDialog(string message)
        {
#if OTHER_APP_DIALOGS // another app's dialog messages, shown by its start screen's dialog controller
            OpenDialogMessage dialogMessage = new OpenDialogMessage(
                title: _title,
                message: message,
                buttonTitle: I18nManager.GetString(DataConstants.MSG_ABORT_SETUP_BUTTON_YES),
                secondaryButtonTitle: I18nManager.GetString(DataConstants.MSG_ABORT_SETUP_BUTTON_NO),
                buttonCommand: new RelayCommand(() =>
                {
                    Cleanup();
                }),
                secondaryButtonCommand: new RelayCommand(() =>
                {
                    _state = SetupState.Scanning;
                }),
                preferredWidth: DialogConstants.DefaultDialogWidth,
                preferredHeight: _initialDialogMessage.Equals(I18nManager.GetString(DataConstants.BLUETOOTH_SEARCHING)) ? 350 : DialogConstants.DefaultDialogHeight,
                enableBackButton: false,
                disableBackdropClick: true,
                showSecondaryButton: true,
                titleImageSource: DialogController.GetTitleImageSource());

            dialogMessage.SetDialogType(DialogDesign.Left, DialogType.Question, DialogIcons);

            _dialog = _startScreenViewModel.DialogController.ShowDialog(dialogMessage, _startScreenViewModel);
#else
            _dialog = DialogService.ShowMessage(_title, message,
                I18nString.GetInstance().Get("MSG_ABORT_SETUP_BUTTON_YES", "Yes"),
                I18nString.GetInstance().Get("MSG_ABORT_SETUP_BUTTON_NO", "No"),
                Cleanup, () => _state = SetupState.Scanning, true, false);
#endif
        }

        private void Cleanup()
        {
            if (_hobManager != null)
            {
                DisconnectFromStove();
            }

            _highScanningRateToken?.Cancel();
            _state = SetupState.Done;

            if (_hobService != null)
            {
                _hobService = null;
            }

            StoveSetupAborted?.Invoke(this, null);
        }

        public void AdapterStateChanged(BluetoothAdapterState state)
        {
            _adapterState = state;
        }

        public void Discovered(HobDevice device)
        {
            Debug.WriteLine("Discovered");
            Debug.WriteLine($"current Thread {System.Threading.Thread.CurrentThread.Name}");

#if OTHER_HOB_GENERATION // members of another generation of the hob API (hob id check, altitude, configuration on discovery)
            bool discoverCalledOnWrongThread = device?.CurrentConfig == null;
#endif

            try
            {
                if (device == null)
                    return;

#if OTHER_HOB_GENERATION
                if (!Hob.IdIsValid(device.GetHobId()))
                    return;

                device.SetAltitude(0);

                if (discoverCalledOnWrongThread)
                {
                    throw new Exception("HobId not verified and CurrentConfig has not yet been set.");
                }
#endif

                if ((_device == null) &&
                    (_state == SetupState.Scanning))
                {
                    _device = device;
                    _state = SetupState.Connecting;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"Discovered: {ex.Message}");
            }
        }

        public void Connected(HobDevice device)
        {
            if (device != null && device.PeripheralIdentifier == _device?.PeripheralIdentifier)
            {
#if OTHER_HOB_GENERATION
                device.ApplyLedMode(LedMode.CLICK);
                device.SetMute(false);
#endif
                _state = SetupState.Connected;
            }
        }

        public void ServiceDiscoveryFinished(HobDevice device)
        {
            Debug.WriteLine("ServiceDiscoveryFinished");

            if (_device == null || device.PeripheralIdentifier != _device.PeripheralIdentifier) return;

            _hobManager.ReadModelNumber(device);
            _hobManager.ReadSerialNumber(device);
            _state = SetupState.ServiceDiscoveryFinished;
        }


        public void Disconnected(HobDevice device)
        {
            Debug.WriteLine("Disconnected");

            if (_device == null || device.PeripheralIdentifier != _device.PeripheralIdentifier) return;

            _device = null;
            _state = SetupState.Scanning;
        }

        public void NewRssi(HobDevice device, int rssi)
        {
            Debug.WriteLine("NewRssi");
        }

        public void HobConfigurationRead(HobDevice device, HobConfiguration config)
        {
        }

        public void HobStatusChanged(HobDevice device, HobStatus status)
        {
            Debug.WriteLine("HobStatusChanged");
        }

        public void HobCharacteristicCurveRead(HobDevice device, CharacteristicCurve curve)
        {
        }

        public void StatusMessageReceived(HobDevice device, StatusMessage message)
        {

        }

        public void ControlAreaStatusChanged(HobDevice device, ControlAreaStatus status)
        {
            Debug.WriteLine("ControlAreaStatusChanged");
        }

        public void ControlAreaConfigurationRead(HobDevice device, ControlAreaConfiguration config)
        {
        }

        public void ModelNumberRead(HobDevice device, string modelNumber)
        {
        }

        public void SerialNumberRead(HobDevice device, string serialNumber)
        {
        }

        void RunSetupState()
        {
            Debug.WriteLine($"setupState {_state}");
            switch (_state)
            {
                case SetupState.Initial:
                    TryToSwitchOnBluetoothAdapter();
                    break;
                case SetupState.BluetoothOff:
                    TryToSwitchOnBluetoothAdapter();
                    break;
                case SetupState.Scanning:
                    Connect();
                    break;
                case SetupState.Connecting:
                    _hobManager.Connect(_device);
                    break;
                case SetupState.Connected:
                    break;
                case SetupState.ServiceDiscoveryFinished:
                    StoreStoveData();
                    break;
                case SetupState.Done:
                    DisconnectFromStove();
                    if (_stoveStoreSuccess)
                        StoveStored?.Invoke(this, true);
                    else
                    {
                        _hobService = null;

                        StoveSetupAborted?.Invoke(this, null);
                    }
                    break;
            }
        }

        private void TryToSwitchOnBluetoothAdapter()
        {
            if (!IsBluetoothAdapterOn())
            {
                _state = SetupState.BluetoothOff;
            }
            else
                _state = SetupState.Scanning;
        }

        /// <summary>
        /// Connect to stove
        /// </summary>
        private void Connect()
        {
            if (_lastConnectionAttempt != null)
            {
                if (DateTime.Now.Subtract((DateTime)_lastConnectionAttempt).TotalSeconds < MinConnectAttemptIntervalSeconds)
                    return;
            }

            _lastConnectionAttempt = DateTime.Now;

            _hobManager.StartScanning();

            Task<bool> scanAbortAfter =
              Task.Delay(EnforeScanningSeconds * 1000).ContinueWith(t =>
              {
                  _hobManager.StopDiscovery();
                  return true;
              });

            if (scanAbortAfter.Result)
            {
                if (_state == SetupState.Scanning)
                {
                    if (_hobService.GetConnectedDevices().Any())
                    {
                        Debug.WriteLine("Connected to known stove!");

                        _device = _hobService.GetConnectedDevices().First();
                        _state = SetupState.Connecting;

                        Microsoft.AppCenter.Analytics.Analytics.TrackEvent("BLUETOOTH_STOVE_KNOWN");
                    }
                    else
                    {
                        Debug.WriteLine("No known stove connected!");
                        Microsoft.AppCenter.Analytics.Analytics.TrackEvent("BLUETOOTH_NO_KNOWN_STOVE");
                    }
                }
            }
        }

        private void StoreStoveData()
        {
            JObject o = new JObject();
            o["ModelNumber"] = _device.ModelNumber;
            o["Id"] = _device.SerialNumber;
            _ = StoreStoveDataAsync(o);
        }

        private async Task StoreStoveDataAsync(JObject o)
        {
#if !OTHER_APP_STOVE_API
            // the hob's model number and serial number, as read after its services were discovered
            if (o["Id"].Type == JTokenType.Null)
                return;

            // the serial number first: the Stove change posts the hob status
            Repository.Instance.StoveSerialNumber.Value = o["Id"].Value<string>();
            Repository.Instance.Stove.Value = o["ModelNumber"].Value<string>();
            Repository.Instance.RegisterEgoHobDevice(new EgoHobDevice
            {
                Id = BrileRia.Device.DeviceId.PSA12,
                PeripheralName = _device.PeripheralName,
                PeripheralIdentifier = _device.PeripheralIdentifier,
                ModelNumber = _device.ModelNumber,
                SerialNumber = _device.SerialNumber,
            });
            _dialog?.SetMessage(I18nString.GetInstance().Get("MSG_STOVE_STORED", "Your cooktop is connected."));

            _stoveStoreSuccess = true;
            _state = SetupState.Done;
            RunSetupState();
#else // another app's stove API: the stove posted to its server, its messages and analytics
            try
            {
                //format to a valid object so it can be posted to our API
                StoveUpdate su = new StoveUpdate();
                List<StoveService> serviceData = new List<StoveService>();
                var messageId = SettingsManager.nv();

                //Get some extra content for the selected Stove
                var modelNumber = o["ModelNumber"].Value<string>();


                su.Code = modelNumber;
                su.Uuid = _device.GetHobId();
                su.SerialNumber = o["Id"].Value<string>();
                su.HardwareNumber = o["HardwareVersion"].Value<string>();
                su.FirmwareNumber = o["FirmwareVersion"].Value<string>();

                su.Datecode = Convert.ToInt32(o["Datecode"].Value<string>());
                su.FirmwareFixVersion = Convert.ToInt32(o["FixVersion"].Value<string>());
                su.Hotplate = Convert.ToInt32(o["Hotplate"].Value<string>());
                su.Altitude = _device.DeviceAltitude;
                su.EvgImageId = "1";
                su.UserDefinedId = null;
                su.Revision = 1;

                su.Name = $"{DataConstants.REFMOD_PREFIX}{modelNumber}";

                su.Guid = System.Guid.NewGuid().ToString(); // Randomly generated "guaranteed to be unique" id

                var stoveData = await NetworkManager.Singleton().HttpRepository.GetStoveAsync(modelNumber);
                if (stoveData != null)
                {
                    su.StoveTypeID = stoveData.StoveTypeId;
                    su.PassiveErrorCodes = stoveData.PassiveErrorCodes;
                    su.WifiConfigurable = stoveData.WifiCapable;
                    su.Protocol = (int)stoveData.Protocol;

                    var serviceDataPoints = _device.ServiceDataPoints;

                    foreach (var sd in serviceDataPoints)
                    {
                        StoveService ss = new StoveService();

                        try
                        {
                            if (sd.Value.Contains("|"))
                            {
                                string[] parts = sd.Value.Split('|');
                                int counter = 0;
                                List<string> serviceData2 = new List<string>();
                                List<StoveServiceDataMisc> miscs = new List<StoveServiceDataMisc>();

                                foreach (var sp in parts)
                                {
                                    bool isInt = int.TryParse(sp, out int spInt);

                                    if (isInt)
                                        serviceData2.Add(sp);
                                    else
                                    {
                                        StoveServiceDataMisc sm = new StoveServiceDataMisc();
                                        sm.Hex_Id = sp;
                                        miscs.Add(sm);
                                    }
                                    counter++;
                                }

                                ss.Miscs = miscs;
                                ss.Datas = serviceData2;
                            }
                            else
                            {
                                ss.Datas = new List<string> { sd.Value };
                            }
                        }
                        catch (Exception ex)
                        {
                            Debug.WriteLine(ex.Message);
                        }

                        ss.HexId = Convert.ToString(sd.Hex_Id);
                        ss.KindId = sd.Kind;

                        serviceData.Add(ss);
                    }

                    su.StoveServices = serviceData;

                    //update debug string
                    string debugString = DataConstants.KR_DEBUG_TRIGGER;
                    debugString += messageId;
                    debugString += "\n";


                    var errorResult = await NetworkManager.Singleton().HttpRepository.GetCodesAsync(modelNumber,
                        EndpointManager.ERROR_DESCRIPTIONS, "en");
                    if (errorResult != null)
                        foreach (var errorItem in errorResult)
                        {
                            debugString += errorItem.ToString().Replace(';', '\n') + "\n^^^^^^\n";
                        }

                    debugString += DataConstants.KR_DEBUG_TRIGGER;
                    _device.SetError3Digit(debugString);

                    su.AnonymousData = false;
                    _ = StoredLocalData.JourneyId();

                    AnalyticsManager.Singleton().TrackJourney(AnalyticsEvents.ONBOARDING_STOVE_WIFI_ATTEMPT,
                        new Dictionary<string, string>()
                            {
                            {AnalyticsEvents.STOVE_REFERENCE_MODEL_NUMBER, stoveData?.Name},
                            {AnalyticsEvents.STOVE_BLUETOOTH_NAME, "todo: Access device.Name?"},
                            {AnalyticsEvents.STOVE_FIRMWARE_VERSION, su.FirmwareNumber},
                            {AnalyticsEvents.STOVE_HARDWARE_VERSION, su.HardwareNumber},
                            {AnalyticsEvents.STOVE_SERIAL_NUMBER, su.SerialNumber},
                            {AnalyticsEvents.STOVE_DATE_CODE, su.Datecode.ToString()},
                            {AnalyticsEvents.STOVE_PROTOCOL, su.Protocol.ToString()},
                            {AnalyticsEvents.STOVE_TYPE, su.StoveTypeID.ToString()}
                            });


                    await SaveMyStove(su, messageId);

                    return;
                }

                throw new Exception(String.Format("Stove data not found for Stove {0}.", su.Code));
            }
            catch (Exception ex)
            {
                var data_error = new Dictionary<string, string>();


                if (ex.GetType() == typeof(InvalidApiRequestException))
                {
                    InvalidApiRequestException ie = (InvalidApiRequestException)ex;

                    data_error.Add(AnalyticsEvents.API_REQUEST_RESULT_CODE, ie.result.StatusCode.ToString());
                    data_error.Add(AnalyticsEvents.API_REQUEST_REQUEST, ie.result.RequestMessage.ToString());
                    data_error.Add(AnalyticsEvents.API_REQUEST_FULL_CONTENT, ie.fullResult);

                    AnalyticsManager.Singleton().TrackJourneyWithCustomDimensions(AnalyticsEvents.API_REQUEST_RESULT_FAILED, data_error);
                }

                data_error.Add(AnalyticsEvents.API_REQUEST_STACK_TRACE, ex.StackTrace);
                AnalyticsManager.Singleton().TrackJourneyWithCustomDimensions(ex.Message, data_error);

                Debug.WriteLine(ex.Message);
            }
#endif
        }

#if OTHER_APP_STOVE_API
        private async Task SaveMyStove(StoveUpdate su, string messageId)
        {
            Debug.WriteLine("SaveMyStove");

            //we need the id here because its required for the add and update calls
            su.MyStoveId = _device.GetAppId();


            su.DeviceUuid = await SettingsManager.KrDeviceId();

            su.UserDefinedId = "";
            _device.UserDefinedId = "";
            su.EntryMode = 1;
            su.CommType = (int)_device.CommType;
            su.IsConnected = true;

            while (true)
            {
                var message = await NetworkManager.Singleton().HttpRepository.GetMessageAsync(messageId);

                if (message == null)
                {
                    System.Threading.Thread.Sleep(1000);
                    continue;
                }

                _dialog.SetMessage(message.ToString());
                break;
            }

            AddOrUpdateMyStove(su, messageId);
        }

        private void AddOrUpdateMyStove(StoveUpdate su, string messageId)
        {
            Debug.WriteLine("AddOrUpdateMyStove");
            string modelNumber = su.Code;
            Task.Run(() =>
            {
                ApiMessageCreator apiMessageCreator = new ApiMessageCreator(Constants.DataConstants.StoveConfigMessagesPath(_device.GetAppId(), _device.UserDefinedId));
                _ = apiMessageCreator.SendToMiddleware(messageId, modelNumber);
            });

            _ = NetworkManager.Singleton().HttpRepository.UpdateStoveAsync(su);

            _successAction?.Invoke();
        }
#endif
    }
}
