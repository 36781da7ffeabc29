/*
 * Plays .mp3 files from the app's Library folder through the shared AVAudioSession, set up for
 * playback, and reports changes of the system output volume. The constructor activates the
 * session, reads the starting volume and registers for key-value observation of outputVolume.
 * ObserveValue turns each observed change into a VolumeChanged event, and Dispose removes the
 * observer again.
 */
using System;
using System.IO;
using AVFoundation;
using Foundation;
using BrileRia.Services;

namespace BrileRia.iOS.Services
{
    public class AudioService : NSObject, IAudioService
    {
        /// <summary>
        /// The same key path is used to register, filter and remove the observation, so all three
        /// must match.
        /// </summary>
        private const string OutputVolumeKeyPath = "outputVolume";

        private AVAudioPlayer _player;

        public event EventHandler<float> VolumeChanged;

        public bool IsPlaying { get; }
        public float CurrentVolume { get; }

        public AudioService()
        {
            var session = AVAudioSession.SharedInstance();
            session.SetCategory(AVAudioSessionCategory.Playback);
            session.SetMode(AVAudioSession.ModeDefault);
            session.SetActive(true);
            // Read once here, after activation; Play applies this value to each new player.
            CurrentVolume = session.OutputVolume;

            // The New option is what makes the new volume available under ChangeNewKey in
            // ObserveValue.
            session.AddObserver(this, new NSString(OutputVolumeKeyPath), NSKeyValueObservingOptions.New, Handle);
        }

        public override void ObserveValue(NSString keyPath, NSObject ofObject, NSDictionary change, nint context)
        {
            if (!keyPath.Equals(new NSString(OutputVolumeKeyPath)))
                return;

            switch (change.ObjectForKey(NSObject.ChangeKindKey))
            {
                case NSNumber kindNumber:
                {
                    var kind = (NSKeyValueChange) kindNumber.UInt64Value;
                    switch (kind)
                    {
                        // Only Setting changes raise VolumeChanged; other change kinds, and a kind
                        // that is not an NSNumber, are ignored.
                        case NSKeyValueChange.Setting:
                        {
                            var newVolume = (NSNumber) change[NSObject.ChangeNewKey];
                            VolumeChanged?.Invoke(this, newVolume.FloatValue);
                            break;
                        }
                    }

                    break;
                }
                default:
                {
                    break;
                }
            }
        }

        public void Play(string fileName)
        {
            try
            {
                var documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                // For fileName "chime" the file read is <Documents>/../Library/chime.mp3.
                var library = Path.Combine(documents, "..", "Library");

                var music = Path.Combine(library, fileName + ".mp3");
                var url = NSUrl.FromFilename(music);

                // Stored in _player so the latest player stays referenced after Play returns; each
                // call replaces the previous one.
                var player = _player = AVAudioPlayer.FromUrl(url);
#pragma warning disable CS0618 // Type or member is obsolete
                player.Volume = CurrentVolume;
#pragma warning restore CS0618 // Type or member is obsolete
                player.NumberOfLoops = 0;
                player.Play();
            }
            catch (Exception e)
            {
                // Any exception while building or starting the player is only logged.
                Console.WriteLine(e.Message);
            }
        }

        public void Dispose()
        {
            AVAudioSession.SharedInstance().RemoveObserver(this, new NSString(OutputVolumeKeyPath));
        }
    }
}
