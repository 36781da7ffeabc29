/*
 * Named constants for user action codes and message flags; the action codes are signed bytes whose
 * sign gives the direction.
 */
namespace ComfortControl
{
    public struct UserAction
    {
        /// <summary>
        /// Decrease and increase use magnitude 1, off and on use magnitude 2, so negative values
        /// are decrease and off, positive values increase and on.
        /// </summary>
        public static readonly sbyte ACTION_USER_DECREASE = -1;
        public static readonly sbyte ACTION_USER_INCREASE = 1;
        public static readonly sbyte ACTION_USER_OFF = -2;
        public static readonly sbyte ACTION_USER_ON = 2;
    }

    public struct MessageCommands
    {
        public static readonly bool SHOW_BUTTON = true;
        public static readonly bool HIDE_BUTTON = false;

        public static readonly bool PLAY_SOUND = true;
        public static readonly bool NO_SOUND = false;
    }
}
