/*
 * Gathers device and app version details and combines them into one-line text for reports. The
 * device, OS and app values come in through write-only properties and can only be read back inside
 * VersionString and CompleteVersionString. The three JavaScript component versions are fetched
 * from a DependencyService implementation on every read. On UWP they are "-" instead. Reading
 * CompleteVersionString therefore pulls in VersionString and all three component lookups together.
 */
using BrileRia.Analytics;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BrileRia.Storage
{
    public class PlatformVersion
    {
        string _deviceName;
        string _deviceKind;
        string _operatingSytemVersion;
        string _versionNumber;
        string _buildNumber;

        /// <summary>
        /// These setters are write-only; a value never set appears as an empty slot in the composed
        /// strings.
        /// </summary>
        public string VersionNumber { set => _versionNumber = value; }
        public string BuildNumber { set => _buildNumber = value; }
        public string OperatingSytemVersion { set => _operatingSytemVersion = value; }
        public string DeviceName { set => _deviceName = value; }
        public string DeviceKind { set => _deviceKind = value; }

        public string CompleteVersionString => $"Build Number: App: {_buildNumber}, {VersionString}, HtmlApp: {HtmlAppVersion}, Cookcontroller: {CookControllerVersion}, Hobcontroller: {HobControllerVersion}";
        public string VersionString => $"DeviceName: {_deviceName}, OperatingSystem: {_operatingSytemVersion}, App Version: {_versionNumber}";
        /// <summary>
        /// The UWP check comes first, so on UWP the dependency service is never asked for
        /// IJavascriptComponentsVersion.
        /// </summary>
        public string HtmlAppVersion => Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.UWP ? "-" : DependencyService.Get<IJavascriptComponentsVersion>().HtmlApp;
        public string CookControllerVersion => Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.UWP ? "-" : DependencyService.Get<IJavascriptComponentsVersion>().CookController;
        public string HobControllerVersion => Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.UWP ? "-" : DependencyService.Get<IJavascriptComponentsVersion>().HobController;
    }
}
