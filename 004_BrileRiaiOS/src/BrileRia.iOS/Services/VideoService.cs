/*
 * Plays a video from a URL in the system's full-screen player, shown over the app's key window.
 */
using BrileRia.Services;
using AVFoundation;
using AVKit;

namespace BrileRia.iOS.Services
{
    public class VideoService : IVideoService
    {

        public void PlayFullScreen(string url)
        {
            if (url != null)
            {
                var video = AVPlayer.FromUrl(new Foundation.NSUrl(url));
                var viewController = new AVPlayerViewController { Player = video };
                video.Volume = 1;
                // Playback starts in the completion callback, after the presentation animation;
                // without a key window or root controller nothing appears.
                UIKit.UIApplication.SharedApplication.KeyWindow?.RootViewController?.PresentViewController(viewController, true, ()=> video.Play());
            }
        }
    }
}
