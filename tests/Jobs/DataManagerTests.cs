/*
 * Works through the data manager pages of an AppHarness. It covers the application list with its
 * search, selection, export and cascading delete, the process statistics page, and a block list
 * with evaluation and delete. Each test builds and disposes its own harness and accepts the data
 * policy to get the menu. Most tests seed the harness with GenerateData, and the counts below
 * depend on it: two applications of two blocks, two measurements per block and one reading per
 * measurement. OpenBlocks is shared with ExportTests.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Pelnenix.VelneVel.Core.DataManager.ViewModels;
using Pelnenix.VelneVel.Core.Measurements.ViewModels;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.Core.Settings.ViewModels;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Prism.Services;
using VelneVel.Tests.App;
using static VelneVel.Tests.App.AppHarness;
using Xunit;

namespace VelneVel.Tests.Jobs
{
    public class DataManagerTests
    {
        [Fact]
        public void ApplicationListCountsSearchesAndDeletesTheSelectedWithTheirRows()
        {
            using var app = new AppHarness();
            var menu = app.AcceptDataPolicy();
            app.GenerateData();
            menu.MenuItems[2].Command.Execute(null);
            var list = app.ViewModel<ApplicationListPageViewModel>();
            Assert.Equal(new[] { (2, 4), (2, 4) }, list.Items.Select(i => (i.BlockCount, i.MeasurementCount)));
            // Ids are read now because a search replaces the list's items.
            int keep = list.Items[0].Id, drop = list.Items[1].Id;

            // Searching by the full name of the second application leaves only that one.
            list.SearchText = list.Items[1].Name;
            Assert.Equal(drop, Assert.Single(list.Items).Id);
            list.SearchText = "";
            list.ControlButtons[1].Command.Execute(null);
            // Select all marks every item and swaps the select-all button for deselect-all.
            Assert.True(list.Items.All(i => i.Selected) && list.ShowDeselectAll && !list.ShowSelectAll);
            list.ControlButtons[3].Command.Execute(null); // export: each selected application in turn
            // The export goes on after the command returns, so the log is polled for one opened
            // file per application.
            WaitFor(() => app.Log("Open file:").Count == 2, "both applications are exported");
            list.ControlButtons[2].Command.Execute(null);
            Assert.True(list.Items.All(i => !i.Selected) && !list.ShowDeselectAll);

            list.Items.Single(i => i.Id == drop).Selected = true;
            list.ControlButtons[0].Command.Execute(null); // the dialog is cancelled
            Assert.Equal(2, list.Items.Count);
            PageDialogService.Tap(Resources.ok);
            list.ControlButtons[0].Command.Execute(null);
            // With OK tapped ahead, the same delete goes through and only the kept application is
            // left.
            Assert.Equal(keep, Assert.Single(list.Items).Id);

            // The delete cascades: the two remaining blocks belong to the kept application, the
            // four measurements all sit in them, the readings drop to four and the dropped product
            // is gone.
            var blocks = app.Resolve<IPersistenceService<Block>>().Query().ToList();
            Assert.Equal(new[] { keep, keep }, blocks.Select(b => b.ProductId));
            var measurements = app.Resolve<IPersistenceService<Measurement>>().Query().ToList();
            Assert.True(measurements.Count == 4 && measurements.All(m => blocks.Any(b => b.ID == m.BlockId)));
            Assert.Equal(4, app.Resolve<IPersistenceService<Reading>>().Query().Count());
            Assert.Null(app.Resolve<IPersistenceService<Product>>().GetById(drop));

            // export: a PDF that describes the application (names longer than 26 characters are cut in PDF tables)
            list.Items[0].Selected = true;
            list.ControlButtons[3].Command.Execute(null);
            var text = ExportTests.ReadWhenWritten(Path.Combine(app.ExportFolder, Resources.measurement_act_export_default_file_name + ".pdf"), ExportTests.PdfText);
            Assert.Contains(Resources.pdf_export_application_description, text);
            // The test expects the first 22 characters of the name followed by three dots.
            Assert.Contains(list.Items[0].Name.Substring(0, 22) + "...", text);
        }

        // s = 10 and x = 100 (v = 10 %) within 80 … 125: log-normal Cp = ln(125/80) / (6 sqrt(ln 1.01)) = 0.75,
        // and the optimal process for these limits: mean 100, standard deviation 5.6; in the app's culture (DE).
        [Fact]
        public void ProcessStatisticsPageComputesFromTheEnteredValues()
        {
            using var app = new AppHarness();
            // The fifth menu item opens the process statistics page, whose fields take text
            // written with a decimal comma.
            app.AcceptDataPolicy().MenuItems[4].Command.Execute(null);
            var page = app.ViewModel<PelnenixProcessStatisticsPageViewModel>();
            page.X = "100";
            page.S = "10";
            page.LSL = "80";
            page.USL = "125";
            page.DoMathCommand.Execute(null);
            Assert.Equal(3, page.SList.Count);
            // The three result lines hold s with one decimal, Cp, and the optimal process, all
            // formatted with a decimal comma.
            Assert.Contains("(10,0)", page.SList[0]);
            Assert.Contains("Fertigungstoleranz: 0,75", page.SList[1]);
            Assert.EndsWith("Mittelwert : 100, Std-Abw: 5,6", page.SList[2]);

            page.V = "20";
            page.DoMathCommand.Execute(null);
            // A V of 20 contradicts s / x = 10 %: the s, x and v flags are cleared while both
            // limit flags stay set.
            Assert.False(page.SState || page.XState || page.VState);
            Assert.True(page.OgwState && page.UgwState);

            page.V = "no number";
            page.DoMathCommand.Execute(null);
            // A V that is not a number sets the three flags again.
            Assert.True(page.SState && page.XState && page.VState);

            // values that agree up to rounding: 0.3 / 3 is not exactly 0.1
            page.S = "0,3";
            page.X = "3";
            page.V = "10";
            page.DoMathCommand.Execute(null);
            Assert.True(page.SState && page.XState && page.VState);
        }

        // Opens the data manager and the blocks of the first application.
        internal static BlockListPageViewModel OpenBlocks(AppHarness app, MainMasterDetailPageViewModel menu)
        {
            menu.MenuItems[2].Command.Execute(null);
            var list = app.ViewModel<ApplicationListPageViewModel>();
            // The command takes the item itself, not an index.
            list.SelectApplicationCommand.Execute(list.Items[0]);
            return app.ViewModel<BlockListPageViewModel>();
        }

        [Fact]
        public void BlockListOpensEvaluatesAndDeletesBlocks()
        {
            using var app = new AppHarness();
            var menu = app.AcceptDataPolicy();
            app.GenerateData();
            var blocks = OpenBlocks(app, menu);
            var product = app.Resolve<IPersistenceService<Product>>().Query().First();
            Assert.Equal(product.Description, blocks.Title);
            // Blocks are numbered from 1 in the list, each holding two measurements.
            Assert.Equal(new[] { (1, 2), (2, 2) }, blocks.Items.Select(b => (b.Index, b.MeasurementCount)));
            blocks.SearchText = "2"; // the search finds blocks by number
            Assert.Equal(2, Assert.Single(blocks.Items).Index);
            blocks.SearchText = "B";
            // A letter matches no block number.
            Assert.Empty(blocks.Items);
            blocks.SearchText = null;

            blocks.SelectBlockCommand.Execute(blocks.Items[1]);
            var measurement = app.ViewModel<MeasurementPageViewModel>();
            // Selecting a block opens the measurement page with that block as its current one.
            Assert.Equal(blocks.Items[1].Id, measurement.Product.ActualBlock.ID);
            measurement.NavigateBackCommand.Execute();

            blocks = app.ViewModel<BlockListPageViewModel>();
            blocks.ControlButtons[1].Command.Execute(null);
            blocks.ControlButtons[3].Command.Execute(null);
            var evaluation = app.ViewModel<FinalEvaluationPageViewModel>();
            // Only readings of the measurements the evaluation holds are kept, so the four values
            // are those of both selected blocks.
            var values = app.Resolve<IPersistenceService<Reading>>().Query().ToList()
                .Where(r => evaluation.Measurements.Any(m => m.Entity.ID == r.MeasurementId)).Select(r => r.Value).ToList();
            Assert.Equal(4, values.Count);
            Assert.Equal(values.Average() * 0.001, evaluation.Statistic.StatistikEw.GetMittelwert(), 12); // shown in mm
            // Every value lands either in one histogram class or among the outside classes.
            Assert.Equal(4, evaluation.HistogramData.Classes.Concat(evaluation.HistogramData.OutsideClasses).Sum(c => c.Count));
            Assert.Equal(9, evaluation.ProcessStatisticItems.Count);
            Assert.StartsWith(Resources.blockstatistics_act_cp, evaluation.ProcessStatisticItems[7]);
            // the lower and upper limits, of the given tolerances and of the current process, in mm around the mean
            double Limit(int item) => double.Parse(evaluation.ProcessStatisticItems[item].Split(' ')[1]);
            // Limit parses the second space-separated word of an item. Items 1 and 2 form one pair
            // of limits and items 5 and 6 the other, and the mean must lie inside both.
            Assert.All(new[] { 1, 5 }, item => Assert.InRange(evaluation.Statistic.StatistikEw.GetMittelwert(), Limit(item), Limit(item + 1)));
            evaluation.NavigateBackCommand.Execute();

            blocks = app.ViewModel<BlockListPageViewModel>();
            var dropped = blocks.Items[0].Id;
            blocks.Items[0].Selected = true;
            PageDialogService.Tap(Resources.ok);
            blocks.ControlButtons[0].Command.Execute(null);
            // The remaining block keeps its index 2, so indices are not renumbered after a delete.
            Assert.Equal(2, Assert.Single(blocks.Items).Index);
            Assert.DoesNotContain(app.Resolve<IPersistenceService<Block>>().Query(), b => b.ID == dropped);
            // Deleting a block removes its measurements too.
            Assert.DoesNotContain(app.Resolve<IPersistenceService<Measurement>>().Query(), m => m.BlockId == dropped);
        }
    }
}
