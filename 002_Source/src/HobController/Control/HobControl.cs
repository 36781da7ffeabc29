/*
 * Drives one hob over Bluetooth for a cooking session. It acts as the delegate of a HobManager,
 * turns its callbacks into public events, and keeps an estimated cooking state that listeners read
 * through CurrentCookingState and OnCookStateChanged. The constructor builds and initializes the
 * manager, and Initialize then starts scanning, a ten-second scan timeout and the level-write
 * consumer. Discovered stops scanning and connects, Connected starts the periodic RSSI reader, and
 * ServiceDiscoveryFinished issues the first reads and subscriptions. Level requests are queued and
 * written one at a time by a background consumer, and each write's result leads to a delayed
 * status refresh and a cooking-state event.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Linq;

using HobController.Communication;
using HobController.Communication.BluetoothServices;


namespace HobController.Control
{
	/// <summary>
	/// State is touched from the caller's thread, the level-write consumer, the RSSI reader, the
	/// countdown task and timer continuations. The only lock in the class, taken on this instance,
	/// covers reading _willFinish and setting it together with queuing the Finish task.
	/// </summary>
	public class HobControl : IHobManagerDelegate, IDisposable
	{
		// MARK: - fields

		const int RssiReadIntervalSeconds = 5;
		/// <summary>
		/// Seconds a scan may run without finding a hob before the Initialize timer queues a Finish
		/// and reports HobStatus.Unknown; Dispose waits the same time.
		/// </summary>
		const int RestartScanningSeconds = 10;
		/// <summary>
		/// Default delay for DelayedPowerLevelFeedback; the constructor can replace it.
		/// </summary>
		const int PowerLevelFeedbackDelayMs = 500;

		readonly int _powerLevelFeedbackDelayMs;

		/// <summary>
		/// While this token is set and not cancelled, the Initialize timeout will still fire;
		/// Discovered cancels and clears it so the timer returns early.
		/// </summary>
		CancellationTokenSource _scanningCancelToken;
		/// <summary>
		/// Token of the pending power-level feedback; each new feedback request cancels the
		/// previous one.
		/// </summary>
		CancellationTokenSource _feedbackDelayCancelToken;
		/// <summary>
		/// Non-null once the level-write consumer has been started, which stops
		/// StartLevelWriteConsumer from starting a second one.
		/// </summary>
		CancellationTokenSource _levelWriteCancelToken;
		/// <summary>
		/// Non-null while the RSSI loop runs; the loop clears it when it ends, so a later Connected
		/// can start a fresh reader after Disconnected cancels it.
		/// </summary>
		CancellationTokenSource _rssiReaderCancelToken;

		/// <summary>
		/// Set by Discovered so further discovery reports are ignored until
		/// ServiceDiscoveryFinished or Disconnected clears it.
		/// </summary>
		bool isConnecting;
		bool _autoReconnect;
		/// <summary>
		/// Queue between the level setters, which add tasks, and the single consumer task;
		/// whichever touches it first creates it.
		/// </summary>
		BlockingCollection<WriteLevelTask> _levelWriteTasks;
		/// <summary>
		/// Whether a pot stands on the selected area, with null meaning unknown after a new
		/// discovery or area selection. Checks compare with true or false explicitly, so null
		/// counts as neither.
		/// </summary>
		bool? _potOnControlArea;

		/// <summary>
		/// Set once by Cancel when a Finish task is queued; UpdateInterruptionState turns it into
		/// the Cancelled state.
		/// </summary>
		bool _willFinish;

		/// <summary>
		/// Time StartResponseTimeout waits before completing a pending read with a default value.
		/// </summary>
		const int BluetoothReadTimeoutMs = 500;

		HobManager _hobManager;
		bool _readOnly;
		HobDevice _hob;
		/// <summary>
		/// Selected control area: the index into the control profile and the target of every level
		/// write; null until SelectControlArea is called.
		/// </summary>
		byte? _areaId;

		/// <summary>
		/// Pending results of reads that the delegate callbacks below complete; Initialize creates
		/// all three.
		/// </summary>
		TaskCompletionSource<HobConfiguration> _taskSourceHobConfig;
		TaskCompletionSource<CharacteristicCurve> _taskSourceControlCharacteristicCurve;
		TaskCompletionSource<ControlAreaConfiguration> _taskSourceControlAreaConfiguration;

		/// <summary>
		/// Countdown sent with the cooking state: -1 after a level is accepted in Setup, 0 after a
		/// user decision, otherwise the seconds left in the cancellation countdown.
		/// </summary>
		int _currentCountdown;
		CookingState _currentCookingState;

		/// <summary>
		/// Default length of the cancellation countdown that starts on user intervention.
		/// </summary>
		const int CancellationCountDownSeconds = 30;
		readonly int _cancellationCountDownSeconds;
		/// <summary>
		/// Non-null while a countdown task runs, so at most one runs at a time; the task clears it
		/// when it ends.
		/// </summary>
		CancellationTokenSource _countDownTaskCancelToken;


		// MARK: - private properties and methods

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void StartLevelWriteConsumer()
		{
			if (_levelWriteCancelToken != null)
				return;

			// The token is stored before the task starts, so a second call made while the consumer
			// spins up returns at once.
			var cancelToken = new CancellationTokenSource();
			_levelWriteCancelToken = cancelToken;

			if (_levelWriteTasks == null)
				_levelWriteTasks = new BlockingCollection<WriteLevelTask>();

			// StartNew with an async lambda returns when the lambda first awaits, and the loop
			// then goes on in the background. GetConsumingEnumerable blocks until a task is
			// queued, so writes run strictly one after another in queue order.
			Task.Factory.StartNew(async () =>
			{
				foreach (WriteLevelTask task in _levelWriteTasks.GetConsumingEnumerable())
				{
					try
					{
					// Each write awaits the hob's answer before the next task is taken, and its
					// success flag drives OnDidSetLevel. _areaId.Value throws when no area is
					// selected; the catch below logs that and the loop moves on.
					switch (task.TaskKind)
					{
						case WriteLevelTask.Kind.Sensor:
							var okSensor = await _hobManager.SetSensorLevelAsync(_hob, _areaId.Value, task.Percent);
							OnDidSetLevel(okSensor);
							break;

						case WriteLevelTask.Kind.Discrete:
							// Levels left null by SetDiscreteLevel are sent as 0. Example:
							// SetDiscreteLevel(normal: 4) writes normal 4, boost 0 and warming 0.
							var okDiscrete = await _hobManager.SetDiscreteLevelAsync(_hob, _areaId.Value, task.Normal ?? 0, task.Boost ?? 0, task.Warming ?? 0);
							OnDidSetLevel(okDiscrete);
							break;

						// Finish writes nothing to the hob and only cancels the consumer's token;
						// Cancel has already set _willFinish, which UpdateInterruptionState later
						// turns into Cancelled.
						case WriteLevelTask.Kind.Finish:
							this._levelWriteCancelToken.Cancel();
							break;
					}
					}
					catch (Exception ex)
					{
						// Catching here keeps one failed write from ending the consumer loop.
						Console.WriteLine($"-=-=-=-=-=-=-= Level Write Error: {ex} -=-=-=-=-=-=-= ");
					}
				}

				Console.WriteLine("-=-=-=-=-=-=-= Level Write Consumer Task=-=-=-=-=-=-=- ");
			});
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void StartRssiReader()
		{
			// Only one reader runs, so a repeated Connected while it is active starts nothing new.
			if (_rssiReaderCancelToken != null)
				return;

			var cancelToken = new CancellationTokenSource();
			_rssiReaderCancelToken = cancelToken;

			Task.Factory.StartNew(async () =>
			{
				// Every five seconds the loop asks for the current hob's RSSI, and the value comes
				// back through NewRssi. The delay does not take the token, so after Cancel the
				// loop may run up to one more interval before it stops.
				while (!cancelToken.Token.IsCancellationRequested)
				{
					// _hob is copied once per cycle, so a Disconnect that clears it between the
					// check and the read does not affect this cycle.
					var device = _hob;
					if (device != null)
					{
						_hobManager.ReadRssi(device);
					}
					await Task.Delay(TimeSpan.FromSeconds(RssiReadIntervalSeconds));
				}

				Console.WriteLine("-=-=-=-=- Rssi Reader Task -=-=-=-=- Finished. ");
				// Clearing the token lets the next Connected start a new reader.
				_rssiReaderCancelToken = null;

			}, cancelToken.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
		}


		// MARK: - IHobManagerDelegate protocol implementation

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void AdapterStateChanged(BluetoothAdapterState state)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Discovered(HobDevice device)
		{
			// The first device found wins: later discovery reports are dropped until this attempt
			// ends in ServiceDiscoveryFinished or Disconnected.
			if (isConnecting)
				return;
			isConnecting = true;

			// Cancelling and clearing the scan token makes the Initialize timer return without
			// queuing a Finish.
			if (_scanningCancelToken != null)
			{
				Console.WriteLine("********* Cancelling Scanning. ************");
				_scanningCancelToken.Cancel();
				_scanningCancelToken = null;
			}

			// The new device's areas have not been reported yet, so pot state and area selection
			// are reset before connecting.
			_potOnControlArea = null;
			_areaId = null;
			_hobManager.DiscoverDevice(device);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Connected(HobDevice device)
		{
			// _hob must be set before the reader starts, because the reader reads it on each
			// cycle.
			_hob = device;
			StartRssiReader();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ServiceDiscoveryFinished(HobDevice device)
		{
			// Read Nano HOB Service
			if (device.Configuration == null)
				_hobManager.ReadHobConfiguration(device);
			else
			{
				// A device that already holds its configuration skips that read and only refreshes
				// RSSI and hob status; otherwise the configuration arrives through
				// HobConfigurationRead.
				_hobManager.ReadRssi(device);
				_hobManager.ReadHobStatus(device);
			}

            // Subscribe and get all status and read characteristics.
            _hobManager.SubscribeToConnectedDevice(device);
            // The serial number arrives later through SerialNumberRead.
            _hobManager.ReadSerialNumber(device);

			// Subscribe to the control area characteristic for state changes
			_hobManager.SubscribeToConnectedDevice(device);

			// Get initial control area state
			_hobManager.ReadAreaStatus(device, 0x00);
			// Areas 0 and 1 are read here, and their answers arrive through
			// ControlAreaStatusChanged.
			_hobManager.ReadAreaStatus(device, 0x01);

			// Connection setup ends here, so a later discovery report may start a new connection.
			isConnecting = false;

		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Disconnected(HobDevice device)
		{
			// Losing the link marks the session as interrupted by disconnection, whatever state it
			// was in, but raises no cooking-state event here.
			CurrentCookingState = CookingState.InterruptionDisconnected;
			isConnecting = false;
			if (_rssiReaderCancelToken != null)
				_rssiReaderCancelToken.Cancel();

			// With auto-reconnect on, scanning restarts at a high rate so the hob can be found
			// again through Discovered.
			if (_autoReconnect)
				ForceHighScanningRate();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void NewRssi(HobDevice device, int rssi)
		{
			// Readings come from the reader loop and from ServiceDiscoveryFinished.
			OnNewRssiRead?.Invoke(this, rssi);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void HobConfigurationRead(HobDevice device, HobConfiguration config)
		{
			// The source is completed once and then dropped, so later configuration reads complete
			// nothing; TrySetResult does nothing if StartResponseTimeout completed it first.
			_taskSourceHobConfig?.TrySetResult(config);
            _taskSourceHobConfig = null;
        }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void HobStatusChanged(HobDevice device, HobStatus status)
		{
            OnHobStatusChanged?.Invoke(this, status);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void HobCharacteristicCurveRead(HobDevice device, CharacteristicCurve curve)
		{
			// Same one-shot handling as the hob configuration.
			_taskSourceControlCharacteristicCurve?.TrySetResult(curve);
			_taskSourceControlCharacteristicCurve = null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void StatusMessageReceived(HobDevice device, StatusMessage message)
		{
			OnStatusMessageReceived?.Invoke(this, message);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ControlAreaStatusChanged(HobDevice device, ControlAreaStatus status)
		{
			// Check if extended control timer expired
			CheckExtendedControlTimeout(device, status);

			// Keep whether a pot stands on the selected control area
			if (this._areaId == status.AreaId && this._potOnControlArea != status.PotOnArea)
			{
				// Only the selected area's reports change pot state, and only a real change raises
				// OnPotOnAreaChanged; the first report after a reset always counts, since null
				// equals neither true nor false.
				this._potOnControlArea = status.PotOnArea;
				OnPotOnAreaChanged?.Invoke(this, status.PotOnArea);
			}

			// Check whether the user intervened on the control area
			CheckUserIntervention();

			// Order matters: the timeout check sees the state from before this report,
			// CheckUserIntervention sees the pot presence this report has just updated, and
			// subscribers get the raw status last.
			OnControlAreaChanged?.Invoke(this, status);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ControlAreaConfigurationRead(HobDevice device, ControlAreaConfiguration config)
		{
			_taskSourceControlAreaConfiguration?.TrySetResult(config);
			// Unlike the other reads, a fresh source replaces the completed one, so each
			// configuration report completes whatever source was pending when it arrived.
			_taskSourceControlAreaConfiguration = new TaskCompletionSource<ControlAreaConfiguration>();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ModelNumberRead(HobDevice device, string modelNumber)
		{
			OnModelNumberRead?.Invoke(this, modelNumber);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SerialNumberRead(HobDevice device, string serialNumber)
		{
			OnSerialNumberRead?.Invoke(this, serialNumber);
		}


		// MARK: Private

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void ForceHighScanningRate()
		{
			// Used after disconnection and when the extended control timer runs out.
			_hobManager.RestartScanningWithHighRate();
		}

		// MARK: - public area control properties and methods

		public bool LevelChangePermitted { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }
		public bool IsAtOnePercent { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void CheckOnePercent()
		{
			// Recovery starts only from the two interruptions that wait for a user decision;
			// power-off and disconnection are left as they are. A status read follows to get the
			// hob's actual state.
			var isHardOff = CurrentCookingState == CookingState.InterruptionUserIntervention
			|| CurrentCookingState == CookingState.InterruptionExtendedControlDeactivated;

			if (isHardOff && this.IsAtOnePercent)
			{
				CurrentCookingState = CookingState.Recovering;
				_hobManager.ReadHobStatus(_hob);
			}
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void DelayedPowerLevelFeedback(int normalLevel, int warmingLevel, int boostLevel, int? sensorLevel = null)
		{
			// Each call cancels the previous pending feedback, so only the last of a quick series
			// is delivered. Example: calls at 0 ms and 200 ms with the default 500 ms delay give
			// one event, at about 700 ms, with the second call's levels.
			_feedbackDelayCancelToken?.Cancel();
			var cancelToken = new CancellationTokenSource();
			// The continuation is scheduled on the calling thread's synchronization context, so
			// this must be called from a thread that has one;
			// TaskScheduler.FromCurrentSynchronizationContext throws otherwise.
			_feedbackDelayCancelToken = cancelToken;

			// wait before starting feedback
			Task.Delay(_powerLevelFeedbackDelayMs).ContinueWith((task) => {

				// The token is checked after the delay, so cancelling stops the delivery but not
				// the delay itself.
				if (!cancelToken.IsCancellationRequested)
				{
					// Always run in the main loop thread
					OnDiscreteLevelChanged?.Invoke(this, new DiscretePowerLevelChangedEventArgs()
					{
						NormalLevel = normalLevel,
						WarmingLevel = warmingLevel,
						BoostLevel = boostLevel
					});

					// The discrete event is always sent, and a sensor level follows only when the
					// caller passed a target.
					if (sensorLevel != null)
						OnSensorLevelChanged?.Invoke(this, sensorLevel.Value);
				}

			}, TaskScheduler.FromCurrentSynchronizationContext());
		}
	
		/// <summary>
		/// Set by the level setters and the decision code through this property, and by the
		/// countdown task through the field directly.
		/// </summary>
		public int CurrentCountdown
		{
			get { return _currentCountdown; }
 			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _currentCountdown = value; }
		}
	
		/// <summary>
		/// The setter only stores the value; listeners learn of a change only when
		/// IssueCookingStateEvent runs.
		/// </summary>
		public CookingState CurrentCookingState
		{
			get { return _currentCookingState; }
 			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { _currentCookingState = value; }
		}
	
		// MARK: - public control methods

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public HobControl(IHobService hobService, int powerLevelFeedbackDelayMs = PowerLevelFeedbackDelayMs, int cancellationCountdown = CancellationCountDownSeconds)
        {
			// Both timings come from parameters, defaulting to 500 ms and 30 s.
			_powerLevelFeedbackDelayMs = powerLevelFeedbackDelayMs;
			_cancellationCountDownSeconds = cancellationCountdown;

			// The manager reports back through IHobManagerDelegate on this instance, so callbacks
			// may arrive before Initialize has created the pending read sources.
			_hobManager = new HobManager(this, hobService);
			_hobManager.Initialize();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Initialize(bool readOnly = false)
		{
			// In read-only mode the scan timeout does not report HobStatus.Unknown.
			_readOnly = readOnly;
			_taskSourceHobConfig = new TaskCompletionSource<HobConfiguration>();
			_taskSourceControlCharacteristicCurve = new TaskCompletionSource<CharacteristicCurve>();
			_taskSourceControlAreaConfiguration = new TaskCompletionSource<ControlAreaConfiguration>();

			_scanningCancelToken = new CancellationTokenSource();
			// Scanning runs under this token, and Discovered cancels it once a hob is found.
			_hobManager.DiscoverDevices(this._scanningCancelToken.Token);

			if (this._scanningCancelToken != null)
            {
				// setup cancelation for finding a device 
                var scanToken = this._scanningCancelToken;
                // If no hob is found within ten seconds, the timer queues a Finish through Cancel,
                // clears the scan token and reports HobStatus.Unknown. It checks the token
                // captured above, so a Discovered that cancelled that token makes it return
                // quietly.
                Task.Run(async () => 
                {
                    await Task.Delay(TimeSpan.FromSeconds(RestartScanningSeconds));
                    if (scanToken.IsCancellationRequested)
                        return;
                    this.Cancel();
                    this._scanningCancelToken = null;

					if (!_readOnly)
	                    OnHobStatusChanged?.Invoke(this, HobStatus.Unknown);
                
                });
            }

			// The consumer must run for queued level writes and the Finish task to be processed.
			StartLevelWriteConsumer();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			// Teardown stops scanning, drops the connection and the device's live state, clears
			// area selection and stops the RSSI reader; _hob may already be null here.
			_hobManager.StopDiscovery();
			_hobManager.Disconnect(_hob);
			_hob?.ResetAllLiveStates();

			_potOnControlArea = null;
			_areaId = null;
			
			if (_rssiReaderCancelToken != null)
				_rssiReaderCancelToken.Cancel();

			// If a scan is still pending, a delayed Finish is scheduled ten seconds out, and then
			// the scan is cancelled and its token cleared at once.
			if (this._scanningCancelToken != null)
			{
				// setup cancelation for finding a device 
				Task.Run(async () => 
				{
					await Task.Delay(TimeSpan.FromSeconds(RestartScanningSeconds));
					this.Cancel();
					this._scanningCancelToken = null;

					if (!_readOnly)
						OnHobStatusChanged?.Invoke(this, HobStatus.Unknown);
				
				});

                // Dispose of scanning token as well
                this._scanningCancelToken.Cancel();
                this._scanningCancelToken = null;
			}

			// no more reports of the hob service: another control may connect to the hob
			_hobManager.Dispose();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void IssueCookingStateEvent()
        {
            // The event carries the state and countdown as they are at the moment of the call.
            OnCookStateChanged?.Invoke(this, new CookingStateEventArgs()
            {
                State = CurrentCookingState,
                Countdown = CurrentCountdown,
            });
        }

		public event EventHandler<string> OnModelNumberRead;

		public event EventHandler<string> OnSerialNumberRead;

		public event EventHandler<int> OnSensorLevelChanged;

		public event EventHandler<DiscretePowerLevelChangedEventArgs> OnDiscreteLevelChanged;

		public event EventHandler<bool> OnPotOnAreaChanged;

		public event EventHandler<CookingStateEventArgs> OnCookStateChanged;

		/// <summary>
		/// Raised with false when CheckExtendedControlTimeout finds that the timer ran out.
		/// </summary>
		public event EventHandler<bool> OnExtendedControlOffTimerStarted;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SelectControlArea(byte areaId)
		{
			// Choosing an area forgets pot presence, so the TrySetTargetSensorLevel call below
			// only cancels scanning and requests a status read; it restores no levels until pot
			// presence is known.
			_areaId = areaId;
			_potOnControlArea = null;
            TrySetTargetSensorLevel();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetSensorLevel(ushort percent)
		{
			// The queue may be created here before Initialize starts the consumer, and tasks added
			// then wait until it starts.
			if(_levelWriteTasks == null)
				_levelWriteTasks = new BlockingCollection<WriteLevelTask>();

			// Enques a new write task
			// The Consumer will take the task from the queue and call the hob task.
			_levelWriteTasks.Add(new WriteLevelTask()
			{
				TaskKind = WriteLevelTask.Kind.Sensor,
				Percent = percent
			});

			// Estimate state change
			if (_currentCookingState != CookingState.InterruptionUserIntervention
			    && _currentCookingState != CookingState.InterruptionExtendedControlDeactivated)
			{
				// The estimate is skipped while a hard interruption waits for the user, but the
				// write is queued regardless. Example: percent 40 with pot state unknown gives
				// Setup with countdown -1, because only an explicit false counts as a missing pot.
				if (percent == 0)
				{
					InterruptCooking(CookingState.InterruptionPowerOff);
				}
				else if (_potOnControlArea == false)
				{
					// A level set on an empty area counts as user intervention and starts the
					// cancellation countdown.
					InterruptCooking(CookingState.InterruptionUserIntervention);
	                StartCancellationCountDown();
				}
				else
				{
					CurrentCookingState = CookingState.Setup;
					CurrentCountdown = -1;
				}
			}

            // The event is raised even when the state did not change.
            IssueCookingStateEvent();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SetDiscreteLevel(byte? normal = null, byte? boost = null, byte? warming = null)
		{
			if(_levelWriteTasks == null)
				_levelWriteTasks = new BlockingCollection<WriteLevelTask>();

			// Enques a new write task
			// The Consumer will take the task from the queue and call the hob task.
			_levelWriteTasks.Add(new WriteLevelTask()
			{
				TaskKind = WriteLevelTask.Kind.Discrete,
				Normal = normal,
				Boost = boost,
				Warming = warming
			});

			// Estimate state change
			if (_currentCookingState != CookingState.InterruptionUserIntervention
			&& _currentCookingState != CookingState.InterruptionExtendedControlDeactivated)
			{
				// Only explicit zeros count: SetDiscreteLevel(0, 0, 0) is a power-off, but
				// SetDiscreteLevel(normal: 0) is not, since null does not equal 0.
				if (normal == 0 && warming == 0 && boost == 0)
				{
					InterruptCooking(CookingState.InterruptionPowerOff);
				}
				else if (normal != null 
                      && warming != null 
                      && boost != null
                      && _potOnControlArea == false)
				{
					// Intervention needs all three levels given and the pot known to be absent;
					// partial updates fall through to Setup.
					InterruptCooking(CookingState.InterruptionUserIntervention);
	                StartCancellationCountDown();
				}
                else
                {
					CurrentCookingState = CookingState.Setup;
					CurrentCountdown = -1;
                }
			}

            IssueCookingStateEvent();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void TrySetTargetSensorLevel()
		{
			// A scan still running is cancelled, so the Initialize timer returns without queuing a
			// Finish.
			_scanningCancelToken?.Cancel();
			// _hob must be set whenever pot state is known, because its ControlCharacteristic is
			// read below.
			var device = _hob;
			
			// read current status
			_hobManager.ReadHobStatus(device);

			// compute the target sensor level
			// adjust the slider menu accordingly
			if (this._potOnControlArea == true && device.ControlCharacteristic != null)
			{
                // Each area owns a record of CharacteristicsLength entries in the profile, and the
                // first six are read. Example: with a length of 8, area 1 reads entries 8 to 13.
                var length = device.ControlCharacteristic.ControlChar.CharacteristicsLength;
                var offset = _areaId.Value * length;
                var profile = device.ControlCharacteristic.Profile.Characteristics;

				var config = profile[offset + 0];
				var target = profile[offset + 1];
				var warming = profile[offset + 2];
				var normal = profile[offset + 3];
				var boost = profile[offset + 4];
                var ack = profile[offset + 5];

                // Restore last status from the control area
                switch (ack)
                {
				    // These ack values restore only the discrete levels; any other ack also sends
				    // the stored target as the sensor level.
				    case 0:
				    case 1:
				    case 3:
				    case 5:
				    case 96:
				    case 227:
                        DelayedPowerLevelFeedback(normal, warming, boost);
                        break;

				    default:
					    DelayedPowerLevelFeedback(normal, warming, boost, target);
                        break;
                }
			}
			else if (this._potOnControlArea == false && device.ControlCharacteristic != null)
			{
                // Same restoration when the pot is known to be absent; with pot state unknown
                // nothing is restored.
                var length = device.ControlCharacteristic.ControlChar.CharacteristicsLength;
                var offset = _areaId.Value * length;
                var profile = device.ControlCharacteristic.Profile.Characteristics;

				var config = profile[offset + 0];
				var target = profile[offset + 1];
				var warming = profile[offset + 2];
				var normal = profile[offset + 3];
				var boost = profile[offset + 4];
                var ack = profile[offset + 5];

                // Restore last status from the control area
                switch (ack)
                {
				    case 0:
				    case 1:
				    case 3:
				    case 5:
				    case 96:
				    case 227:
                        DelayedPowerLevelFeedback(normal, warming, boost);
                        break;

				    default:
					    DelayedPowerLevelFeedback(normal, warming, boost, target);
                        break;
                }
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void TurnAreaOffAndDispose()
		{
			 // Only pending power-level feedback is stopped; no level is written here.
			 _feedbackDelayCancelToken?.Cancel();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void UserInterventionDecision(bool proceed)
		{
			// A decision matters only in the two hard interruptions; in any other state the
			// countdown is just reset to 0 and an event is raised.
			if (CurrentCookingState == CookingState.InterruptionUserIntervention)
			{
				if (proceed)
				{
					// Proceeding returns to Setup, and the status read refreshes the hob state
					// through HobStatusChanged.
					CurrentCookingState = CookingState.Setup;
					CurrentCountdown = 0;
					IssueCookingStateEvent();

					// Issue a status read
					// (to check on the extendend control state)			
					_hobManager.ReadHobStatus(_hob);
				}
				else
				{
                    // Declining keeps the state. SetDiscreteLevel skips its estimate in this
                    // state, so it queues a zero write and raises a second event with the same
                    // state.
                    CurrentCountdown = 0;
                    IssueCookingStateEvent();

					// Same state.

					// Send a 0 to the control area
					SetDiscreteLevel(0, 0, 0);
				}
			}
			else if (CurrentCookingState == CookingState.InterruptionExtendedControlDeactivated)
			{
				if (proceed)
				{
					CurrentCookingState = CookingState.Setup;
					CurrentCountdown = 0;
					IssueCookingStateEvent();

					// Issue a status read
					// (to check on the extendend control state)
					_hobManager.ReadHobStatus(_hob);
				}
				else
				{
                    // Same handling as the user-intervention case.
                    CurrentCountdown = 0;
                    IssueCookingStateEvent();

					// Same state.

					// Send a 0 to the control area
					SetDiscreteLevel(0, 0, 0);
				}
			}
            else
            {
                // Outside the hard interruptions the state is left unchanged.
                CurrentCountdown = 0;
                IssueCookingStateEvent();
            }
		}


		// MARK: public methods

		public event EventHandler<BluetoothAdapterState> OnAdapterStateChanged;

		public event EventHandler<HobStatus> OnHobStatusChanged;

		public event EventHandler<StatusMessage> OnStatusMessageReceived;

		public event EventHandler<ControlAreaStatus> OnControlAreaChanged;

		public event EventHandler<int> OnNewRssiRead;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Disconnect()
		{
			// _hob is cleared after disconnecting, so the RSSI reader skips further reads and
			// ReadControlAreaStatus does nothing.
			_hobManager.Disconnect(this._hob);
			_hob = null;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ReadControlAreaStatus(byte areadId)
		{
			if (_hob != null)
				_hobManager.ReadAreaStatus(_hob, areadId);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		async void StartResponseTimeout<T>(TaskCompletionSource<T> source)
		{
            await Task.Delay(TimeSpan.FromMilliseconds(BluetoothReadTimeoutMs));
			// TrySetResult does nothing if the real answer completed the source first; otherwise
			// waiters get default(T).
			source?.TrySetResult(default(T));
		}



		string _currentTimeString { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

		public bool IsInterrupted
        {
 			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	get
			{
				// Recovering and Cancelled do not count as interrupted.
				return CurrentCookingState == CookingState.InterruptionUserIntervention
				    || CurrentCookingState == CookingState.InterruptionExtendedControlDeactivated
				    || CurrentCookingState == CookingState.InterruptionPowerOff
				    || CurrentCookingState == CookingState.InterruptionDisconnected;
			}
        }

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void InterruptCooking(CookingState newState)
		{
			CurrentCookingState = newState;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void StartCancellationCountDown()
		{
			// if there is not cancellation token,
			// start a new cancellation count down timer
			if(_countDownTaskCancelToken == null)
			{
				// Only one countdown runs at a time, so an intervention during a running countdown
				// leaves it counting.
				var cancelToken = new CancellationTokenSource();
				_countDownTaskCancelToken = cancelToken;

				Task.Factory.StartNew(async () => 
				{
					// Count look
					this._currentCountdown = _cancellationCountDownSeconds;
					// With the default 30 s, events go out at 30, 29 and so on down to 1, each
					// followed by a one-second wait, then a final event at 0. Each event reads the
					// counter when it runs.
					while(this._currentCountdown > 0 && !cancelToken.Token.IsCancellationRequested)
					{
						// Dispatch a event For a new Cycle
						Delegation.InvokeOnMain(() => this.IssueCookingStateEvent());
						await Task.Delay(TimeSpan.FromSeconds(1));
						this._currentCountdown--;
						Console.WriteLine($"==================== Countdown: {this._currentCountdown} -=-=- isCancellationRequested: {cancelToken.Token.IsCancellationRequested}");
					}
					
					// Once finished, dispatch a new event.
					Delegation.InvokeOnMain(() => this.IssueCookingStateEvent());
					Console.WriteLine("---------------------- Countdown Timer Finished -=-=-=-=-");
					// Clearing the token lets a later intervention start a new countdown.
					_countDownTaskCancelToken = null;

				}, cancelToken.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void UpdateInterruptionState()
		{
			bool willFinish = false;
			// The lock pairs with Cancel, so _willFinish is read together with the Finish task it
			// goes with.
			lock(this) 
			{
				willFinish = _willFinish;
					
				// If a finish task is issued, then do not
				// proceed.
			}

			// A pending finish turns any state except disconnection into Cancelled.
			if(willFinish && CurrentCookingState != CookingState.InterruptionDisconnected)
			{
				CurrentCookingState = CookingState.Cancelled;
			}

			if(CurrentCookingState == CookingState.Cancelled) 
			{
				_hobManager.ReadHobStatus(_hob);
			} 
			else 
			{
				// Running, Setup and Recovering refresh the hob status; the interruption states
				// wait for the user or a reconnection and read nothing.
				switch (CurrentCookingState)
				{
					case CookingState.Running:
					case CookingState.Setup:
						_hobManager.ReadHobStatus(this._hob);
						break;

					case CookingState.InterruptionUserIntervention:
						break;

					case CookingState.InterruptionExtendedControlDeactivated:
						break;

					case CookingState.Recovering:
						_hobManager.ReadHobStatus(this._hob);
						break;

                    case CookingState.InterruptionDisconnected:
                        break;
				}	
			}

			// Always raises an event, so each successful write ends with one.
			IssueCookingStateEvent();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void OnDidSetLevel(bool success)
		{
			Console.WriteLine($"-=-=-=-=-=-=-=- Did Set Level: {success} -=-=-=-=-=-=-=-=-");

			// After a successful write, the state is updated one second later on the main thread;
			// after a failure, the hob status is read again after 200 ms.
			if (success)
			{
				Task.Delay(1000).ContinueWith(task => {

					Delegation.InvokeOnMain(() => UpdateInterruptionState());

				});
			}
			else
			{
				Task.Delay(200).ContinueWith(task => {

					_hobManager.ReadHobStatus(_hob);

				});
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void Cancel()
		{
			// Repeated calls queue only one Finish.
			if(!this._willFinish) 
			{
				lock(this) 
				{
					// Obs: To ensure that all events are dispatched 
					// in the correct oder and a Finish event 
					// will be dispatched right after all the 
					// other events, this variable is a local
					// state that is checked within the consumer 
					// task.

					this._willFinish = true;
					// Adding under the lock keeps _willFinish and the queued task in step for
					// UpdateInterruptionState.
					_levelWriteTasks.Add(new WriteLevelTask()
					{
						TaskKind = WriteLevelTask.Kind.Finish
					});
				}
			} 

		}
	
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void RecoverFromInterruption()
		{
			// if system was interrupted, ignore
			if (CurrentCookingState == CookingState.InterruptionPowerOff)
				InterruptCooking(CookingState.Recovering);
			else
			{
				InterruptCooking(CookingState.Recovering);
				TrySetTargetSensorLevel();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void CheckExtendedControlTimeout(HobDevice device, ControlAreaStatus status)
		{
			// Only Setup and Running can time out, and only for the selected area.
			switch (this.CurrentCookingState)
			{
				case CookingState.Setup:
				case CookingState.Running:

					if (this._areaId == status.AreaId)
					{
						// Check if extended control timer expired
						var areaState = (status.State >> 1) & 0x07;
						// Bits 1 to 3 of the state hold the area state. Example: State 0x06 gives
						// (0x06 >> 1) & 0x07 = 3, which matches; 0x0E gives 7, which does not.
						if (areaState == 0x03)
						{
							this.CurrentCookingState = CookingState.InterruptionUserIntervention;

							// Restart Scanning
							this.ForceHighScanningRate();

							// Emit Extended Control Off Event
							this.OnExtendedControlOffTimerStarted?.Invoke(this, false);
						}
					}

					break;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		void CheckUserIntervention()
		{
			switch (this.CurrentCookingState)
			{
				case CookingState.InterruptionExtendedControlDeactivated:

					// An extended-control-deactivated area whose pot is removed becomes a user
					// intervention.
					if (this._potOnControlArea == false)
					{
						this.CurrentCookingState = CookingState.InterruptionUserIntervention;
					}
					break;

				case CookingState.InterruptionUserIntervention:

					// In this state,
					// The user may place the pot on the area after
					// they chose not to proceed with the operation.
					if (this._potOnControlArea == true)
					{
						// Resend the last known sensor level 
						// This will reset the ack and clear 
						// the control off bit.
						this.TrySetTargetSensorLevel();
					}
					break;
			}
		}
	
		/// <summary>
		/// Item of the level-write queue: Sensor tasks use Percent, Discrete tasks use the three
		/// nullable levels, and Finish uses none.
		/// </summary>
		private class WriteLevelTask
		{
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public WriteLevelTask()
			{
			}
	
			public enum Kind
			{
				
				Sensor = 0,
				
				Discrete = 1,
				
				Finish = 2
			}
	
 	
			public Kind TaskKind { get; set; }
	
 	
			public ushort Percent { get; set; }
	
 	
			public byte? Normal { get; set; }
	
 	
			public byte? Boost { get; set; }
	
 	
			public byte? Warming { get; set; }
		}
	
		/// <summary>
		/// Payload of OnCookStateChanged.
		/// </summary>
		public class CookingStateEventArgs : EventArgs
		{
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public CookingStateEventArgs()
			{
			}
	
 	
			public CookingState State { get; set; }
	
 	
			public int Countdown { get; set; }
		}
	
		public class DiscretePowerLevelChangedEventArgs : EventArgs
		{
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public DiscretePowerLevelChangedEventArgs()
			{
			}
	
 	
			public int WarmingLevel { get; set; }
	
 	
			public int NormalLevel { get; set; }
	
 	
			public int BoostLevel { get; set; }
		}
	
		/// <summary>
		/// The four Interruption values are the states that IsInterrupted reports as true.
		/// </summary>
		public enum CookingState
		{
			
			Setup = 0,
			
			Running = 1,
			
			InterruptionUserIntervention = 2,
			
			InterruptionExtendedControlDeactivated = 3,
			
			InterruptionPowerOff = 4,
			
			InterruptionDisconnected = 5,
			
			Recovering = 6,
			
			Cancelled = 7
		}

	}
}
