// Stand-in for the iOS app's system functions (UIApplication's OpenUrl, its notification center, UIDevice): keeps
// the addresses it was asked to open, counts the removals of the program notices, and names the machine the
// program runs on as the device model; nothing is shown.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BrileRia.Services;

namespace BrileRia.Platform.Services
{
    public class SystemService : ISystemService
    {
        /// <summary>
        /// The addresses opened, the last one at the end.
        /// </summary>
        public List<string> OpenedUrls { get; } = new List<string>();

        /// <summary>
        /// How often the program notices were removed.
        /// </summary>
        public int NoticesRemoved { get; private set; }

        public string DeviceModel => $"{RuntimeInformation.OSDescription} ({RuntimeInformation.OSArchitecture}, {Environment.MachineName})";

        public void OpenUrl(string url)
        {
            OpenedUrls.Add(url);
        }

        public void ProgramNoticesRemove()
        {
            NoticesRemoved++;
        }
    }
}
