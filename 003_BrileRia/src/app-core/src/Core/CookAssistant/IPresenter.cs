using System;
using System.Collections.Generic;
using RecipeDatabaseClient.Cooking.Parameters.Builder;

namespace BrileRia.Core.CookAssistant
{
    /// <summary>
    /// The cook-assistant screen that an assistant drives: its three buttons, the time picker, and a tick to show
    /// the assistant's current step.
    /// </summary>
    public interface IPresenter
    {
        bool UpperButtonIsEnabled { get; set; }

        bool LowerButtonIsEnabled { get; set; }

        bool StopButtonIsEnabled { get; set; }

        void UpperButtonClicked();

        void LowerButtonClicked();

        void StopButtonClicked();

        void Tick();

        void ShowTimePickerAsync(Dictionary<DiscreteParameter, double> parameters, Action<(TimeSpan value, bool replaceExisting)> picked);
    }
}
