using System;
using System.Collections.Generic;
using BrileRia.Core.CookAssistant.Assistants;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace BrileRia.Core.CookAssistant
{
    /// <summary>
    /// The presenter of an assistant on the cook-assistant page: its buttons go to the assistant; a tick and the time
    /// picker are handed to the page, which shows the step and lets the user pick the time.
    /// </summary>
    public class AssistantPresenter : IPresenter
    {
        private readonly Assistant _assistant;

        public AssistantPresenter(Assistant assistant)
        {
            _assistant = assistant;
        }

        /// <summary>
        /// The assistant's step or state changed: the page shows it.
        /// </summary>
        public event EventHandler Ticked;

        /// <summary>
        /// The assistant asks for a time: the page shows the picker and calls back with the time picked.
        /// </summary>
        public event Action<Dictionary<DiscreteParameter, double>, Action<(TimeSpan value, bool replaceExisting)>> TimePickerShown;

        public bool UpperButtonIsEnabled { get; set; }

        public bool LowerButtonIsEnabled { get; set; }

        public bool StopButtonIsEnabled { get; set; }

        public void UpperButtonClicked() => _assistant.OnUpperButtonClicked();

        public void LowerButtonClicked() => _assistant.OnLowerButtonClicked();

        public void StopButtonClicked() => _assistant.Stop();

        public void Tick() => Ticked?.Invoke(this, EventArgs.Empty);

        public void ShowTimePickerAsync(Dictionary<DiscreteParameter, double> parameters, Action<(TimeSpan value, bool replaceExisting)> picked)
            => TimePickerShown?.Invoke(parameters, picked);
    }
}
