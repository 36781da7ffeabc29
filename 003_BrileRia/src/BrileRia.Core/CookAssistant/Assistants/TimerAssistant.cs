using BrileRia.Core.CookAssistant.Parameters;
using BrileRia.Helpers;
using BrileRia.Extensions;

namespace BrileRia.Core.CookAssistant.Assistants
{
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using System.Threading.Tasks;
	using Communication.DuromaticComfort;
	using Instructions;
	using RecipeDatabaseClient.Cooking.Scenario;
	using Storage;

	public class TimerAssistant : Assistant, IDuromaticComfortManagerDelegate
	{
		private TimeSpan _currentTimerValue;
		private bool _timerIsRunning;
		private CancellationTokenSource _cancelTokenSource;

		private CookInstruction _instructionBeforePause;

		protected TimeSpan? PickedTimerValue;
		private TimeSpan _timerDuration = TimeSpan.FromSeconds(10);

		private TimerInstructions _instructions;

		protected TimeSpan TimerDuration { get => _timerDuration; set => _timerDuration = value; }

		/// <summary>
		/// The pot thermometer's manager: the lid found in range is connected and its temperatures shown.
		/// </summary>
		protected DuromaticComfortManager DuromaticComfortManager { get; private set; }

		protected override CookInstructions Instructions => _instructions;


		public override void Initialize(AbstractScenario scenario) {
			AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.Initialize");

			base.Initialize(scenario);

			// initialize bluetooth
			DuromaticComfortManager = new DuromaticComfortManager(this);

			DuromaticComfortManager.Initialize();
			DuromaticComfortManager.StartScanning();

			// Load all steps
			InitializeTimerAssistant(scenario);
			_instructions = (TimerInstructions)Instructions ?? (TimerInstructions)InstructionFactory.CreateInstructions(scenario);
			SwitchToState(AssistantStateEnum.Ready, true);
		}

		protected virtual void InitializeTimerAssistant(AbstractScenario scenario) { }

		public override void OnUpperButtonClicked() {
			AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.OnUpperButtonClicked. Current state: {CurrentState.State}");

			switch (CurrentState.State) {
				case AssistantStateEnum.Ready:
					Start();
					break;

				case AssistantStateEnum.Timer:
					Pause();
					break;

				case AssistantStateEnum.Standby:
					Resume();
					break;

				default:
					base.OnUpperButtonClicked();
					break;
			}
		}

		public override void OnLowerButtonClicked() {
			AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.OnLowerButtonClicked. Current state: {CurrentState.State}");

			switch (CurrentState.State) {
				case AssistantStateEnum.Ready:
					if (CheckAndHandlePowerOff()) break;
					EnterSetParameters(ParameterType.DurationSeconds);
					break;

				case AssistantStateEnum.Timer:
				case AssistantStateEnum.Standby:
					break;

				default:
					base.OnLowerButtonClicked();
					break;
			}
		}

		public override void Start() {
			AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.Start");

#if SCENARIO_BUILDER
			ActiveScenario ??= new ScenarioBuilder()
				.NoPreheating()
				.WithCookingSeconds((long)_timerDuration.TotalSeconds)
				.AddCookingInstruction()
				.WithAudio(Voice.UpperKey, Message.StartPreCook)
				.Confirm(TypeOfMovements.LighterTouch, Voice.LowerKey, Message.ThisIsTheLowerSensorKeyPreCook)
				.NextInstruction()
				.Build();
#else
			ActiveScenario ??= Scenario;
#endif

			_instructions.Initialize(ActiveScenario);
			_instructionBeforePause = null;

			NextInstruction();
		}

		public override void Stop() {
			AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.Stop");

			SwitchToState(AssistantStateEnum.Idle, false);
			Terminate();
		}

		protected override void Terminate() {
			base.Terminate();

			StopTimer();

			DuromaticComfortManager.StopScanning();
			DuromaticComfortManager.Dispose();
		}

		protected override void OnClose() {
			DuromaticComfortManager.Disconnect(DuromaticComfortManager.LastConnectedDuromaticDevice);
		}

		public override void OnNewPresenterInstance(IPresenter presenter) {
			base.OnNewPresenterInstance(presenter);
		}

		protected void Pause() {
			AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.Pause");

			if (_instructionBeforePause == null) {
				_instructionBeforePause = CurrentInstruction;
			}

			StopTimer();
			SwitchToState(AssistantStateEnum.Standby, false);
		}

		protected void Resume() {
			AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.Resume");

			if (_instructionBeforePause != null && _currentTimerValue <= TimeSpan.Zero) {
				NextInstruction(_instructionBeforePause);
				_instructionBeforePause = null;
				return;
			}

			_instructionBeforePause = null;
			ResumeTimer();
		}

		protected void PickNewTime() {
			AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.PickNewTime");

			OnWishForceState(NotifyState.Timer);
			SwitchToState(AssistantStateEnum.Timer, false);
		}

		protected override void OnPickedNewTimerValue(TimeSpan ts, bool updatePickedTimerValue = true) {
			AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.OnPickedNewTimerValue: '{ts}'");

			if (updatePickedTimerValue) { PickedTimerValue = ts; }
			StartTimer((int)ts.TotalSeconds);
		}

		protected void StartTimer(int seconds) {
			AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.StartTimer: '{seconds}'");

			if (_timerIsRunning) { return; }

			StartTimerParams timerParams = new StartTimerParams(
				onTimerSeconds: OnTimerSeconds,
				onTimerDone: OnTimerDone,
				seconds: seconds,
				cancellationTokenSource: out _cancelTokenSource);
			_timerIsRunning = true;
			Task task = Task.Run(timerParams.StartTimer);
		}

		protected void OnTimerSeconds(int seconds) {
			var (min, sec) = TimeSpan.FromSeconds(seconds).SplitTimeSpan();
			_currentTimerValue = new TimeSpan(0, min, sec);

			OnWishUpdateUI();
		}

		protected virtual void OnTimerDone() {
			AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.OnTimerDone");

			StopTimer();

			OnTimerDoneNextInstruction();
		}

		protected virtual void StopTimer() {
			AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.StopTimer");

			if (!_timerIsRunning) { return; }
			_cancelTokenSource?.Cancel();
			_timerIsRunning = false;

			_cancelTokenSource?.Dispose();
			_cancelTokenSource = null;
		}

		protected virtual void OnTimerDoneNextInstruction() => NextInstruction();

		protected override void StartInstructionTimer(TimeSpan duration) => StartTimer((int)(PickedTimerValue ?? duration).TotalSeconds);

		/// <summary>
		/// Goes on with the time left, or to the next step when no time is left.
		/// </summary>
		protected void ResumeTimer() {
			if (_currentTimerValue <= TimeSpan.Zero) {
				NextInstruction();
				return;
			}

			SwitchToState(AssistantStateEnum.Timer, true);
			StartTimer((int)_currentTimerValue.TotalSeconds);
		}

		/// <summary>
		/// The lid's temperature: the view shows it.
		/// </summary>
		public void NewTemperature(BluetoothDevice device, float temperatureCelsius) {
			CurrentThermometerValues = new ThermometerValueSet { CurrentTemperature = (int)temperatureCelsius };
			OnWishUpdateUI();
		}

		/// <summary>
		/// A lid in range: connected, the scan ends.
		/// </summary>
		public void DiscoveredDevice(BluetoothDevice device) {
			if (device.State == Communication.BluetoothManager.PeripheralState.Disconnected) {
				DuromaticComfortManager.StopScanning();
				DuromaticComfortManager.Connect(device);
			}
		}

		public void BluetoothHardwareEnabled(bool enabled) => AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.BluetoothHardwareEnabled: {enabled}");

		public void DiscoveredDeviceBest(BluetoothDevice device) => AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.DiscoveredDeviceBest");

		public void DiscoveredDevices(List<BluetoothDevice> newDevices, List<BluetoothDevice> storedDevices) => AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.DiscoveredDevices: {newDevices.Count}");

		public void Connected(BluetoothDevice device) => AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.Connected");

		public void ServiceDiscoveryFinished(BluetoothDevice device) => AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.ServiceDiscoveryFinished");

		public void Disconnected(BluetoothDevice device) => AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.Disconnected");

		public void NewRssi(BluetoothDevice device, int rssi) => AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.NewRssi: {rssi}");
	}
}
