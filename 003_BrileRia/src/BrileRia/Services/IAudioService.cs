using System;

namespace BrileRia.Services
{
    /// <summary>
    /// The device's audio volume (handed in by the iOS app).
    /// </summary>
    public interface IAudioService
    {
        event EventHandler<float> OnAudioVolumeChanged;

        float CachedCurrentVolume { get; }

        void SetVolume();
    }
}
