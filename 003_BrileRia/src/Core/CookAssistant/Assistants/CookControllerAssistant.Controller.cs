using System;
using System.Linq;
using System.Threading.Tasks;
using BrileRia.Core.CookAssistant.Instructions;
using BrileRia.Helpers;
using BrileRia.Model;
using BrileRia.Storage;
using ComfortControl.Facade;
using ComfortControl.Facade.ControllerEvents;
using RecipeDatabaseClient.Models;
using static BrileRia.Core.Cooktop.Zone;

namespace BrileRia.Core.CookAssistant.Assistants
{
    /// <summary>
    /// The part of the cook controller assistant that takes the controller's events and the lid's temperatures.
    /// </summary>
    public partial class CookControllerAssistant
    {
        /// <summary>
        /// Where the assistant is: not yet started, stopped by the user, cooking, ended.
        /// </summary>
        public enum State
        {
            None,
            Stopped,
            Running,
            Terminated
        }

        protected State state;

        /// <summary>
        /// The last error the controller reported, with the server's text and help.
        /// </summary>
        public CookControllerErrorMessage ControllerErrorMessage { get; private set; }

        /// <summary>
        /// The server's text of the last ordinary message of the controller.
        /// </summary>
        public CookControllerOrdinaryMessage ControllerMessage { get; private set; }

        /// <summary>
        /// The hob is guided by the app: the controller's power requests reach a zone.
        /// </summary>
        /// <summary>
        /// The pot's temperature the controller works with, and its progress in percent.
        /// </summary>
        public float? LidTemperature { get; private set; }

        public int ProgressPercent { get; private set; }

        protected bool GuidedCooking => CooktopControl is CooktopControlGuided;

        protected void InvokeMain(Action action) => MainThreadDispatcher.BeginInvokeOnMainThread(action);

        /// <summary>
        /// The cookware of the recipe (as the server lists it), whose cook-controller messages the server has.
        /// </summary>
        private Cookware Cookware
        {
            get
            {
                var cookware = _scenario.CookSetup?.SupportedCookwares?.FirstOrDefault();
                return ((RestService)_restService).AllCookwares?.FirstOrDefault(c => c.Id == cookware?.Id) ?? cookware;
            }
        }

        private async Task HandleTemperature(BrileRia.Storage.BluetoothDevice device, float temperatureCelsius)
        {
            _firstConnection = false;
            _cookProcess?.OnNewTemperature(temperatureCelsius);
            await Task.CompletedTask;
        }

        private void HandleTemperature(Temperature temperature)
        {
            LidTemperature = temperature.Current;
        }

        private void HandleProgress(Progress progress)
        {
            ProgressPercent = progress.Percent;
        }

        /// <summary>
        /// The lid lost or found again: the step shows it.
        /// </summary>
        private async Task HandleConnection(Connection connection)
        {
            if (CurrentInstruction?.Instruction != null)
            {
                CurrentInstruction.Instruction.StateText = connection.UserMessage.ToString();
            }
            await Task.CompletedTask;
        }

        /// <summary>
        /// The server's text of the controller's message goes to the current step.
        /// </summary>
        private async Task HandleOrdinary(Ordinary ordinary)
        {
            LogControllerOrdinaryMessage(ordinary);
            var message = await ((RestService)_restService).EvaluateControllerMessageWithPagedResult<CookControllerOrdinaryMessage>(ordinary.MessageId, Cookware);
            if (message == null)
            {
                return;
            }
            ControllerMessage = message;
            if (CurrentInstruction?.Instruction != null)
            {
                CurrentInstruction.Instruction.LowerText = message.Text;
            }
        }

        /// <summary>
        /// The step of the controller's state: ready, heating up, cooking, cooling, end.
        /// </summary>
        private void HandleState(ControllerState controllerState)
        {
            CookInstruction.CookState? step = null;
            switch (controllerState.ProcessState)
            {
                case CookProcess.State.Init:
                    step = CookInstruction.CookState.Initial;
                    break;
                case CookProcess.State.Heatup:
                    step = CookInstruction.CookState.PressureRelease;
                    break;
                case CookProcess.State.Cooking:
                    step = CookInstruction.CookState.Boiling;
                    break;
                case CookProcess.State.Cooling:
                    step = CookInstruction.CookState.TakeInUnder;
                    break;
                case CookProcess.State.End:
                    step = CookInstruction.CookState.End;
                    break;
            }
            var zone = SelectedZone;
            if (zone != null && step != null && step != CookInstruction.CookState.Initial)
            {
                zone.State = step == CookInstruction.CookState.End ? ZoneState.CookingFinished : ZoneState.ComfortCooking;
            }
            var instruction = step == null ? null : Instructions?.AllInstructions.FirstOrDefault(i => i.State == step);
            if (instruction != null && instruction != CurrentInstruction)
            {
                CurrentInstruction = instruction;
                OnWishUpdateUI();
            }
        }

        /// <summary>
        /// The assistant ended: the hob let go, the zone free for the next assistant.
        /// </summary>
        private void FreeZone()
        {
            CooktopControl?.Dispose();
            var zone = SelectedZone;
            SelectedZone = null;
            if (zone != null)
            {
                zone.Assistant = null;
                zone.State = ZoneState.FreeToUse;
            }
        }

        /// <summary>
        /// The server's text and help of the controller's error.
        /// </summary>
        private async Task AssignCookControllerErrorMessage(int messageId)
        {
            ControllerErrorMessage = await ((RestService)_restService).EvaluateControllerMessageWithPagedResult<CookControllerErrorMessage>(messageId, Cookware)
                ?? new CookControllerErrorMessage { MessageId = messageId };
        }

        /// <summary>
        /// An error without the server's text: only its number is known.
        /// </summary>
        private void AssignCookControllerErrorMessage()
        {
            ControllerErrorMessage = new CookControllerErrorMessage { MessageId = ControllerErrorMessage?.MessageId ?? 0 };
        }

        /// <summary>
        /// The controller's steps are not timed by the assistant.
        /// </summary>
        protected override void StartInstructionTimer(TimeSpan duration) => SetNewCookTime(duration);

        protected override void OnPickedNewTimerValue(TimeSpan ts, bool updatePickedTimerValue = true) => SetNewCookTime(ts);
    }
}
