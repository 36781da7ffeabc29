/*
 * Maps every animation the cooking steps can name to a resource name, and keeps a second,
 * initially empty table for per-animation colours. Instruction steps carry an Animation value, and
 * the names table is the lookup from that value to its name. The enum and the table must grow
 * together, since the table is indexed by enum value. Both tables are public static mutable
 * fields, so any caller can change the shared entries at run time.
 */
using System.Collections.Generic;
using BrileRia.Utils;
using Newtonsoft.Json;

namespace BrileRia.Core.CookAssistant.Instructions
{
    public static class CookAnimations
    {
        private const string FileEnding = ".svg";

        /// <summary>
        /// Holds exactly one entry per enum member, 53 in all, so indexing with any declared value
        /// finds a name unless an entry has been removed. Names come in two forms, some with the
        /// .svg ending and some bare, so consumers must accept both. Values are not unique:
        /// SandClock and HPCSoftCooking share one name, as do SandClockAnimated and HPCSimmering,
        /// so a reverse lookup from name to animation is ambiguous.
        /// </summary>
        public static Dictionary<CookAnimations.Animation, string> AnimationNames = new Dictionary<Animation, string>
        {
            { Animation.SandClock, "HPCPressurizing" },
            { Animation.SandClockAnimated, "hp-hg-simm.svg" },
            { Animation.Pause, "v7_hpc_rk_temp7-colored.stop.2.svg" },
            { Animation.Finish, "HPC_Finish-colored" },
            { Animation.DuromaticCloseLid, "D_CloseLid.svg" },
            { Animation.DuromaticHeatup, "D_Heatup.svg" },
            { Animation.DuromaticHoldRing1, "D_Hold_Ring1-colored.svg" },
            { Animation.DuromaticHoldRing2, "D_Hold_Ring2-colored.svg" },
            { Animation.DuromaticIsOpen, "D_IsOpen.svg" },
            { Animation.DuromaticLidClosed, "D_IsClosed.svg" },
            { Animation.DuromaticOpenLid, "D_OpenLid.svg" },
            { Animation.DuromaticRemoveStove, "D_RemoveStove.svg" },
            { Animation.DuromaticRing1, "D_Ring1_PRC.svg" },
            { Animation.DuromaticRing2, "D_RemoveStove.svg" },
            { Animation.DuromaticSimmering, "D_Simmering.svg" },
            { Animation.DuromaticSteamReleaseFast, "D_opening.svg" },
            { Animation.DuromaticSteamReleaseManual, "D_open_ps.svg" },
            { Animation.DuromaticSteamReleasePassive, "D_PRC.svg" },
            { Animation.DTHPBoiling, "DTHP_Boiling.svg" },
            { Animation.DTHPFinish, "DTHP_Finish.svg" },
            { Animation.DTHPFlag, "DTHP_Flag.svg" },
            { Animation.DTHPHeatup, "DTHP_Pressure_Buildup.svg" },
            { Animation.DTHPRemoveStove, "DTHP_RemoveStove.svg" },
            { Animation.DTHPSoftCooking, "DTHP_SoftCooking.svg" },
            { Animation.DTHPTakeInUnder, "DTHP_Simmering.svg" },
            { Animation.DCLidOpen, "drtl_liddopen.svg" },
            { Animation.DCHeatingUp, "drtl_n_heatingup.svg" },
            { Animation.DCCooking, "drtl_n_cooking.svg" },
            { Animation.DCCoolDownOverTemp, "drtl_n_cooldown_overtemp.svg" },
            { Animation.DCValveEarly, "drtl_ne_valve.svg" },
            { Animation.DCTurnOffInfo, "drtl_einfo.svg" },
            { Animation.DCBackOnStove, "dc-m-backonstove.svg" },
            { Animation.DCDishing, "drtl_n_dishing.svg" },
            { Animation.DCLidClose, "drtl_lidclose.svg" },
            { Animation.DCGoBackInBluetoothRange, "dc-m-gobackinblerange.svg" },
            { Animation.DCPressButton, "dc-m-presscookkcontroller.svg" },
            { Animation.DCPressButtonPhone, "dc-m-presscookkcontrollerphone.svg" },
            { Animation.DCSteamReleaseFast, "drtl_ne_pressurerelease.svg" },
            { Animation.DCSteamReleaseManual, "drtl_ne_pressurereleasemanual.svg" },
            { Animation.DCSteamReleasePassive, "drtl_ne_passive.svg" },
            { Animation.HPCBluetoothDistance, "HPCBluetoothDistance" },
            { Animation.HPCBluetoothOn, "HPCBluetoothOn" },
            { Animation.HPCFinish, "HPCFinish" },
            { Animation.HPCFlag, "HPCFlag" },
            { Animation.HPCHeatup, "hp-hg-step1.svg" },
            { Animation.HPCRemoveStove, "hp-hg-step8.svg" },
            { Animation.HPCSimmering, "hp-hg-simm.svg" },
            { Animation.HPCSoftCooking, "HPCPressurizing" },
            { Animation.HPCTakeInUnderPlate, "HPCTakeInUnderPlate" },
            { Animation.HPCOpenLid, "hp-hg-step7.svg" },
            { Animation.HPCLidOpened, "hp-hg-open.svg" },
            { Animation.HPCCloseLid, "hp-hg-closed.svg" },
            { Animation.HPCBackOnStove, "hp-hg-onstove.svg" }
        };

        /// <summary>
        /// Starts empty and nothing here fills it, so read it with TryGetValue or only after
        /// entries are added; the indexer throws KeyNotFoundException for a missing key.
        /// </summary>
        public static Dictionary<Animation, PortableColor> AnimationColors =
            new Dictionary<Animation, PortableColor>();

        /// <summary>
        /// Members take implicit values 0 to 52 in declared order, so SandClock is the default
        /// value. Inserting a member shifts the numbers of every later one, which matters wherever
        /// these values are stored or compared as integers.
        /// </summary>
        public enum Animation
        {
            /// <summary>
            /// Groups follow the name prefixes; the timer sequences in this namespace use SandClock
            /// and Finish from this first group.
            /// </summary>
            SandClock, SandClockAnimated, Pause, Finish,
            DuromaticCloseLid, DuromaticHeatup, DuromaticHoldRing1, DuromaticHoldRing2, DuromaticIsOpen,
            DuromaticLidClosed, DuromaticOpenLid, DuromaticRemoveStove, DuromaticRing1, DuromaticRing2,
            DuromaticSimmering, DuromaticSteamReleaseFast, DuromaticSteamReleaseManual, DuromaticSteamReleasePassive,
            DTHPBoiling, DTHPFinish, DTHPFlag, DTHPHeatup, DTHPRemoveStove, DTHPSoftCooking, DTHPTakeInUnder,
            DCLidOpen, DCHeatingUp, DCCooking, DCCoolDownOverTemp, DCValveEarly, DCTurnOffInfo, DCBackOnStove,
            DCDishing, DCLidClose, DCGoBackInBluetoothRange, DCPressButton, DCPressButtonPhone, DCSteamReleaseFast,
            DCSteamReleaseManual, DCSteamReleasePassive,
            HPCBluetoothDistance, HPCBluetoothOn, HPCFinish, HPCFlag, HPCHeatup, HPCRemoveStove, HPCSimmering,
            HPCSoftCooking, HPCTakeInUnderPlate, HPCOpenLid, HPCLidOpened, HPCCloseLid, HPCBackOnStove
        }
    }
}
