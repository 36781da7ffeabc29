using System;
using System.Collections.Generic;
using BrileRia.Core.CookAssistant.Instructions;
using BrileRia.Core.CookAssistant.Parameters;
using BrileRia.Helpers;
using BrileRia.Services;
using RecipeDatabaseClient.Cooking.Scenario;

namespace BrileRia.Core.CookAssistant.Assistants
{
    /// <summary>
    /// The states of an assistant: ready to start, a step's timer running, waiting for the user, finished.
    /// </summary>
    public enum AssistantStateEnum
    {
        Ready,
        Timer,
        Standby,
        Idle
    }

    /// <summary>
    /// A state the view is asked to show.
    /// </summary>
    public enum NotifyState
    {
        Ready,
        Timer,
        Standby,
        Idle
    }

    /// <summary>
    /// The states and steps of an assistant: the half of Assistant that its subclasses call.
    /// </summary>
    public abstract partial class Assistant
    {
        public class AssistantState
        {
            public AssistantStateEnum State;
        }

        public AssistantState CurrentState { get; } = new AssistantState();

        /// <summary>
        /// The scenario the steps are fitted to.
        /// </summary>
        protected AbstractScenario ActiveScenario;

        /// <summary>
        /// Starts the timer of a step of the given duration.
        /// </summary>
        protected abstract void StartInstructionTimer(TimeSpan duration);

        /// <summary>
        /// Takes the duration the user picked.
        /// </summary>
        protected abstract void OnPickedNewTimerValue(TimeSpan ts, bool updatePickedTimerValue = true);

        /// <summary>
        /// Sets the state in place, refreshes the buttons of a shown page and, when asked, queues a
        /// redraw.
        /// </summary>
        public void SwitchToState(AssistantStateEnum state, bool updateUI)
        {
            Logging.Log($"[CookAssistant SwitchToState]: {CurrentState.State} -> {state}");

            CurrentState.State = state;
            // Presenter is null while no page is shown; NewPresenter sets the buttons when one is
            // made.
            if (Presenter != null)
            {
                EnableButtons(Presenter, state);
            }

            if (updateUI)
            {
                OnWishUpdateUI();
            }
        }

        /// <summary>
        /// Goes on to the given step, or to the one after the current; a timed step starts its timer, the others
        /// wait for the user; after the last step the assistant ends. A step reached when a timer ended is notified.
        /// </summary>
        protected void NextInstruction(CookInstruction instruction = null)
        {
            var all = Instructions.AllInstructions;
            // Read before any state switch below: a step reached while the state is still Timer is
            // one whose predecessor's timer has just ended.
            var timerEnded = CurrentState.State == AssistantStateEnum.Timer;

            if (instruction == null)
            {
                // With no current step, this starts at the first. A current step not in the list
                // gives IndexOf -1, which also yields 0.
                var index = CurrentInstruction == null ? 0 : all.IndexOf(CurrentInstruction) + 1;
                if (index >= all.Count)
                {
                    Finish();
                    return;
                }

                instruction = all[index];
            }

            CurrentInstruction = instruction;
            Logging.Log($"[CookAssistant NextInstruction]: {instruction.State} {instruction.Instruction?.Title}");

            if (timerEnded)
            {
                ScheduleNotification(NotificationType.TimerDone, instruction.Instruction?.Title);
            }

            var duration = instruction.Instruction?.Duration;
            if (duration != null)
            {
                // The state becomes Timer before the timer starts, so a NextInstruction that runs
                // when this timer ends sees Timer and sends the notification.
                SwitchToState(AssistantStateEnum.Timer, true);
                StartInstructionTimer(duration.Value);
            }
            else if (instruction == all[all.Count - 1])
            {
                // An untimed last step ends the assistant at once instead of waiting in Standby.
                Finish();
            }
            else
            {
                SwitchToState(AssistantStateEnum.Standby, true);
            }
        }

        void Finish()
        {
            SwitchToState(AssistantStateEnum.Idle, true);
            Terminate();
        }

        /// <summary>
        /// A presenter for the assistant's page, its buttons enabled for the current state.
        /// </summary>
        public IPresenter NewPresenter()
        {
            var presenter = new AssistantPresenter(this);
            EnableButtons(presenter, CurrentState.State);
            return presenter;
        }

        /// <summary>
        /// Upper button works in every state but Idle, lower only in Ready, stop only in Timer or
        /// Standby.
        /// </summary>
        static void EnableButtons(IPresenter presenter, AssistantStateEnum state)
        {
            presenter.UpperButtonIsEnabled = state != AssistantStateEnum.Idle;
            presenter.LowerButtonIsEnabled = state == AssistantStateEnum.Ready;
            presenter.StopButtonIsEnabled = state == AssistantStateEnum.Timer || state == AssistantStateEnum.Standby;
        }

        protected void OnWishUpdateUI()
        {
            // Captured now, so the queued action ticks the presenter of this moment even if
            // Presenter changes first.
            var presenter = Presenter;
            MainThreadDispatcher.BeginInvokeOnMainThread(() => presenter?.Tick());
        }

        protected void OnWishForceState(NotifyState state)
        {
            // Maps by name, so every NotifyState name must also be an AssistantStateEnum name, or
            // Enum.Parse throws.
            SwitchToState((AssistantStateEnum)Enum.Parse(typeof(AssistantStateEnum), state.ToString()), true);
        }

        /// <summary>
        /// The cooking time is over: the sound tells the user.
        /// </summary>
        protected void OnWishStartCookingEffect()
        {
            PlayNotificationSound(NotificationType.TimerDone);
        }

        /// <summary>
        /// True (and the view told) when the assistant was stopped, so a button cannot start it again.
        /// </summary>
        protected bool CheckAndHandlePowerOff()
        {
            if (!_terminated)
            {
                return false;
            }

            SwitchToState(AssistantStateEnum.Idle, true);
            return true;
        }

        /// <summary>
        /// Lets the user pick the duration, then starts with it.
        /// </summary>
        protected void EnterSetParameters(ParameterType parameter)
        {
            ShowTimePicker((ts, replaceExisting) =>
            {
                // The picked value is stored before Start so the run uses it.
                OnPickedNewTimerValue(ts, true);
                Start();
            }, CurrentInstruction?.Instruction?.Duration ?? TimeSpan.Zero);
        }
    }
}

namespace BrileRia.Core.CookAssistant.Parameters
{
    /// <summary>
    /// The parameter the user sets in an assistant.
    /// </summary>
    public enum ParameterType
    {
        DurationSeconds
    }
}

namespace RecipeDatabaseClient.Cooking.Scenario
{
    public static class ScenarioNotification
    {
        /// <summary>
        /// What a notification of the scenario's assistant is about: the recipe's label.
        /// </summary>
        public static string GetNotificationDescription(this AbstractScenario scenario) => scenario.Recipe?.Label;
    }
}
