/*
 * Runs the whole app in AppHarness against a virtual pen2 and checks what connecting it builds and
 * publishes. One test checks that the current device becomes a FidlDevice with the expected name
 * and version, and that three GetVersion commands sent at once are each answered. It also checks
 * that switching to another pen ends exactly one middleware worker thread, counted from Linux
 * thread names. The other test opens the calibration page from menu item 3 and checks the two
 * calibrations shown and stored for the pen. It then checks that a second visit does not store
 * them again.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DeviceCommunication;
using DeviceCommunication.Ble;
using DeviceCommunication.Contract;
using DeviceCommunication.Fidl;
using Pelnenix.VelneVel.Core.Measurements.ViewModels;
using Pelnenix.VelneVel.Core.Settings.ViewModels;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.Tools.Contract;
using VelneVel.Tests.App;
using static VelneVel.Tests.App.AppHarness;
using Xunit;

namespace VelneVel.Tests.Jobs
{
    // A pen2 (FIDL over the BLE byte channel): the virtual pen named "pen2 …" added to the app's device manager.
    public class Pen2Tests
    {
        /// <summary>
        /// Expected both as the device name and as the serial-number key under which calibrations
        /// are stored.
        /// </summary>
        private const string Pen2Name = "PicoPen pen2 Virtual";

        /// <summary>
        /// The optional version handler is subscribed before connecting, so a version message
        /// published during the connection is not missed.
        /// </summary>
        private static async Task<AppHarness> StartAndConnectPen2(Action<FidlVersionMessage> onVersion = null)
        {
            var app = new AppHarness();
            app.AcceptDataPolicy();
            app.Resolve<IDeviceManager>().AddVirtualDevice(new FakeDevice("pen2 Virtual"));
            if (onVersion != null) app.Resolve<IMessenger>().Subscribe(onVersion, false);
            await app.ConnectPen("pen2");
            return app;
        }

        [Fact]
        public async Task ConnectingToThePen2_CreatesAFidlDevice_AndPublishesItsVersion()
        {
            FidlVersionMessage version = null;
            using var app = await StartAndConnectPen2(m => version = m);

            var pen = Assert.IsType<FidlDevice>(app.Resolve<IDeviceManager>().CurrentDevice);
            Assert.Equal(Pen2Name, pen.Name);
            // The version message arrives asynchronously, so the test polls until the handler has
            // set it.
            WaitFor(() => version != null);
            Assert.Equal(new byte[] { 2, 1, 0, 7 }, new[] { version.Version.major, version.Version.minor, version.Version.patch, version.Version.revision });

            // commands sent at once are queued and all answered
            var versions = 0;
            // Counted with Interlocked because the handler may run off the test thread; only
            // messages after this subscription count.
            app.Resolve<IMessenger>().Subscribe<FidlVersionMessage>(m => Interlocked.Increment(ref versions), false);
            for (var i = 0; i < 3; i++) pen.SendFidlCommand(FidlCommand.GetVersion);
            WaitFor(() => versions == 3);

            // connecting another pen disconnects the pen2 and ends the threads that its connection started
            // (the virtual pen2's own middleware keeps running)
            var workers = MiddlewareWorkers();
            await app.ConnectPen("VirtualDevice0816");
            WaitFor(() => app.Resolve<IDeviceManager>().CurrentDevice is PhascopeDevice);
            WaitFor(() => MiddlewareWorkers() == workers - 1, "the pen2's middleware worker ended");
        }

        /// <summary>
        /// Lists this process's threads through Linux /proc. Thread names there are cut to 15
        /// characters, which is why the prefix "middleware work" is matched.
        /// </summary>
        private static int MiddlewareWorkers() => Directory.GetDirectories("/proc/self/task").Count(task =>
        {
            // A thread can exit between the directory listing and the read, so its IOException
            // counts as "not a worker".
            try { return File.ReadAllText(Path.Combine(task, "comm")).StartsWith("middleware work"); }
            catch (IOException) { return false; }
        });

        [Fact]
        public async Task CalibrationPage_ListsAndStoresThePen2sCalibrations_OnceForItsSerialNumber()
        {
            using var app = await StartAndConnectPen2();
            var menu = app.Menu;
            // The calibration entry only becomes usable after the pen has connected, so the test
            // waits for it.
            WaitFor(() => menu.MenuItems[3].CanExecute);

            menu.MenuItems[3].Command.Execute(null);
            var page = app.ViewModel<CalibrationPageViewModel>();
            WaitFor(() => page.Calibrations.Count == 2);
            // Order matters here: the page must list the pen's calibrations as Steel, then
            // Aluminium.
            Assert.Equal(new[] { "Steel", "Aluminium" }, page.Calibrations.Select(c => c.Name), StringComparer.Ordinal);
            var stored = app.Resolve<IDataManager>().GetCalibrationsForSerialNumber(Pen2Name);
            Assert.Equal(new[] { "Steel", "Aluminium" }, stored.Select(c => c.Name), StringComparer.Ordinal);
            // The stored ids follow the same order as the names, 1 and 2.
            Assert.Equal(new uint[] { 1, 2 }, stored.Select(c => c.CalibrationId));

            // Asked again, the pen's calibrations are known already and are not stored twice.
            menu.MenuItems[0].Command.Execute(null);
            menu.MenuItems[3].Command.Execute(null);
            var answered = false;
            app.Resolve<IMessenger>().Subscribe<FidlGetCalibrationsMessage>(_ => answered = true, false);
            // Both counts are read only after the second answer has arrived, so a duplicate store
            // would already be visible.
            WaitFor(() => answered);
            Assert.Equal(2, app.ViewModel<CalibrationPageViewModel>().Calibrations.Count);
            Assert.Equal(2, app.Resolve<IDataManager>().GetCalibrationsForSerialNumber(Pen2Name).Count());
        }
    }
}
