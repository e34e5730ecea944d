/*
 * Tests of the UI data layer through UiDataApp: an application is created, opened, measured into
 * and reopened with Open(id) to check what was persisted. Measure feeds values in micrometres to
 * the product's first reading type, while results read back in mm. For example, 10 becomes 0.010
 * and a mean of 20 µm becomes 0.02. SetTolerances mirrors saving the edit page, and its changes
 * apply to the readings already shown as well as to later ones. The tests cover block statistics,
 * reading states against the tolerances, and re-measuring an edited measurement.
 */
using System.Linq;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.Tools.Contract.Statistics;
using Pelnenix.VelneVel.UIData.Measurements;
using Xunit;

namespace VelneVel.Tests.UIData
{
    public class MeasurementUiTests
    {
        private static void Measure(IProductUi product, int groupIndex, params double[] micrometers)
        {
            foreach (var value in micrometers)
                product.AddMeasurement(value, groupIndex, double.NaN, double.NaN, product.FirstProductReadingTypeMap, UiDataApp.Pen);
        }

        // EditApplicationPage: tolerances and decimals in the displayed unit (mm), then Save.
        private static void SetTolerances(IProductUi product, double bottom, double top, int blockSize = 0)
        {
            var map = product.FirstProductReadingTypeMap;
            map.ToleranceBottomValue = bottom;
            map.ToleranceTopValue = top;
            // The last of the available decimal places is selected, so values are shown with three
            // decimals, as in "0.010".
            map.SelectedDisplayPrecision = map.AvailableDecimalPlaces.Last();
            product.BlockSize = blockSize;
            ((ProductUi)product).SaveProperties();
        }

        [Fact]
        public void BlockStatisticsFollowMeasurementsAddedAndRemoved()
        {
            using var app = new UiDataApp();
            var id = app.NewApplication();
            var product = app.Open(id);
            // The tolerance band is 0.015–0.025 mm.
            SetTolerances(product, 0.015, 0.025);
            // The three values become 0.010, 0.020 and 0.030 mm.
            Measure(product, 0, 10, 20, 30);

            var block = product.ActualBlock;
            var stat = block.Statistic;
            Assert.Equal(3, block.MeasurementCount);
            Assert.Equal(0.02, stat.MittelwertValue, 9);
            // The sample standard deviation is √((0.01² + 0 + 0.01²) / 2) = 0.01 mm.
            Assert.Equal(0.01, stat.StdAbwValue, 9);
            // 0.010 lies below the lower limit and 0.030 above the upper limit, one value each.
            Assert.Equal((1L, 1L), (stat.AnzahlKleinerUtg, stat.AnzahlGroesserOtg));
            Assert.Equal(("0.010", "0.030", "mm"), (stat.Min, stat.Max, stat.UnitName));

            block.DeleteMeasurement(block.Measurements.First());
            // Deleting the first value (0.010) leaves 0.020 and 0.030, whose mean is 0.025 and of
            // which none lies below the lower limit.
            Assert.Equal(0.025, block.Statistic.MittelwertValue, 9);
            Assert.Equal(0L, block.Statistic.AnzahlKleinerUtg);
            // The remaining measurements are renumbered from 1.
            Assert.Equal(new[] { 1, 2 }, block.Measurements.Select(m => m.Number));

            // a fixed block size opens the next block; the reopened application sees the same data
            SetTolerances(product, 0.015, 0.025, blockSize: 2);
            // With a block size of 2, the first block is already full, so 40 and 50 go into a new
            // block.
            Measure(product, 0, 40, 50);
            product = app.Open(id);
            Assert.Equal(new[] { 2, 2 }, product.Blocks.Select(b => b.MeasurementCount));
            // The block means are (20+30)/2 = 25 µm and (40+50)/2 = 45 µm.
            Assert.Equal(new[] { 0.025, 0.045 }, product.BlockMeanValues.Select(v => System.Math.Round(v.Value, 9)));
            Assert.Equal(0.045, product.ActualBlock.Statistic.MittelwertValue, 9);

            // An overall statistic is built by hand from the stored readings, closing a block
            // after each block's values.
            var blocks = new StatistikEwBlk();
            foreach (var b in product.Blocks)
            {
                foreach (var m in b.Measurements) blocks.AddMw(m.Readings.First().Value);
                blocks.SetBlockabschluss();
            }
            var all = new StatistikEwBlkUi(blocks, product.FirstProductReadingTypeMap);
            Assert.Equal((2L, 4L), (all.AnzahlBloecke, all.AnzahlWerte));
            // For 20, 30, 40 and 50 µm: the mean is 35, the minimum 20, the maximum 50 and the
            // range 30, shown in mm.
            Assert.Equal(("0.035", "0.020", "0.050", "0.030"), (all.Mittelwert, all.Min, all.Max, all.Range));
        }

        [Fact]
        public void ReadingStateFollowsTheApplicationsTolerances()
        {
            using var app = new UiDataApp();
            var id = app.NewApplication();
            var product = app.Open(id);
            // Measured into group 0 without tolerances, the reading is Ok.
            Measure(product, 0, 10);
            // A group index of −1 makes the reading an Error, whatever its value.
            Measure(product, -1, 20);
            var readings = product.ActualBlock.Measurements.Select(m => m.ActualReading).ToList();
            Assert.Equal(new[] { ReadingValueState.Ok, ReadingValueState.Error }, readings.Select(r => r.ValueState));

            SetTolerances(product, 0.015, 0.025);   // the shown readings are re-judged at once
            Measure(product, 1, 20, 30);
            var states = product.ActualBlock.Measurements.Select(m => m.ActualReading.ValueState);
            // Against 0.015–0.025: 0.010 is now out of tolerance, the Error reading stays Error,
            // 0.020 is Ok and 0.030 is out of tolerance.
            var expected = new[] { ReadingValueState.OutOfTolerance, ReadingValueState.Error, ReadingValueState.Ok, ReadingValueState.OutOfTolerance };
            Assert.Equal(expected, states);

            var reopened = app.Open(id).ActualBlock.Measurements.Select(m => m.ActualReading).ToList();
            Assert.Equal(expected, reopened.Select(r => r.ValueState));
            Assert.Equal(("0.030 mm", "NF"), (reopened[3].DisplayValueWithUnit, reopened[3].ReadingState));
            // The reopened reading carries the application's tolerance limits itself.
            Assert.Equal(0.025, reopened[3].ToleranceTop, 9);
            Assert.Equal(0.015, reopened[3].ToleranceBottom, 9);
        }

        [Fact]
        public void EditedMeasurementIsSavedAndRemeasured()
        {
            using var app = new UiDataApp();
            var id = app.NewApplication();
            var product = app.Open(id);
            Measure(product, 0, 10, 20, 30);

            // EditMeasurementValuePage: comment and photo, then a new value for the same measurement
            var measurement = (MeasurementUi)product.ActualBlock.Measurements.ElementAt(1);
            measurement.Comment = "scratch";
            measurement.Picture = new byte[] { 1, 2 };
            // Save persists the comment and picture before the value is remeasured.
            measurement.Save();
            // The trailing 1 points at the edited measurement, the second one. The new value
            // replaces that measurement's reading instead of adding a fourth measurement.
            product.AddMeasurement(25, 1, double.NaN, double.NaN, product.FirstProductReadingTypeMap, UiDataApp.Pen, 1);
            Assert.Same(measurement, product.ActualBlock.ActualMeasurement);
            Assert.Equal(0.025, measurement.ActualReading.Value, 9);

            var again = app.Open(id).ActualBlock.Measurements;
            Assert.Equal(3, again.Count);
            var edited = again.ElementAt(1);
            Assert.Equal((2, "scratch", 2), (edited.Number, edited.Comment, edited.Picture.Length));
            Assert.Equal(0.025, edited.ActualReading.Value, 9);
            // The old reading is gone rather than kept beside the new one, which the total of
            // three stored readings confirms.
            Assert.Single(edited.Readings);
            Assert.Equal(3, app.Resolve<IPersistenceService<Reading>>().Query().Count());
        }
    }
}
