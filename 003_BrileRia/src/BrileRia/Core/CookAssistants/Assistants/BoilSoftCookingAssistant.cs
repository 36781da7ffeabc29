#if AMBIENT_COLOR
using BrileRia.Core.Analysis;
using BrileRia.Core.Constants;
#endif
using BrileRia.Core.CookAssistant.Instructions;
using BrileRia.Helpers;
using RecipeDatabaseClient.Cooking;
using RecipeDatabaseClient.Cooking.Scenario;
using System;
using System.Linq;

namespace BrileRia.Core.CookAssistant.Assistants
{
    public class BoilSoftCookingAssistant : TimerAssistant
    {
        public bool SoftCookingState; // false: support boil state, true: soft state
        private BoilSoftCookingScenario _scenario;
        private BoilSoftCookingInstructions _instructions;

        protected TimeSpan? PickedTimerValueSoft;

        protected override CookInstructions Instructions
        {
            get => _instructions ?? (_instructions = new BoilSoftCookingInstructions());
        }

        protected override void InitializeTimerAssistant(AbstractScenario scenario)
        {
            this._scenario = (BoilSoftCookingScenario) scenario;
        }

        public override void OnUpperButtonClicked()
        {
            SoftCookingState = !SoftCookingState;

            TimerDuration = SoftCookingState
                ? _scenario.CookTimeSoft.Time
                : _scenario.CookTimeBoil.Time;

            PickedTimerValueSoft = _scenario.CookTimeSoft.Time;

            UpdateInstructionsForTimerMode();
        }
        public override void OnLowerButtonClicked()
        {
            SoftCookingState = false;
            TimerDuration = _scenario.CookTimeBoil.Time;
            PickedTimerValueSoft = null;

            UpdateInstructionsForTimerMode();
            base.OnLowerButtonClicked();
        }

        public override void Start()
        {
#if TRACKER
            Tracker.ScenarioTracker.OnScenarioStart(_scenario, TimerValueHandler.Mode);
#endif
            base.Start();
        }

        protected override void OnTimerDone()
        {
            StopTimer();

            // Single assistant is responsible for trigger Tracker, not TimerManager
            if (!IsActive)
            {
                OnWishUpdateUI();
                return;
            }

            AssistantLogger.Instance().Log("BoilSoft Timer fired. Remove from cooking zone.");

#if TIMER_VALUE_HANDLER
            if (TimerValueHandler.Mode == Mode.Timer)
            {
                TimerValueHandler.OnTimerDone();

                RemoveFromStove();

                return;
            }
#endif

            if (SoftCookingState)
            {
                OnUpperButtonClicked();

                base.Start();
#if AMBIENT_COLOR
                AmbientColorController.StartFade(_scenario, TimerValueHandler.TimerValue.Value);
#endif

                return;
            }

            OnWishUpdateUI();
            RemoveFromStove();
        }

        private void RemoveFromStove()
        {
            OnWishStartCookingEffect();

#if TRACKER
            Tracker.ScenarioTracker.OnScenarioDone(_scenario);
#endif

            StopTimer();

            OnUpperButtonClicked();
            OnLowerButtonClicked();

#if AMBIENT_COLOR
            ShowAmbientColor(_scenario, ComfortControl.Enums.RequestMode.StayOn);

            ProgressText = _scenario.CookingStatusDone;
            ProgressColor = AmbientColor.GOLD;
            ProgressImage = BrileRia.Core.Constants.BrileRiaConstants.IMAGE_COOKING_STATE_TIMER;
            TachographInstructionText = _scenario.TachographInstructionDone;
            DoneImageText = _scenario.OvenInstructions;

            LiveData?.SetValue(BrileRiaConstants.LIVEDATA_SHOW_DONE_IMAGE, ActiveRecipeStepGuid, true);
#endif

            NextInstruction(Instructions.Last());
        }

        /// <summary>
        /// Fits the steps to the duration chosen: before the start the assistant stands at the boil's start; the boil
        /// or, in the soft state, the soft cooking after it takes the timer duration.
        /// </summary>
        private void UpdateInstructionsForTimerMode()
        {
            if (CurrentState.State == AssistantStateEnum.Ready)
            {
                CurrentInstruction = Instructions.First(step => step.State == CookInstruction.CookState.Initial);
            }

            var timed = SoftCookingState ? CookInstruction.CookState.SoftCooking : CookInstruction.CookState.Running;
            Instructions.First(step => step.State == timed).Instruction.Duration = TimerDuration;
            OnWishUpdateUI();
        }

        protected override void OnPickedNewTimerValue(TimeSpan ts, bool updatePickedTimerValue)
        {
            if (!SoftCookingState)
            {
                TimerDuration = ts;
            }

            if (updatePickedTimerValue)
            {
                PickedTimerValue = SoftCookingState ? (PickedTimerValueSoft = ts) : ts;
            }
        }
    }
}
