using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrileRia.Platform.Hob;
using HobController.Communication;
using HobController.Communication.BluetoothServices;
using HobController.Control;
using Xunit;
using static Tests.Hob.RecordingHobDelegate;

namespace Tests.Hob
{
    /// <summary>
    /// HobManager's write lock is one for all hobs, so these tests run one after the other
    /// </summary>
    [Collection("Hob")]
    public class HobTests
    {
        private const int WriteTimeoutMs = 50;

        [Fact]
        public void ScanConnectReadTheZonesAndSetALevelThatTheHobReportsBack()
        {
            using var hob = new SimulatedHobService();
            if (!HobManager.DeviceNamePrefixes.Contains("EgoHob"))
            {
                HobManager.DeviceNamePrefixes.Add("EgoHob");
            }
            var control = new HobControl(hob);
            var areas = new BlockingCollection<ControlAreaStatus>();
            var pots = new BlockingCollection<bool>();
            var serials = new BlockingCollection<string>();
            var offTimers = new BlockingCollection<bool>();
            control.OnExtendedControlOffTimerStarted += (s, on) => offTimers.Add(on);
            control.OnControlAreaChanged += (s, status) => areas.Add(status);
            control.OnPotOnAreaChanged += (s, pot) => pots.Add(pot);
            control.OnSerialNumberRead += (s, serial) => serials.Add(serial);
            try
            {
                control.Initialize();
                // a write before a zone is chosen fails, and leaves the writes after it going
                control.SetDiscreteLevel(normal: 5, boost: 0, warming: 0);
                var scanTime = Task.Delay(TimeSpan.FromSeconds(11));

                // found by the scan, connected, and its zones read
                Assert.Equal(hob.SerialNumber, Next(serials));
                Assert.Equal(new byte[] { 0, 1 }, new[] { Next(areas), Next(areas) }.Select(a => a.AreaId).OrderBy(a => a));

                control.SelectControlArea(1);
                hob.PlacePot(1);
                Assert.True(Next(pots));
                Assert.True(Next(areas).PotOnArea);

                // a level given by its normal level alone is written
                control.SetDiscreteLevel(normal: 6);
                var reported = Next(areas);
                Assert.Equal(1, reported.AreaId);
                Assert.Equal(ControlArea.LevelType.Normalized, reported.Level);
                Assert.Equal(6, reported.LevelValue);
                Assert.Equal(6, hob.Zones[1].LevelValue);

                // past the ten seconds the scan had to find a hob, a level the hob takes does not cancel the cooking
                scanTime.Wait();
                control.SetDiscreteLevel(normal: 7, boost: 0, warming: 0);
                Assert.Equal(7, Next(areas).LevelValue);
                Thread.Sleep(1500);
                Assert.NotEqual(HobControl.CookingState.Cancelled, control.CurrentCookingState);

                // the pot taken off the powered zone: the hob starts the extended control's off timer
                hob.PlacePot(1, false);
                Next(offTimers);
                Assert.Equal(HobControl.CookingState.InterruptionUserIntervention, control.CurrentCookingState);
            }
            finally
            {
                control.Dispose();
            }
        }

        [Fact]
        public void TheParsersReadTheHobLayouts()
        {
            var config = new HobConfiguration(new byte[] { 0x58, 0x02, 0x08, 0x02, 4, 0 });
            Assert.Equal((600, 520, 4), (config.HobWidth, config.HobHeight, config.NumberOfControlAreas));

            // bits 1 on, 2 extended control, 4 key lock, 12 conflicts
            var status = new HobStatus(new byte[] { 0x16, 0x10 });
            Assert.True(status.On && status.ExtendedControl && status.KeyLock && status.Conflicts);
            Assert.False(status.Standby || status.Pause || status.ChildLock || status.Error);

            // rhi, area, pot, state, temperature (4 bytes), then level type and level value
            var area = new ControlAreaStatus(new byte[] { 1, 0, 2, 1, 0, 0xC8, 0, 0, 0, 0xFD, 0x2C, 0x00 });
            Assert.Equal((2, true, 0, 200), (area.AreaId, area.PotOnArea, area.State, area.TemperatureCelsius));
            Assert.Equal((ControlArea.LevelType.Sensor, 44), (area.Level, area.LevelValue));
            Assert.Equal(0, new ControlAreaStatus(new byte[10]).LevelValue);
            Assert.Throws<ArgumentException>(() => new ControlAreaStatus(new byte[9]));

            // area, width, height, power, x, y, shape, capability count, capabilities
            var areaConfig = new ControlAreaConfiguration(new byte[] { 3, 14, 14, 0xB0, 0x04, 1, 1, 1, 2, 1, 0, 12, 0, 0 });
            Assert.Equal((3, 1200, ControlAreaConfiguration.AreaShape.Round), (areaConfig.AreaId, areaConfig.Power, areaConfig.Shape));
            Assert.Equal(new[] { ControlAreaConfiguration.AreaCapability.Booster, ControlAreaConfiguration.AreaCapability.Sensor }, areaConfig.Capabilities);

            var curve = new CharacteristicCurve(new byte[] { 3, 10, 50, 100 });
            Assert.Equal(new byte[] { 10, 50, 100 }, curve.Curve);

            // the change written: area, level type, uint16 level value
            Assert.Equal(new byte[] { 2, 0xFD, 0x2C, 0x01 }, new WriteRequest(new ControlAreaChange(2, ControlArea.LevelType.Sensor, 300)).ToBytes());
        }

        [Fact]
        public async Task ALevelTheHobDoesNotConfirmIsRetriedThenReportedAsFailed()
        {
            using var hob = new SimulatedHobService();
            var recorder = new RecordingHobDelegate();
            var manager = new HobManager(recorder, hob, maxLevelRetries: 2, scanningDurationMs: WriteTimeoutMs, deviceNames: new List<string> { "EgoHob" });
            var device = ConnectFirstHob(manager, recorder);
            try
            {

                // the hob has no area 7: it takes the write and never reports that area
                Assert.False(await manager.AdjustLevel(device, new ControlAreaChange(7, ControlArea.LevelType.Normalized, 40)));
                Assert.Equal(3, hob.ReceivedWrites.Count);

                // a level out of range is refused before anything is written
                Assert.False(await manager.AdjustLevel(device, new ControlAreaChange(0, ControlArea.LevelType.Normalized, 101)));
                Assert.Equal(3, hob.ReceivedWrites.Count);

                // the failure left the write lock free: a level the hob confirms goes through
                Assert.True(await manager.AdjustLevel(device, new ControlAreaChange(0, ControlArea.LevelType.Normalized, 40)));
            }
            finally
            {
                // the disconnect, after the hob's last reports, leaves the write lock free for the next test
                manager.Disconnect(device);
                Next(recorder.Disconnections);
                manager.StopDiscovery();
                manager.Dispose();
            }
        }

        [Fact]
        public async Task AWriteEndsOnTheLevelReportedAndFreesTheLockOnce()
        {
            using var hob = new SimulatedHobService();
            var recorder = new RecordingHobDelegate();
            var manager = new HobManager(recorder, hob, maxLevelRetries: 2, scanningDurationMs: WriteTimeoutMs, deviceNames: new List<string> { "EgoHob" });
            var device = ConnectFirstHob(manager, recorder);
            try
            {
                // each confirmed write frees the lock for the next at once
                Assert.True(await manager.AdjustLevel(device, new ControlAreaChange(0, ControlArea.LevelType.Normalized, 40)));
                Assert.True(await manager.AdjustLevel(device, new ControlAreaChange(1, ControlArea.LevelType.Normalized, 60)).WaitAsync(TimeSpan.FromSeconds(2)));
                Assert.False(await manager.AdjustLevel(device, new ControlAreaChange(7, ControlArea.LevelType.Normalized, 40)));

                // an off hob keeps the zone at 0: its report of the zone does not confirm 80
                hob.IsOn = false;
                Assert.False(await manager.AdjustLevel(device, new ControlAreaChange(0, ControlArea.LevelType.Normalized, 80)));
                hob.IsOn = true;

                // the unconfirmed write's watcher, running out later, leaves the extended control's hold alone
                hob.SetExtendedControl(true);
                while (recorder.AreaStatuses.TryTake(out _)) { }
                manager.ReadAreaStatus(device, 0);
                Next(recorder.AreaStatuses);
                var held = manager.AdjustLevel(device, new ControlAreaChange(0, ControlArea.LevelType.Normalized, 30));
                await Task.Delay(8 * WriteTimeoutMs);
                Assert.False(held.IsCompleted);
                hob.SetExtendedControl(false);
                Assert.True(await held.WaitAsync(TimeSpan.FromSeconds(2)));
            }
            finally
            {
                manager.Disconnect(device);
                Next(recorder.Disconnections);
                manager.StopDiscovery();
                manager.Dispose();
            }
        }

        [Fact]
        public async Task ADisconnectReleasesTheWriteLock()
        {
            using var hob = new SimulatedHobService();
            var recorder = new RecordingHobDelegate();
            var manager = new HobManager(recorder, hob, maxLevelRetries: 2, scanningDurationMs: WriteTimeoutMs, deviceNames: new List<string> { "EgoHob" });
            var device = ConnectFirstHob(manager, recorder);
            try
            {

                // in extended control HobManager holds level writes back
                hob.SetExtendedControl(true);
                manager.ReadAreaStatus(device, 0);
                Next(recorder.AreaStatuses);
                var held = manager.AdjustLevel(device, new ControlAreaChange(0, ControlArea.LevelType.Normalized, 30));
                await Task.Delay(4 * WriteTimeoutMs);
                Assert.False(held.IsCompleted);
                Assert.Empty(hob.ReceivedWrites);

                // the disconnect frees the lock: the held write goes on and fails, the hob being gone
                manager.Disconnect(device);
                Next(recorder.Disconnections);
                Assert.False(await held.WaitAsync(TimeSpan.FromSeconds(2)));

                // back in a scan session and connected, the hob out of extended control, writes go through again
                hob.SetExtendedControl(false);
                manager.StartScanning();
                manager.Connect(device);
                Next(recorder.Ready);
                manager.SubscribeToConnectedDevice(device);
                Assert.True(await manager.AdjustLevel(device, new ControlAreaChange(0, ControlArea.LevelType.Normalized, 30)));
            }
            finally
            {
                // the disconnect, after the hob's last reports, leaves the write lock free for the next test
                manager.Disconnect(device);
                Next(recorder.Disconnections);
                manager.StopDiscovery();
                manager.Dispose();
            }
        }

        [Fact]
        public async Task ScanBatchesAreReportedWhileTheHobAdvertises()
        {
            // short batches and a hob that advertises every millisecond: the scan callback adds while a batch is reported
            using var hob = new SimulatedHobService { AdvertisingIntervalMs = 1 };
            var recorder = new RecordingHobDelegate();
            var manager = new HobManager(recorder, hob, scanningDurationMs: 1, deviceNames: new List<string> { "EgoHob" });
            manager.Initialize();
            manager.StartScanning();
            await Task.Delay(2000); // the race is short: without the lock this crashed the test host in about half the runs
            manager.StopDiscovery();
            manager.Dispose();
            Assert.NotEmpty(recorder.Discoveries);
        }

        private static HobDevice ConnectFirstHob(HobManager manager, RecordingHobDelegate recorder)
        {
            manager.Initialize();
            manager.StartScanning();
            var device = Next(recorder.Discoveries);
            manager.Connect(device);
            Next(recorder.Ready);
            manager.SubscribeToConnectedDevice(device);
            return device;
        }
    }
}
