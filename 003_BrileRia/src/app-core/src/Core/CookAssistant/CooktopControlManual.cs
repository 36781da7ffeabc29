#region

using System.Runtime.CompilerServices;
using HobController.Control;
#if OTHER_COOKTOP_APP
using BrileRia.Core.Analytics;
#endif
using BrileRia.Core.CookAssistant.Assistants;
using BrileRia.Core.CookAssistant.Instructions;
using BrileRia.Core.Cooktop;

#endregion

namespace BrileRia.Core.CookAssistant
{
    public class CooktopControlManual : CooktopControl
    {
        public CooktopControlManual(Assistant assistant)
            : base(assistant)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override async void OnDidSelectZone(Zone zone)
        {
#if OTHER_COOKTOP_APP
            try
            {
                _hobService.AssignedCooktop.Zones.Add(zone);
                _hobControl.ActivateUsedZones();

                var cc = _hobService.AssignedCooktop.CookControllerAssistant;
                var i = cc.CurrentInstruction is ZoneOffInstruction ? new StartSearchingState() : cc.CurrentInstruction;
                await _hobService.AssignedCooktop.CookControllerAssistant.HandleSetupTransition(i);
#endif

                base.OnDidSelectZone(zone);
#if OTHER_COOKTOP_APP
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
                AppCenterAnalytics.TrackException(ex);
            }
#endif
        }
    }
}
