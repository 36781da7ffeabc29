// Stand-in for the iOS app's system service (UIDevice): the model of the machine the program runs on.
using System;
using System.Runtime.InteropServices;
using BrileRia.Services;

namespace BrileRia.Platform.Services
{
    public class SystemService : ISystemService
    {
        public string DeviceModel => $"{RuntimeInformation.OSDescription} ({RuntimeInformation.OSArchitecture}, {Environment.MachineName})";
    }
}
