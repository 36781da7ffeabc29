using System;
using System.Collections.Generic;
using BrileRia.Core.CookAssistant.Assistants;
#if OTHER_APP_FRAMEWORK
using BrileRia.Core.CookAssistant.Controls;
#endif
using BrileRia.Core.Cooktop;
using BrileRia.Storage;
using RecipeDatabaseClient.Cooking.Scenario;

namespace BrileRia.Core.CookAssistant
{
    public class AssistantSelector
    {
        private readonly Dictionary<Type, Type> _supportedScenarios;

        public AssistantSelector()
        {
            _supportedScenarios = new Dictionary<Type, Type>
            {
                { typeof(TimerScenario), typeof(TimerAssistant) },
                { typeof(SoftCookingScenario), typeof(SoftCookingAssistant) },
                { typeof(DuromaticScenario), typeof(DuromaticAssistant) },
                { typeof(BoilCookingScenario), typeof(BoilCookingAssistant) },
                { typeof(BoilSoftCookingScenario), typeof(BoilSoftCookingAssistant) },
                { typeof(CookControllerScenario), typeof(CookControllerAssistant) },
                { typeof(CookControllerSoftScenario), typeof(CookControllerSoftAssistant) },
            };
        }

        /// <summary>
        /// The assistant of the scenario's kind, initialized with the scenario; null for a kind without one.
        /// A cook controller's power goes to the hob: the paired hob guided, else a hob whose zone the user sets.
        /// </summary>
        public Assistant Select(AbstractScenario scenario)
        {
            if (scenario == null || !_supportedScenarios.TryGetValue(scenario.GetType(), out var assistantType))
            {
                return null;
            }

            var assistant = (Assistant)Activator.CreateInstance(assistantType);
            if (assistant is CookControllerAssistant)
            {
                assistant.CooktopControl = Repository.Instance.EgoHobDevices.Count > 0 ? new CooktopControlGuided(assistant) : new CooktopControlManual(assistant);
            }
            try
            {
                assistant.Initialize(scenario);
            }
            catch
            {
                assistant.CooktopControl?.Dispose();
                throw;
            }
            return assistant;
        }
    }
}
