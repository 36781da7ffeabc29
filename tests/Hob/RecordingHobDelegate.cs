/*
 * Records what a hob manager reports to its delegate so that tests can wait for those reports.
 * Four callbacks each add their argument to a blocking queue: discovery, service discovery
 * finished, disconnection and control-area status change. Every other callback does nothing. A
 * test takes items in arrival order through Next, which waits up to five seconds for each item and
 * throws a timeout otherwise.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using HobController.Communication;
using HobController.Communication.BluetoothServices;

namespace Tests.Hob
{
    /// <summary>
    /// Keeps what HobManager hands to its delegate, and lets a test wait for it
    /// </summary>
    public class RecordingHobDelegate : IHobManagerDelegate
    {
        public readonly BlockingCollection<HobDevice> Discoveries = new BlockingCollection<HobDevice>();
        /// <summary>
        /// Filled on ServiceDiscoveryFinished, not on Connected, so a device taken from here has
        /// finished discovering its services.
        /// </summary>
        public readonly BlockingCollection<HobDevice> Ready = new BlockingCollection<HobDevice>();
        public readonly BlockingCollection<HobDevice> Disconnections = new BlockingCollection<HobDevice>();
        public readonly BlockingCollection<ControlAreaStatus> AreaStatuses = new BlockingCollection<ControlAreaStatus>();

        public void AdapterStateChanged(BluetoothAdapterState state) { }
        public void Discovered(HobDevice device) => Discoveries.Add(device);
        public void Connected(HobDevice device) { }
        public void ServiceDiscoveryFinished(HobDevice device) => Ready.Add(device);
        public void Disconnected(HobDevice device) => Disconnections.Add(device);
        public void NewRssi(HobDevice device, int rssi) { }
        public void HobConfigurationRead(HobDevice device, HobConfiguration config) { }
        public void HobStatusChanged(HobDevice device, HobStatus status) { }
        public void HobCharacteristicCurveRead(HobDevice device, CharacteristicCurve curve) { }
        public void StatusMessageReceived(HobDevice device, StatusMessage message) { }
        public void ControlAreaStatusChanged(HobDevice device, ControlAreaStatus status) => AreaStatuses.Add(status);
        public void ControlAreaConfigurationRead(HobDevice device, ControlAreaConfiguration config) { }
        public void ModelNumberRead(HobDevice device, string modelNumber) { }
        public void SerialNumberRead(HobDevice device, string serialNumber) { }

        public static T Next<T>(BlockingCollection<T> collection)
        {
            // TryTake blocks until an item arrives or five seconds pass, and each call removes one
            // item, so a second Next waits for a second report.
            if (!collection.TryTake(out T item, TimeSpan.FromSeconds(5)))
            {
                throw new TimeoutException("the hob did not report in time");
            }
            return item;
        }
    }
}
