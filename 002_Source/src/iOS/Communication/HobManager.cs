using HobController.Communication.BluetoothServices;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace HobController.Communication
{
    public class HobManager : IDisposable
    {
        private const int MaxLevelSetRetries = 2;
        private const int ScanningDurationMs = 2000;

        private readonly int _maxLevelSetRetries;
        private readonly int _scanningDurationMs;
        private readonly IHobManagerDelegate _hobManagerDelegate;
        private readonly IHobService _hobService;

        /// <summary>
        /// Our main semaphore, which allows a single write at a time. Should be only one definition over all Hobs
        /// </summary>
        private static readonly SemaphoreSlim _writeSemaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// set by the settings in initialization
        /// </summary>
        public static readonly List<string> DeviceNamePrefixes = new List<string>();

        /// <summary>
        /// Set while the extended control block (not a write) holds the write semaphore; a write releases its own hold when it ends
        /// </summary>
        private static int _writesBlocked;

        private readonly object _scanResultsLock = new object();

        private ConcurrentDictionary<string, int> _areasToWait;
        
        private readonly List<string> _deviceNamePrefixes;

        private CancellationTokenSource _scanBatchReportingToken;

        private string _currentTimeString
        {
            get
            {
                return DateTime.Now.ToString("yyyyMMdd_hh_mm_ss_ms");
            }
        }

        private List<BluetoothScanResult> _scanResults;
        private HobDevice _deviceOfInterest;

        /// <param name="maxLevelRetries">How many retries should occur until a level adjusting attempt is concered failed?</param>
        /// <param name="scanningDurationMs">How long should the scanning occur before the retrieved device will be presented through the delegate?</param>
        public HobManager(IHobManagerDelegate managerDelegate, IHobService hobService, int maxLevelRetries = MaxLevelSetRetries, int scanningDurationMs = ScanningDurationMs, List<string> deviceNames = null)
        {
            _maxLevelSetRetries = maxLevelRetries;
            _scanningDurationMs = scanningDurationMs;
            _hobManagerDelegate = managerDelegate;
            _hobService = hobService;
            // With no names given, the static DeviceNamePrefixes list itself is used, so entries
            // added to it later apply to this manager too.
            _deviceNamePrefixes = deviceNames ?? DeviceNamePrefixes;
        }

        public void Initialize()
        {
            // Calling Initialize twice subscribes every handler twice, and each Dispose removes
            // only one subscription per event.
            _hobService.OnBluetoothAdapterStateChanged += OnBluetoothAdapterStateChanged;
            _hobService.OnPeripheralDiscovered += OnPeripheralDiscovered;
            _hobService.OnPeripheralConnected += OnPeripheralConnected;
            _hobService.OnPeripheralDisconnected += OnPeripheralDisconnected;
            _hobService.OnServicesDiscovered += OnServicesDiscovered;
            _hobService.OnCharacteristicUpdated += OnCharacteristicUpdated;
            _hobService.OnRssiRead += OnRssiRead;
        }

        public void Dispose()
        {
            _hobService.OnBluetoothAdapterStateChanged -= OnBluetoothAdapterStateChanged;
            _hobService.OnPeripheralDiscovered -= OnPeripheralDiscovered;
            _hobService.OnPeripheralConnected -= OnPeripheralConnected;
            _hobService.OnPeripheralDisconnected -= OnPeripheralDisconnected;
            _hobService.OnServicesDiscovered -= OnServicesDiscovered;
            _hobService.OnCharacteristicUpdated -= OnCharacteristicUpdated;
            _hobService.OnRssiRead -= OnRssiRead;
        }

        public void StartScanning()
        {
            StartScanBatchReporting(); // first, so that the list the scan results go to exists
            _hobService.StartScanning(_deviceNamePrefixes);
        }

        /// <summary>
        /// Each pulse reports the results gathered since the last one, starts an empty list and
        /// schedules the next pulse after _scanningDurationMs. Cancelling the token makes
        /// Task.Delay throw, which is caught here and ends the chain. As an async void method it
        /// returns to the caller at the first await.
        /// </summary>
        private async void StartScanBatchReporting()
        {
            _areasToWait = new ConcurrentDictionary<string, int>();
            if (_scanResults == null)
            {
                _scanResults = new List<BluetoothScanResult>();
            }
            _scanBatchReportingToken = new CancellationTokenSource();
            var token = _scanBatchReportingToken.Token;
            // send out the first collection of scan results received
            ReportScanBatch(_scanResults.OrderBy(r => Math.Abs(r.Rssi)));
            // clear the results for the next scanning activity
            _scanResults = new List<BluetoothScanResult>();
            try
            {
                if (!token.IsCancellationRequested)
                {
                    _hobService.BatchReportingCounter = _hobService.BatchReportingCounter + 1;
                    await Task.Delay(_scanningDurationMs, token);
                    StartScanBatchReporting();  // start scanning pulse
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"{_currentTimeString} DEBUG: StartScanBatchReporting: {ex.Message}");
            }
        }

        /// <summary>
        /// Hands a batch of scan results to the delegate, each as a hob device
        /// </summary>
        private void ReportScanBatch(IEnumerable<BluetoothScanResult> results)
        {
            List<BluetoothScanResult> batch;
            lock (_scanResultsLock) // the scan callback adds to the list on another thread
            {
                // results is a deferred OrderBy over the scan list, so the sort runs inside the
                // lock during ToList. Sorting by absolute RSSI puts the strongest signal first,
                // e.g. -40 before -70.
                batch = results.ToList();
            }
            // The delegate is called outside the lock, so slow handling does not hold up the scan
            // callback.
            foreach (BluetoothScanResult result in batch)
            {
                _hobManagerDelegate.Discovered(new HobDevice(result));
            }
        }

        /// <summary>
        /// Scans until the token is cancelled
        /// </summary>
        public void DiscoverDevices(CancellationToken token)
        {
            StartScanning();
            // If the token is already cancelled, Register runs StopDiscovery at once.
            // StopDiscovery cancels only the reporting pulse and does not call into _hobService.
            token.Register(StopDiscovery);
        }

        /// <summary>
        /// Stops reporting scan batches to the delegate
        /// </summary>
        public void StopDiscovery()
        {
            _scanBatchReportingToken?.Cancel();
        }

        /// <summary>
        /// Starts a fresh scanning session, e.g. to find a hob again after it was lost
        /// </summary>
        public void RestartScanningWithHighRate()
        {
            // Stopping first ends the running pulse chain. StartScanning alone would start a
            // second chain next to it, since each pulse makes its own token source.
            StopDiscovery();
            StartScanning();
        }

        /// <summary>
        /// Connects to a discovered hob; its services are discovered once it is connected
        /// </summary>
        public void DiscoverDevice(HobDevice device)
        {
            Connect(device);
        }

        public void SubscribeToConnectedDevice(HobDevice device)
        {
            _hobService.SubscribeToConnectedDevice(device);
        }

        public void ReadHobConfiguration(HobDevice device)
        {
            _hobService.ReadHobConfiguration(device);
        }

        /// <summary>
        /// Sets a sensor controlled level (percent) on a control area
        /// </summary>
        public Task<bool> SetSensorLevelAsync(HobDevice device, byte areaId, ushort percent)
        {
            return AdjustLevel(device, new ControlAreaChange(areaId, ControlArea.LevelType.Sensor, percent));
        }

        /// <summary>
        /// Sets a discrete level on a control area: the boost level if given, else the warming level if given, else the normal level
        /// </summary>
        public Task<bool> SetDiscreteLevelAsync(HobDevice device, byte areaId, byte normal, byte boost, byte warming)
        {
            // Zero means not given. With normal 5, boost 0 and warming 3, the warming level 3 is
            // written. A nonzero boost wins over both.
            if (boost > 0)
            {
                return AdjustLevel(device, new ControlAreaChange(areaId, ControlArea.LevelType.Boost, boost));
            }
            if (warming > 0)
            {
                return AdjustLevel(device, new ControlAreaChange(areaId, ControlArea.LevelType.WarmingFunction, warming));
            }
            return AdjustLevel(device, new ControlAreaChange(areaId, ControlArea.LevelType.Normalized, normal));
        }

        public void Connect(HobDevice device)
        {
            _deviceOfInterest = device;
            _hobService.Connect(device);
        }

        public void Disconnect(HobDevice device)
        {
            _hobService.Disconnect(device);
        }

        public void ReadRssi(HobDevice device)
        {
            _hobService.ReadRssi(device);
        }

        public void ReadHobStatus(HobDevice device)
        {
            _hobService.ReadHobStatus(device);
        }

        public void ReadHobCharacteristicCurve(HobDevice device)
        {
            _hobService.ReadCharacteristicCurve(device);
        }

        public void ReadAreaConfiguration(HobDevice device, byte areaId)
        {
            _hobService.ReadAreaConfiguration(device, areaId);
        }

        public void ReadAreaStatus(HobDevice device, byte areaId)
        {
            _hobService.ReadAreaStatus(device, areaId);
        }

        public void ReadModelNumber(HobDevice hobDevice)
        {
            _hobService.ReadModelNumber(hobDevice);
        }

        public void ReadSerialNumber(HobDevice hobDevice)
        {
            _hobService.ReadSerialNumber(hobDevice);
        }

        /// <summary>
        /// Prepare a cts and release an active one if active. The tokent is then provided to the taks that waits for the signals to occur
        /// </summary>
        /// <param name="device"></param>
        /// <param name="change"></param>
        private void PrepareSemaphore(HobDevice device, ControlAreaChange change)
        {
            Console.WriteLine($"{DateTime.Now} Preparing control area change on area " + change.AreaId + " with value " + change.LevelValue);
            // Waking and dropping the watchers of earlier changes leaves one area signal at a
            // time, so SignalNewLevel only answers the latest change.
            foreach (SemaphoreSlim value in device.ControlAreaStatusSignals.Values)
            {
                Console.WriteLine($"{DateTime.Now} Drain control area Semaphore");
                value.Release();
            }
            device.ControlAreaStatusSignals.Clear();
            // The watcher gives up after six scanning durations, which is 12000 ms with the
            // default. It only logs, and AdjustLevel's result does not depend on it.
            var cts = new CancellationTokenSource(_scanningDurationMs*6);
            var token = cts.Token;
            device.ControlAreaStatusSignals.Add(change.AreaId, new SemaphoreSlim(0,1));
            Task.Factory.StartNew(() =>
            {
                try
                {
                    token.ThrowIfCancellationRequested();
                    Console.WriteLine($"{DateTime.Now} Waiting for control area change with value " + change.LevelValue);
                    device.ControlAreaStatusSignals[change.AreaId].Wait(token);
                    Console.WriteLine($"{DateTime.Now} Successful area change with value " + change.LevelValue);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"{DateTime.Now} Control Area Change failure with value " + change.LevelValue);
                }
            }, cts.Token);
        }

        /// <summary>
        /// Cancelling the device's write-done source turns a late confirmation for this attempt
        /// into a no-op. The retry creates a new one.
        /// </summary>
        private void ReleaseLocks(HobDevice device, TaskCompletionSource<bool> completitionSource)
        {
            _writeSemaphore.Release();
            device.ControlAreaLevelWriteDone.TrySetCanceled();
            completitionSource.TrySetCanceled();
        }

        /// <summary>
        /// Adjusts the level of a given hob control area
        /// </summary>
        /// <param name="device"></param>
        /// <param name="change"></param>
        /// <returns></returns>
        public async Task<bool> AdjustLevel(HobDevice device, ControlAreaChange change, int retryCount = 0, TaskCompletionSource<bool> writeDoneCompletitionSource = null)
        {
            bool tookSemaphore = false;
            if (writeDoneCompletitionSource == null)
            {
                writeDoneCompletitionSource = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            }
            try
            {
                // _areasToWait is null before the first scan pulse and after the device of
                // interest disconnects. Changes are refused until scanning starts again.
                if (_areasToWait == null)
                {
                    Console.WriteLine($"{_currentTimeString} ERROR: AdjustLevel for " + change.AreaId + " cancelled. Scanning session was terminated.");
                    writeDoneCompletitionSource.SetResult(false);
                    return false;
                }
                // Validation comes before the semaphore, so an invalid value fails at once without
                // waiting for other writes.
                ParameterResult parameterResult = HobRestrictions.ValidateParameters(change.Level, change.LevelValue);
                if (parameterResult.Result != ParameterResultType.Ok)
                {
                    writeDoneCompletitionSource.SetResult(false);
                    return false;
                }
                await _writeSemaphore.WaitAsync();
                tookSemaphore = true;
                // in case a notify comes in we want to get a response on the control area
                PrepareSemaphore(device, change);
                BlockControlAreaWrites(device);
                device.SetAreaChange(change);
                // reset the control area write done task
                device.ControlAreaLevelWriteDone = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                // The write task is discarded. Completion is taken only from
                // ControlAreaLevelWriteDone, which is set when the area reports the written level.
                _ = _hobService.WriteControlAreaChange(device, new WriteRequest(change: change));
                var controlAreaWriteDone = device.ControlAreaLevelWriteDone.Task; // access value to set watch dog
                // The scanning duration also serves as the write timeout. With the defaults (2000
                // ms, 2 retries) one change makes up to 3 attempts, about 6 s, not counting the
                // wait for the semaphore.
                await Task.WhenAny(controlAreaWriteDone, Task.Delay(_scanningDurationMs));
                if (!controlAreaWriteDone.IsCompleted)
                {
                    // The entry is released before the retry, which takes it again. Holding it
                    // across the recursive call would deadlock, since the semaphore admits only
                    // one.
                    ReleaseLocks(device, writeDoneCompletitionSource);
                    if (retryCount < _maxLevelSetRetries)
                    {
                        Console.WriteLine($"{_currentTimeString} Timeout on area level write {change.AreaId}: targetValue {change.LevelValue} - retry count {retryCount}");
                        // Each retry passes retryCount + 1, so retries stop once retryCount
                        // reaches _maxLevelSetRetries. A value of 0 disables them.
                        return await AdjustLevel(device, change, retryCount + 1, writeDoneCompletitionSource);
                    }
                    else
                    {
                        Console.WriteLine($"{_currentTimeString} Timeout (Exceeded retry count) on area level write {change.AreaId}");
                    }
                    return false;
                }
                // This is released before the result is set, so the next queued write can start.
                _writeSemaphore.Release(); // confirmed: the write ends here
                writeDoneCompletitionSource.TrySetResult(true);
                return true;
            }
            catch (OperationCanceledException) // control area watchdog did not get back
            {
                // Only an entry this call took is released. An exception before WaitAsync
                // completes must not release another holder's entry.
                if (tookSemaphore)
                {
                    ReleaseLocks(device, writeDoneCompletitionSource);
                }
                writeDoneCompletitionSource.TrySetCanceled();
                if (retryCount < _maxLevelSetRetries)
                {
                    Console.WriteLine($"{_currentTimeString} Timeout on area level read {change.AreaId}: targetValue {change.LevelValue} - retry count {retryCount}");
                    return await AdjustLevel(device, change, retryCount + 1, writeDoneCompletitionSource);
                }
                else
                {
                    Console.WriteLine($"{_currentTimeString} Timeout on area level read {change.AreaId}: targetValue {change.LevelValue} (Exceeded retry count)");
                }
                return false;
            }
            catch(Exception ex) // all other exceptions
            {
                if (tookSemaphore)
                {
                    ReleaseLocks(device, writeDoneCompletitionSource);
                }
                writeDoneCompletitionSource.TrySetCanceled();
                Console.WriteLine($"{_currentTimeString} Could not set area level {change.AreaId}: targetValue {change.LevelValue} - exception {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// releases the block on the control area writes provoking any outstanding adjust level calls (adjusting the value back to the previous once)
        /// </summary>
        /// <param name="device"></param>
        private void ReleaseBlockingControlAreaWrites(HobDevice device)
        {
            // Exchange clears the flag and tells in one step whether the block held the entry, so
            // two callers never both release it.
            if (Interlocked.Exchange(ref _writesBlocked, 0) == 0)
            {
                return; // a write holds the lock: it releases it itself when it ends
            }
            // The semaphore holds at most one entry, and releasing it at count 1 would throw
            // SemaphoreFullException.
            if (_writeSemaphore.CurrentCount == 0)
            {
                // lets release the lock if any API call holds it
                Console.WriteLine($"{_currentTimeString} ERROR: Releasing the lock for writes.");
                _writeSemaphore.Release();
            }
        }

        /// <summary>
        /// Blocks the control area write against request coming from a different context.
        /// Blocking the write access is done by a semaphore with only 1 entry max.
        /// </summary>
        /// <param name="device"></param>
        private async void BlockControlAreaWrites(HobDevice device)
        {
            // Wait(0) never blocks. When a write holds the entry it fails and the flag stays 0, so
            // ReleaseBlockingControlAreaWrites only ever releases an entry this method took.
            // Writes waiting in AdjustLevel stay queued until a status without extended control or
            // a disconnect releases it.
            if (_writeSemaphore.Wait(0)) // takes the only entry unless writes are already blocked
            {
                Interlocked.Exchange(ref _writesBlocked, 1);
            }
        }
        /// <summary>
        /// Signals the waiting write operation to move on and release the semphore for the next control area change (if no watchdog timer went off - complaint from iOS new gatt behavior that does not allow to signal back within the same notify callback)
        /// </summary>
        /// <param name="device"></param>
        /// <param name="status"></param>
        private void SignalNewLevel(HobDevice device, ControlAreaStatus status)
        {
            if (!device.ReportsAreaChange(status))
            {
                return; // a write is confirmed when its area reports the level written
            }
            if (device.ControlAreaStatusSignals.ContainsKey(status.AreaId) ) // get value and remove entry
            {
                SemaphoreSlim signal = device.ControlAreaStatusSignals[status.AreaId];
                if (signal != null)
                {
                    Console.WriteLine($"{_currentTimeString} DEBUG: Signal semaphore for {status.AreaId}");
                    signal.Release();
                }
                device.ControlAreaStatusSignals.Remove(status.AreaId);
                // the hob reported the area a write waits for: the level is confirmed (after the signal is removed, so that the next write's PrepareSemaphore neither releases it again nor has its own removed)
                device.ControlAreaLevelWriteDone?.TrySetResult(true);
            }
        }

        private void OnBluetoothAdapterStateChanged(object sender, BluetoothAdapterState e)
        {
            _hobManagerDelegate.AdapterStateChanged(e);
        }

        private void OnPeripheralDiscovered(object sender, BluetoothScanResult e)
        {
            // At most 25 results are kept per pulse. Later discoveries are dropped until the next
            // pulse starts a fresh list.
            if (_scanResults != null && _scanResults?.Count < 25)
            {
                lock (_scanResultsLock)
                {
                    _scanResults.Add(e);
                }
            }
        }

        private void OnPeripheralConnected(object sender, HobDevice e)
        {
            _hobManagerDelegate.Connected(e);
            _hobService.DiscoverServices(e);
        }

        private void OnPeripheralDisconnected(object sender, HobDevice e)
        {
            // This compares by reference with the last device passed to Connect, so disconnects of
            // other devices change nothing here.
            if (e != _deviceOfInterest)
            {
                return; // the hob of another manager (e.g. of the cook before) let go
            }
            if (_scanBatchReportingToken != null && !_scanBatchReportingToken.IsCancellationRequested)
            {
                _scanBatchReportingToken.Cancel();
                Console.WriteLine($"{_currentTimeString} DEBUG: scan batch reporting finished");
                Console.WriteLine($"{_currentTimeString} {_scanResults.Count} devices discovered");
            }
            _hobManagerDelegate.Disconnected(e); // will remove disconnected hob
            _areasToWait = null;
            // release the lock if any API call holds it
            // potential deadlock might arise :(
            ReleaseBlockingControlAreaWrites(e);
        }
  
        private void OnServicesDiscovered(object sender, HobDevice e)
        {
            // letting consumer manage
            _hobManagerDelegate.ServiceDiscoveryFinished(e);
        }

        private void OnCharacteristicUpdated(object sender, CharacteristicUpdatedEventArgs e)
        {
            // Every update goes to the delegate first, and the status handling below then runs on
            // the same data.
            DispatchCharacteristic(e);
            #region protocol notification handling
            // check if area status has been retrieved and if so check if desired level was set (by setting values in the inner dictionary based on the control area status
            if (e.Uuid == EgoCooktopServiceProfile.ControlAreaStatusCharacteristicUUID.ToLowerInvariant())
            {
                ControlAreaStatus status = new ControlAreaStatus(e.Data);
                // set the last received status in case we need to do a write
                e.Device.SetAreaStatus(status, status.AreaId);
                // try release the signaling in case someone waits on the control area status response
                SignalNewLevel(e.Device, status);
            }
            // check if status of whole hob has been retrieved
            if (e.Uuid == EgoCooktopServiceProfile.CooktopHobStatusCharacteristicUUID.ToLowerInvariant())
            {
                // PreviousStatus has to be taken before Status is replaced, since the else branch
                // below reads the extended control flag of the prior report.
                e.Device.PreviousStatus = e.Device.Status;
                e.Device.Status = new HobStatus(e.Data);
                // reset all configurations since we need to retrieve fresh ones once the hob switched off! additionally we may try prior handled pairing procedures
                if (!e.Device.Status.On)
                {
                    e.Device.ResetAllLiveStates();
                }
                if (e.Device.Status.ExtendedControl)
                {
                    // we need to hold back on outgoing write operations, since this module currently assumes synchronous behavior and extended control mode requires asynchronous response
                    // on every write!
                    BlockControlAreaWrites(e.Device);
                }
                else
                {
                    // Releasing and then blocking again when the previous status had extended
                    // control keeps writes held for one more status report. With the statuses
                    // extended, normal, normal, the first blocks, the second releases and blocks
                    // again, and only the third leaves writes open.
                    ReleaseBlockingControlAreaWrites(e.Device);
                    // the hob is in a state of power management after the extended control mode was enabled. This should only occur if previous
                    // extended control mode status is available on the reporting device also for other devices then iOS
                    if (e.Device.PreviousStatus?.ExtendedControl == true)
                    {
                        BlockControlAreaWrites(e.Device);
                    }
                }
            }
            #endregion protocol notification handling
        }

        /// <summary>
        /// Parses a characteristic value by its uuid and hands it to the delegate
        /// </summary>
        private void DispatchCharacteristic(CharacteristicUpdatedEventArgs e)
        {
            switch (e.Uuid)
            {
                case EgoCooktopServiceProfile.CooktopHobConfigurationCharacteristicUUID:
                    e.Device.Configuration = new HobConfiguration(e.Data);
                    _hobManagerDelegate.HobConfigurationRead(e.Device, e.Device.Configuration);
                    break;
                case EgoCooktopServiceProfile.CooktopHobStatusCharacteristicUUID:
                    _hobManagerDelegate.HobStatusChanged(e.Device, new HobStatus(e.Data));
                    break;
                case EgoCooktopServiceProfile.CooktopStatusMessagesCharacteristicUUID:
                    _hobManagerDelegate.StatusMessageReceived(e.Device, new StatusMessage(e.Data));
                    break;
                case EgoCooktopServiceProfile.CooktopCharacteristicCurveCharacteristicUUID:
                    e.Device.Curve = new CharacteristicCurve(e.Data);
                    _hobManagerDelegate.HobCharacteristicCurveRead(e.Device, e.Device.Curve);
                    break;
                case EgoCooktopServiceProfile.ControlAreaStatusCharacteristicUUID:
                    _hobManagerDelegate.ControlAreaStatusChanged(e.Device, new ControlAreaStatus(e.Data));
                    break;
                case EgoCooktopServiceProfile.ControlAreaConfigurationCharacteristicUUID:
                    ControlAreaConfiguration config = new ControlAreaConfiguration(e.Data);
                    e.Device.SetAreaConfiguration(config);
                    _hobManagerDelegate.ControlAreaConfigurationRead(e.Device, config);
                    break;
                case EgoCooktopServiceProfile.DeviceInformationModelNumberUUID:
                    e.Device.ModelNumber = Encoding.UTF8.GetString(e.Data);
                    _hobManagerDelegate.ModelNumberRead(e.Device, e.Device.ModelNumber);
                    break;
                case EgoCooktopServiceProfile.DeviceInformationSerialNumberUUID:
                    e.Device.SerialNumber = Encoding.UTF8.GetString(e.Data);
                    _hobManagerDelegate.SerialNumberRead(e.Device, e.Device.SerialNumber);
                    break;
            }
        }

        public void OnRssiRead(object sender, RssiReadEventArgs e)
        {
            _hobManagerDelegate.NewRssi(e.Device, e.Rssi);
        }
    }
}
