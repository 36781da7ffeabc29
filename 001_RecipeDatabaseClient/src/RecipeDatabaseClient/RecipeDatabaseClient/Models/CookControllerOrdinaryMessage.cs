/*
 * A non-error controller message that also says which animation to run, whether to play a sound
 * once, repeatedly or not at all, and whether to show its text and a local notification. The
 * animation and sound enums are nested here and are read from "animation" and "play_sound".
 */
using Newtonsoft.Json;

namespace RecipeDatabaseClient.Models
{
    public class CookControllerOrdinaryMessage : CookControllerMessage
    {
        #region Serialization Enums
        /// <summary>
        /// The "animation" value is matched against these members, so renaming or reordering them
        /// changes what stored messages select.
        /// </summary>
        public enum InstructionAnimation
        {
            NoAnimation,
            LeaveCurrentAnimation,
            DCLidOpen,
            DCHeatingUp,
            DCCooking,
            DCCoolDownOverTemp,
            DCValveEarly,
            DCTurnOffInfo,
            DCBackOnStove,
            DCDishing,
            DCLidClose,
            DCGoBackInBluetoothRange,
            DCPressButton,
            DCPressButtonSmartphone,
            DCSteamReleaseFast,
            DCSteamReleaseManual,
            DCSteamReleasePassive,
            HPCBluetoothDistance,
            HPCBluetoothOn,
            HPCFinish,
            HPCFlag,
            HPCHeatup,
            HPCRemoveStove,
            HPCSimmering,
            HPCSoftCooking,
            HPCTakeInUnderPlate,
            HPCOpenLid,
            HPCLidOpened,
            HPCCloseLid,
            HPCBackOnStove
        }
        public enum Sound
        {
            NoSound,
            PlaySoundOnce,
            RepeatSound
        }
        #endregion

        /// <summary>
        /// Without a value, both enum fields hold their first member, NoAnimation and NoSound.
        /// </summary>
        private InstructionAnimation _animation;
        private Sound _playSound;
        /// <summary>
        /// When the "show_message_text" or "show_local_notification" keys are absent, both flags
        /// stay false.
        /// </summary>
        private bool _showMessageText;
        private bool _showLocalNotification;


        #region Serialization
        [JsonProperty("animation")]
        public InstructionAnimation Animation { get => _animation; set => _animation = value; }

        [JsonProperty("play_sound")]
        public Sound PlaySound { get => _playSound; set => _playSound = value; }

        [JsonProperty("show_message_text")]
        public bool ShowMessageText { get => _showMessageText; set => _showMessageText = value; }

        [JsonProperty("show_local_notification")]
        public bool ShowLocalNotification { get => _showLocalNotification; set => _showLocalNotification = value; }
        #endregion
    }
}
