using BrileRia.Core.Analysis;
using BrileRia.Core.Constants;
using BrileRia.Core.CookAssistant.Instructions;
using RecipeDatabaseClient.Cooking;
using RecipeDatabaseClient.Cooking.Scenario;
using System;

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

            TimerValueHandler.CurrentTimerValue = SoftCookingState
                ? (TimerValueHandler.DefaultTimerValue = _scenario.TimeSpanSoftCooking)
                : (TimerValueHandler.DefaultTimerValue = _scenario.TimerSpanBoiling);

            PickedTimerValueSoft = _scenario.TimeSpanSoftCooking;

            UpdateInstructionsForTimerMode();
        }
        public override void OnLowerButtonClicked()
        {
            SoftCookingState = false;
            TimerValueHandler.CurrentTimerValue = TimerValueHandler.DefaultTimerValue = _scenario.TimerSpanBoiling;
            PickedTimerValueSoft = null;

            UpdateInstructionsForTimerMode();
        }

        public override void Start()
        {
            Tracker.ScenarioTracker.OnScenarioStart(_scenario, TimerValueHandler.Mode);
            base.Start();
        }

        protected override void OnTimerDone()
        {
            Timer.Stop();

            // Single assistant is responsible for trigger Tracker, not TimerManager
            if (!IsActiveAssistant)
            {
                TimerValueHandler.OnTimerDone();
                return;
            }

            Logger.Instance.LogCookingFlow("BoilSoft Timer fired. Remove from cooking zone.");

            if (TimerValueHandler.Mode == Mode.Timer)
            {
                TimerValueHandler.OnTimerDone();

                RemoveFromStove();

                return;
            }

            if (SoftCookingState)
            {
                OnUpperButtonClicked();

                base.Start();
                AmbientColorController.StartFade(_scenario, TimerValueHandler.TimerValue.Value);

                return;
            }

            TimerValueHandler.OnTimerDone();
            RemoveFromStove();
        }

        private void RemoveFromStove()
        {
            RequestVibrateOnWarning();

            Tracker.ScenarioTracker.OnScenarioDone(_scenario);

            IsTimerActive = false;

            OnUpperButtonClicked();
            OnLowerButtonClicked();

            ShowAmbientColor(_scenario, ComfortControl.Enums.RequestMode.StayOn);

            ProgressText = _scenario.CookingStatusDone;
            ProgressColor = AmbientColor.GOLD;
            ProgressImage = BrileRia.Core.Constants.BrileRiaConstants.IMAGE_COOKING_STATE_TIMER;
            TachographInstructionText = _scenario.TachographInstructionDone;
            DoneImageText = _scenario.OvenInstructions;

            LiveData?.SetValue(BrileRiaConstants.LIVEDATA_SHOW_DONE_IMAGE, ActiveRecipeStepGuid, true);

            AssistantFinished();
        }

        protected override void OnPickedNewTimerValue(TimeSpan ts, bool updatePickedTimerValue)
        {
            if (!SoftCookingState)
            {
                TimerValueHandler.CurrentTimerValue = ts;
            }

            if (updatePickedTimerValue)
            {
                TimerValueHandler.PickedTimerValue = SoftCookingState ? (PickedTimerValueSoft = ts) : ts;
            }
        }
    }
}
