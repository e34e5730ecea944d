using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using DisplayUnit;
using Pelnenix.VelneVel.Core.DataManager.ViewModels;
using Pelnenix.VelneVel.Core.Settings.ViewModels;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.UIData.Measurements;
using Prism.Services;
using VelneVel.Tests.App;
using static VelneVel.Tests.App.AppHarness;
using Xunit;

namespace VelneVel.Tests.Jobs
{
    /// <summary>
    /// Imports the text file that a local display unit server hands out into the data manager,
    /// driving only the app's menu and buttons.
    /// </summary>
    public class ImportTests
    {
        // Readings in micrometres, as the app keeps them; the unit is the one the application shows them in.
        private const string TwoBatches = @"# the display unit's two batches
batch Bracket
unit ThicknessMillimeter
blocksize 3
tolerance 80 120
block Left door
subblock
measurement 101
measurement 99
subblock
measurement 110
batch Frame
tolerance 50
block Top
subblock
measurement 75.5
";

        // Opens the data manager from the menu (a new page each time, listing what the database holds).
        private static ApplicationListPageViewModel OpenDataManager(AppHarness app)
        {
            // The menu is addressed by position, so the third item has to stay the data manager or
            // this opens another page.
            app.Menu.MenuItems[2].Command.Execute(null);
            return app.ViewModel<ApplicationListPageViewModel>();
        }

        /// <summary>
        /// The fifth control button is the import. It only starts the import, so callers poll for
        /// its result.
        /// </summary>
        private static void Import(ApplicationListPageViewModel list) => list.ControlButtons[4].Command.Execute(null);

        /// <summary>
        /// Counts every recorded dialog that carries the import error text. The list keeps growing,
        /// so callers compare against a count taken beforehand rather than against zero.
        /// </summary>
        private static int ImportErrors() => PageDialogService.Shown.Count(d => d.Contains(Pelnenix.VelneVel.Core.Properties.Resources.datamanager_import_error));

        /// <summary>
        /// Invariant culture and at most three decimals keep the expected strings independent of
        /// the machine's culture. For example, 0.101 becomes "0.101", 120 becomes "120" and NaN
        /// becomes "NaN".
        /// </summary>
        private static string Show(double value) => value.ToString("0.###", CultureInfo.InvariantCulture);

        // What the app shows of each application (name, block count, block size, unit, tolerances, then each block with its
        // readings), with the applications' ids.
        private static string[] Applications(AppHarness app, out int[] ids)
        {
            // Opening a new page on each call re-reads the database, which lets a polling loop see
            // the import land. Sorting by name makes the result comparable however the list is
            // ordered.
            var items = OpenDataManager(app).Items.OrderBy(i => i.Name).ToList();
            ids = items.Select(i => i.Id).ToArray();
            return items.Select(item =>
            {
                var product = app.Resolve<IProductUiProvider>().GetProductById(item.Id);
                var map = product.FirstProductReadingTypeMap;
                // Tolerances and readings come out in the application's unit. Bracket's 80 to 120
                // µm in mm shows as "0.08..0.12".
                return $"{item.Name} {item.BlockCount} {product.BlockSize} {map.UnitName} {Show(map.ToleranceBottomValue)}..{Show(map.ToleranceTopValue)}: " +
                       string.Join("; ", product.Blocks.Select(b => b.Comment + " [" +
                           string.Join(" ", b.Measurements.SelectMany(m => m.Readings).Select(r => Show(r.Value) + r.UnitName)) + "]"));
            }).ToArray();
        }

        [Fact]
        public void ImportCreatesTheDisplayUnitsBatchesAsApplications_AndAgainReplacesThem()
        {
            // The display unit is the stand-in on this machine.
            Environment.SetEnvironmentVariable("VELNEVEL_DISPLAY_UNIT", "127.0.0.1");
            // The file is removed at the end.
            var file = Path.GetTempFileName();
            File.WriteAllText(file, TwoBatches);
            using var app = new AppHarness();
            app.AcceptDataPolicy();
            // This is the baseline for the check that neither import shows an error.
            var errors = ImportErrors();

            // Worked from the file above. Bracket has 3 blocks of size 3 in mm, 80..120 µm gives
            // 0.08..0.12 mm, and 101, 99 and 110 µm give 0.101, 0.099 and 0.11 mm. Frame has no
            // unit or blocksize line, so it stays in µm with block size 0. Its single tolerance 50
            // leaves the top as NaN.
            var expected = new[]
            {
                "Bracket 3 3 mm 0.08..0.12: Left door []; Spot 0 [0.101mm 0.099mm]; Spot 1 [0.11mm]",
                "Frame 2 0 µm 50..NaN: Top []; Spot 0 [75.5µm]"
            };

            // The server serves the file until disposed, so both imports must run inside this
            // block.
            using (DisplayUnitServer.Start(file))
            {
                // With no earlier ids, the first round's disjointness check holds trivially.
                int[] imported = new int[0], ids = null;
                // Both rounds must show the same content. The second round must also carry only
                // new ids.
                foreach (var round in new[] { 1, 2 })
                {
                    // The import finishes in the background, hence the wait on the data manager's
                    // contents.
                    Import(OpenDataManager(app));
                    // the second import replaces the applications of the first
                    WaitFor(() => Applications(app, out ids).SequenceEqual(expected) && !ids.Intersect(imported).Any());

                    // Re-reading after the wait makes a failure report the actual list instead of
                    // a timeout.
                    Assert.Equal(expected, Applications(app, out ids));
                    Assert.Empty(ids.Intersect(imported));
                    // The next round checks its ids against these.
                    imported = ids;
                }
            }

            // Equal counts mean neither import showed the error dialog.
            Assert.Equal(errors, ImportErrors());
            File.Delete(file);
        }

        [Fact]
        public void ImportWithNoDisplayUnitListeningShowsTheImportError()
        {
            // No server is started in this test, so the import cannot connect to this address.
            Environment.SetEnvironmentVariable("VELNEVEL_DISPLAY_UNIT", "127.0.0.1");
            using var app = new AppHarness();
            app.AcceptDataPolicy();
            var errors = ImportErrors();

            Import(OpenDataManager(app));

            // The error dialog appears from the background import, so it is waited for.
            WaitFor(() => ImportErrors() == errors + 1);
            Assert.Equal(errors + 1, ImportErrors());
            // the channel that could not connect is finalized without taking the app down
            GC.Collect();
            // Waiting for finalizers makes them run inside this test, before the app is used
            // again.
            GC.WaitForPendingFinalizers();
            // The app still answers, and the failed import added nothing.
            Assert.Empty(OpenDataManager(app).Items);
        }
    }
}
