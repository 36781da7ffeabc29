using System;
using System.Collections.Generic;
using BrileRia.Core.CookAssistant.Assistants;
using BrileRia.Core.CookAssistant.Controls;
using BrileRia.Core.Cooktop;

namespace BrileRia.Core.CookAssistant
{
    public class AssistantSelector
    {
        private readonly Dictionary<Type, Type> _supportedScenarios;
    }
}
