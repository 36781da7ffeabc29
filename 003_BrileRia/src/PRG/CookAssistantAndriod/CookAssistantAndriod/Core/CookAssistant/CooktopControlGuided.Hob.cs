using System;
using BrileRia.Core.CookAssistant.Assistants;
using HobController.Control;

namespace BrileRia.Core.CookAssistant
{
    /// <summary>
    /// The guided control's link to the hob: the hob's reports go back to the cook process.
    /// </summary>
    public partial class CooktopControlGuided
    {
        private bool _disposing;

        public CooktopControlGuided(Assistant assistant)
            : base(assistant)
        {
            AddHobControlEventHandlers();
        }

        private void OnDiscreteLevelChanged(object sender, HobControl.DiscretePowerLevelChangedEventArgs level)
        {
            CookProcess?.OnPowerLevelFeedback(level.NormalLevel, level.WarmingLevel, level.BoostLevel);
        }
    }
}
