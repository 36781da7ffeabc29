// Stand-in for the iOS app's video service (download and a full-screen AVPlayerViewController): downloads the video
// from its address and records what was downloaded (with its size) and what was played; nothing is shown.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BrileRia.Services;
using RecipeDatabaseClient.Models;

namespace BrileRia.Platform.Services
{
    public class VideoService : IVideoService
    {
        private static readonly HttpClient Http = new HttpClient();

        public List<(Video Video, int Bytes)> Downloaded { get; } = new List<(Video, int)>();

        public List<Video> Played { get; } = new List<Video>();

        public async Task DownloadVideo(Video video, DownloadVideoContext context, Action<double> progress)
        {
            var bytes = await Http.GetByteArrayAsync(video.Url);
            lock (Downloaded)
                Downloaded.Add((video, bytes.Length));
            progress(1);
            if (context.PlayWhenDownloaded)
            {
                lock (Played)
                    Played.Add(video);
            }
        }
    }
}
