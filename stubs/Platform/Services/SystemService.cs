// Stand-in for the iOS app's system functions (UIApplication's OpenUrl, its notification center): keeps the
// addresses it was asked to open and counts the removals of the program notices; nothing is shown.
using System.Collections.Generic;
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
