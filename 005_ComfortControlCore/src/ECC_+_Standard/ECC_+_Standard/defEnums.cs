/*
 * Structs used as namespaces for static readonly flags: sbyte codes for user actions and bool
 * options for message buttons and sounds.
 */
namespace ComfortControl
{
    public struct UserAction
    {
        public static readonly sbyte ACTION_USER_DECREASE;
        public static readonly sbyte ACTION_USER_INCREASE;
        public static readonly sbyte ACTION_USER_OFF;
        public static readonly sbyte ACTION_USER_ON;
    }

    public struct MessageCommands
    {
        public static readonly bool SHOW_BUTTON;
        public static readonly bool HIDE_BUTTON;

        public static readonly bool PLAY_SOUND;
        public static readonly bool NO_SOUND;
    }
}
