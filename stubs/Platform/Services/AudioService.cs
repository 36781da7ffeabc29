// Stand-in for the iOS app's audio service (AVAudioSession): the output volume, set to full by SetVolume.
using System;
using BrileRia.Services;

namespace BrileRia.Platform.Services
{
    public class AudioService : IAudioService
    {
        public event EventHandler<float> OnAudioVolumeChanged;

        public float CachedCurrentVolume { get; private set; } = 1f;

        public void SetVolume()
        {
            CachedCurrentVolume = 1f;
            OnAudioVolumeChanged?.Invoke(this, CachedCurrentVolume);
        }
    }
}
