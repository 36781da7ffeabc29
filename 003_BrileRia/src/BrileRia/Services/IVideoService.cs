using System;
using System.Threading.Tasks;
using RecipeDatabaseClient.Models;

namespace BrileRia.Services
{
    /// <summary>
    /// Downloads and plays the videos of the recipe server (handed in by the iOS app).
    /// </summary>
    public interface IVideoService
    {
        /// <summary>
        /// Downloads the video and, as the context asks, plays it; the progress (0 to 1) is reported as it goes.
        /// </summary>
        Task DownloadVideo(Video video, DownloadVideoContext context, Action<double> progress);
    }
}
