using BrileRia.Core.CookAssistant.Parameters;
using BrileRia.Helpers;

namespace BrileRia.Core.CookAssistant.Assistants
{
	using System;
	using System.Threading;
	using System.Threading.Tasks;
	using Communication.DuromaticComfort;
	using Instructions;
	using RecipeDatabaseClient.Cooking.Scenario;
	using Storage;

	public class TimerAssistant : Assistant
	{
		private TimeSpan _currentTimerValue;
		private bool _timerIsRunning;
		private CancellationTokenSource _cancelTokenSource;

		private CookInstruction _instructionBeforePause;

		protected TimeSpan? PickedTimerValue;
		private TimeSpan _timerDuration = TimeSpan.FromSeconds(10);

		private TimerInstructions _instructions;

		protected TimeSpan TimerDuration { set => _timerDuration = value; }

		protected override CookInstructions Instructions => _instructions;


		public override void Initialize(AbstractScenario scenario) {
			AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.Initialize");

			// initialize bluetooth

			DuromaticComfortManager = new DuromaticComfortManager(this);

			DuromaticComfortManager.Initialize();
			DuromaticComfortManager.StartScanning();

			// Load all steps
			InitializeTimerAssistant(scenario);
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

			ActiveScenario ??= new ScenarioBuilder()
				.NoPreheating()
				.WithCookingSeconds((long)_timerDuration.TotalSeconds)
				.AddCookingInstruction()
				.WithAudio(Voice.UpperKey, Message.StartPreCook)
				.Confirm(TypeOfMovements.LighterTouch, Voice.LowerKey, Message.ThisIsTheLowerSensorKeyPreCook)
				.NextInstruction()
				.Build();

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
			DuromaticComfortManager.Disconnect(LastConnectedDevice);
		}

		public override void OnNewPresenterInstance(IPresenter presenter) {
			base.OnNewPresenterInstance(presenter);
		}

		protected void Pause() {
			AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.Pause");

			if (_instructionBeforePause == null) {
				_instructionBeforePause = _instructions.CurrentInstruction;
			}

			StopTimer();
			SwitchToState(AssistantStateEnum.Standby, false);
		}

		protected void Resume() {
			AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.Resume");

			if (_instructionBeforePause != null) {
				NextInstruction(_instructionBeforePause);
				_instructionBeforePause = null;
				return;
			}

			ResumeTimer();
		}

		protected void PickNewTime() {
			AssistantLogger.Instance().Log($"{nameof(TimerAssistant)}.PickNewTime");

			OnWishForceState(NotifyState.Timer);
			SwitchToState(AssistantStateEnum.Timer, false);
		}

		protected virtual void OnPickedNewTimerValue(TimeSpan ts, bool updatePickedTimerValue = true) {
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
			_currentTimerValue = TimeSpan.FromSeconds(sec);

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
	}
}
