/*
 * Plays a sound file through one shared AVAudioPlayer. Initialize sets the shared audio session to
 * playback mixed with other apps' audio. Play then replaces the stored player and attaches a
 * delegate that disposes the player when playback ends.
 */
using Foundation;
using AVFoundation;
using System;

namespace BrileRia.iOS.Core
{
    public static class AudioManager
    {
        internal class AudioDelegate : NSObject, IAVAudioPlayerDelegate
        {
            [Export("audioPlayerDidFinishPlaying:successfully:")]
            public void FinishedPlaying(AVAudioPlayer player, bool flag)
            {
                player.Dispose();
            }
        }

        #region Private Variables
        private static AVAudioPlayer _audioPlayer;
        #endregion

        #region Public Properties
        /// <summary>
        /// False when no player has been created or FromUrl returned null.
        /// </summary>
        public static bool IsPlaying => _audioPlayer?.Playing ?? false;
        #endregion

        #region Public Methods
        public static void Initialize()
        {
            AVAudioSession.SharedInstance().SetCategory(AVAudioSessionCategory.Playback, AVAudioSessionCategoryOptions.MixWithOthers);
            AVAudioSession.SharedInstance().SetActive(true);
        }

        public static void Play(string path)
        {
            _audioPlayer = AVAudioPlayer.FromUrl(new NSUrl(path));

            // When FromUrl returns null, nothing plays and no delegate is attached.
            if (_audioPlayer != null)
            {
                _audioPlayer.Delegate = new AudioDelegate();

                _audioPlayer.Play();
            }
        }
        #endregion
    }
}
