#region

using System.Runtime.CompilerServices;
using HobController.Control;
using BrileRia.Core.Analytics;
using BrileRia.Core.CookAssistant.Assistants;
using BrileRia.Core.CookAssistant.Instructions;
using BrileRia.Core.Cooktop;

#endregion

namespace BrileRia.Core.CookAssistant
{
    public class CooktopControlManual : CooktopControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async void OnDidSelectZone(Zone zone)
        {
            try
            {
                _hobService.AssignedCooktop.Zones.Add(zone);
                _hobControl.ActivateUsedZones();

                var cc = _hobService.AssignedCooktop.CookControllerAssistant;
                var i = cc.CurrentInstruction is ZoneOffInstruction ? new StartSearchingState() : cc.CurrentInstruction;
                await _hobService.AssignedCooktop.CookControllerAssistant.HandleSetupTransition(i);

                base.OnDidSelectZone(zone);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
                AppCenterAnalytics.TrackException(ex);
            }
        }
    }
}
