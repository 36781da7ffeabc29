// Stand-in for Xamarin.Essentials (not served by any registry): FileSystem, VersionTracking and DeviceInfo,
// the members BrileRia calls. The app's start sets the data folder; the platform is the iOS app's.
using System;
using System.IO;
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        /// <summary>
        /// The folder where the app keeps its data; the app's start sets it.
        /// </summary>
        public static string AppDataDirectory { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BrileRia");
    }

    public static class VersionTracking
    {
        private const string TrackingFilename = "versiontracking.txt";
        private static bool? _firstLaunchForCurrentBuild;

        /// <summary>
        /// True when the running build was not launched before with this data folder.
        /// </summary>
        public static bool FirstLaunchForCurrentBuild
        {
            get
            {
                if (_firstLaunchForCurrentBuild == null)
                {
                    var build = (Assembly.GetEntryAssembly() ?? typeof(VersionTracking).Assembly).GetName().Version?.ToString() ?? "0";
                    Directory.CreateDirectory(FileSystem.AppDataDirectory);
                    var path = Path.Combine(FileSystem.AppDataDirectory, TrackingFilename);
                    _firstLaunchForCurrentBuild = !File.Exists(path) || File.ReadAllText(path) != build;
                    File.WriteAllText(path, build);
                }
                return _firstLaunchForCurrentBuild.Value;
            }
        }
    }

    public enum DevicePlatform
    {
        Unknown,
        Android,
        iOS,
    }

    public class DeviceInfo
    {
        /// <summary>
        /// The device the app runs on: the iOS app's.
        /// </summary>
        public static DeviceInfo Current { get; } = new DeviceInfo();

        public DevicePlatform Platform => DevicePlatform.iOS;
    }
}
