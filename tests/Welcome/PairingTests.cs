/*
 * Runs the welcome flow's cooktop setup end to end against a simulated hob and the shared recipe
 * server fixture. Start resets app data to a fresh folder, registers the services against the
 * fixture's URL, sets English and a "Manual" stove, makes sure "EgoHob" is a known name prefix,
 * and hands back the welcome view model, hob service and dialog. Tests wait on repository or setup
 * events through TaskCompletionSource with timeouts. Each test except the no-hob test puts Stove
 * back to "Manual" in its finally block, so a stored cooktop does not carry into the next test.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using BrileRia.Model;
using BrileRia.Platform.Hob;
using BrileRia.Platform.Views;
using BrileRia.Services;
using BrileRia.Start;
using BrileRia.Storage;
using BrileRia.ViewModel.WelcomePagesVM;
using BrileRia.Views.Dialogs;
using GalaSoft.MvvmLight.Ioc;
using HobController.Communication;
using Tests.Assistants;
using Tests.Storage;
using Xamarin.Forms;
using Xunit;

namespace Tests.Welcome
{
    /// <summary>
    /// One RecipeServerFixture instance serves every test in this class, so every Start registers
    /// against the same base URL.
    /// </summary>
    public class PairingTests : IClassFixture<RecipeServerFixture>
    {
        private readonly RecipeServerFixture _server;

        public PairingTests(RecipeServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// The casts assume the registered IHobService and IDialog are a SimulatedHobService and a
        /// Dialog; any other registration throws InvalidCastException here.
        /// </summary>
        private (WelcomePagesViewModel, SimulatedHobService, Dialog) Start()
        {
            AppStart.InitData(RecipeServerFixture.NewDataFolder());
            AppStart.Register(_server.BaseUrl.ToString());
            Repository.Instance.AppLanguage.Value = "en";
            Repository.Instance.Stove.Value = "Manual";
            // The prefix list is static, so the check keeps repeated Start calls from adding
            // "EgoHob" again.
            if (!HobManager.DeviceNamePrefixes.Contains("EgoHob"))
                HobManager.DeviceNamePrefixes.Add("EgoHob");
            return (SimpleIoc.Default.GetInstance<WelcomePagesViewModel>(), (SimulatedHobService)DependencyService.Get<IHobService>(),
                (Dialog)DependencyService.Get<IDialog>());
        }

        [Fact]
        public async Task SettingUpTheCooktopFindsTheHobAndStoresIt()
        {
            var (welcome, hob, dialog) = Start();
            await DependencyService.Get<IRestService>().InitializeAsync(); // the launch's client, which posts the hob status
            // RunContinuationsAsynchronously keeps the test's continuation off the thread that
            // raises CollectionChanged; TrySetResult keeps only the first stored device if the
            // event fires again.
            var stored = new TaskCompletionSource<EgoHobDevice>(TaskCreationOptions.RunContinuationsAsynchronously);
            NotifyCollectionChangedEventHandler onStored = (s, e) => stored.TrySetResult((EgoHobDevice)e.NewItems[0]);
            Repository.Instance.EgoHobDevices.CollectionChanged += onStored;

            welcome.OnSetupCooktopClicked();
            // The search dialog is checked right after the click, before any scan result arrives.
            Assert.Equal(("Set Up Cooktop", "Searching for your cooktop. Stop the setup?"), (dialog.Title, dialog.Message));
            try
            {
                var device = await stored.Task.WaitAsync(TimeSpan.FromSeconds(30));
                Assert.Equal((hob.Identifier, hob.SerialNumber), (device.PeripheralIdentifier, device.SerialNumber));
                Assert.Equal(("CTI4T64", hob.SerialNumber), (Repository.Instance.Stove.Value, Repository.Instance.StoveSerialNumber.Value));
                Assert.True(SpinWait.SpinUntil(() => dialog.Message == "Your cooktop is connected.", TimeSpan.FromSeconds(5)));
                // the hob status posted on the Stove change has the serial number
                using var http = new HttpClient();
                // The status post can land after the device is stored, so the fixture's device
                // endpoint is polled for up to ten seconds, each poll blocking on Result.
                Assert.True(SpinWait.SpinUntil(() => http.GetStringAsync(new Uri(_server.BaseUrl, "device/")).Result
                    .Contains($"\"stove\":\"CTI4T64\",\"serialNumber\":\"{hob.SerialNumber}\""), TimeSpan.FromSeconds(10)));

                // the next start has the hob
                var reloaded = RepositoryTests.Reload();
                Assert.Equal("CTI4T64", (string)reloaded.Stove.Value);
                // The reloaded devices are read through dynamic, needing only a SerialNumber
                // property on each item.
                Assert.Contains(hob.SerialNumber, ((IEnumerable)reloaded.EgoHobDevices).Cast<dynamic>().Select(d => (string)d.SerialNumber));
            }
            finally
            {
                Repository.Instance.EgoHobDevices.CollectionChanged -= onStored;
                Repository.Instance.Stove.Value = "Manual";
            }
        }

        [Fact]
        public async Task ASetupStartedWithBluetoothOffGoesOnOnceBluetoothIsSwitchedOn()
        {
            Start();
            var setup = new StoveConnectionSetup();
            var stored = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            setup.StoveStored += (sender, success) => stored.TrySetResult(success);
            // The private _state field is read by reflection so the test can wait until the setup
            // has reached BluetoothOff before switching the adapter on; if the field is renamed,
            // GetField returns null and the wait throws.
            var state = typeof(StoveConnectionSetup).GetField("_state", BindingFlags.NonPublic | BindingFlags.Instance);
            try
            {
                // the platform reports the adapter off, then, once the user has switched it on, on
                setup.AdapterStateChanged(BluetoothAdapterState.PoweredOff);
                setup.DoStart("Searching for your cooktop. Stop the setup?", "Set Up Cooktop");
                await TimerAssistantTests.Until(() => (StoveConnectionSetup.SetupState)state.GetValue(setup) == StoveConnectionSetup.SetupState.BluetoothOff);
                setup.AdapterStateChanged(BluetoothAdapterState.PoweredOn);
                // The StoveStored argument must be true: a setup that ends unsuccessfully fails
                // here, not on the timeout.
                Assert.True(await stored.Task.WaitAsync(TimeSpan.FromSeconds(30)));
            }
            finally
            {
                Repository.Instance.Stove.Value = "Manual";
            }
        }

        [Fact]
        public async Task AHobConnectedByAnotherAppWhileTheSetupSearchesIsStoredOnceTheScanEnds()
        {
            var (welcome, hob, _) = Start();
            var stored = new TaskCompletionSource<EgoHobDevice>(TaskCreationOptions.RunContinuationsAsynchronously);
            NotifyCollectionChangedEventHandler onStored = (s, e) => stored.TrySetResult((EgoHobDevice)e.NewItems[0]);
            Repository.Instance.EgoHobDevices.CollectionChanged += onStored;
            try
            {
                welcome.OnSetupCooktopClicked();
                // connected to the phone, the hob no longer advertises to the setup's scan
                hob.Connect(new HobDevice { PeripheralIdentifier = hob.Identifier, PeripheralName = hob.Name });
                Assert.Equal(hob.SerialNumber, (await stored.Task.WaitAsync(TimeSpan.FromSeconds(30))).SerialNumber);
            }
            finally
            {
                Repository.Instance.EgoHobDevices.CollectionChanged -= onStored;
                Repository.Instance.Stove.Value = "Manual";
            }
        }

        [Fact]
        public void WithNoHobInRangeTheSetupKeepsSearchingUntilTheUserStopsIt()
        {
            var (welcome, hob, dialog) = Start();
            // A name without the EgoHob prefix keeps the scan from matching the hob.
            hob.Name = "Headphones";
            try
            {
                welcome.OnSetupCooktopClicked();

                // the scan ends without a hob and none is connected: the setup says so and searches on
                Assert.True(SpinWait.SpinUntil(() => Microsoft.AppCenter.Analytics.Analytics.Events.Any(e => e.Key == "BLUETOOTH_NO_KNOWN_STOVE"), TimeSpan.FromSeconds(30)));
                // The dialog still open after the scan has ended shows the setup searching on
                // rather than finishing.
                Assert.True(dialog.IsOpen);
                // Pressing the dialog's button stops the setup, which must leave Stove at
                // "Manual".
                dialog.PressButton();
                Assert.Equal("Manual", Repository.Instance.Stove.Value);
            }
            finally
            {
                // Restoring the advertised name lets later tests that use this hob service find it
                // again.
                hob.Name = "EgoHob CTI4T64";
            }
        }
    }
}
