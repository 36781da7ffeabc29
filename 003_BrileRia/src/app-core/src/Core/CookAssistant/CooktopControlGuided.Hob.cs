using System;
using BrileRia.Core.CookAssistant.Assistants;
using HobController.Communication;
using HobController.Communication.BluetoothServices;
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

        /// <summary>
        /// The hob reports the chosen zone's level in percent of its power: the cook process takes it in its levels.
        /// </summary>
        private void OnControlAreaChanged(object sender, ControlAreaStatus status)
        {
            // Reports for other areas are ignored, as are all reports when no zone is selected.
            if (status.AreaId == Assistant.SelectedZone?.ZoneIndex)
            {
                // The percent is scaled to Levels and rounded to even. With Levels 9 and
                // MaxPercent 100, 50 gives 4.5, which rounds to 4.
                CookProcess?.OnPowerLevelFeedback((int)Math.Round(status.LevelValue * (double)Levels / HobRestrictions.MaxPercent), 0, 0);
            }
        }
    }
}
