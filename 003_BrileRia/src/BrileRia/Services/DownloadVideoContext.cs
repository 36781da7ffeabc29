namespace BrileRia.Services
{
    /// <summary>
    /// What to do with a downloaded video: keep it for offline use, play it at once, play it in a loop.
    /// </summary>
    public class DownloadVideoContext
    {
        public DownloadVideoContext(bool keepOffline, bool playWhenDownloaded, bool loop)
        {
            KeepOffline = keepOffline;
            PlayWhenDownloaded = playWhenDownloaded;
            Loop = loop;
        }

        public bool KeepOffline { get; }

        public bool PlayWhenDownloaded { get; }

        public bool Loop { get; }
    }
}
