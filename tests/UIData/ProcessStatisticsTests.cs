/*
 * Checks the process statistics evaluation and the quick calculator, which must agree on one known
 * case, and checks the calculator's messages for inconsistent or missing input. ProcessStatistic
 * works on statistics built from the application's blocks and takes the lower limit before the
 * upper one. DoMath takes s, x, v, the upper limit and the lower limit, with NaN marking an
 * unknown value. DoMath derives what is missing, and each result reports its messages and a state
 * flag per input.
 */
using System.Linq;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.UiData.PelnenixStatistics;
using Xunit;

namespace VelneVel.Tests.UIData
{
    public class ProcessStatisticsTests
    {
        // s = 10, x = 100 (v = 10 %), LSL 80, USL 125: log-normal Cp = ln(125/80) / (6 sqrt(ln 1.01)) = 0.7457,
        // and the limits a process with this v needs: 66.77 and 148.29.
        [Fact]
        public void CalculatorAndFinalEvaluationAgreeOnKnownCp()
        {
            using var app = new UiDataApp();
            var id = app.NewApplication();
            var product = app.Open(id);
            // 90 and 110 µm give a mean of 100 µm, so the limits 0.080 and 0.125 mm correspond to
            // 80 and 125.
            foreach (var value in new[] { 90.0, 110.0 })
                product.AddMeasurement(value, 0, double.NaN, double.NaN, product.FirstProductReadingTypeMap, UiDataApp.Pen);
            var evaluation = new ProcessStatistic(product.GenerateStatisticProductWithBlocks(product.Blocks.Select(b => b.ID).ToList()));
            evaluation.Calculate(0.080, 0.125);
            Assert.Equal(0.7457, evaluation.Cp, 4);
            Assert.Equal((66.77, 148.29), (System.Math.Round(evaluation.Ugw, 2), System.Math.Round(evaluation.Ogw, 2)));

            var result = PelnenixProcessStatistics.DoMath(10, 100, double.NaN, 125, 80);
            var messages = result.GetMessages();
            Assert.Equal(3, messages.Count);
            // v was not given, so it is derived as s / x = 10 / 100 = 10 %.
            Assert.Contains("(10.0)", messages[0]);
            Assert.Contains("Fertigungstoleranz: 0.75", messages[1]);
            Assert.Contains("Mittelwert : 100, Std-Abw: 5.6", messages[2]);
            Assert.True(result.SState && result.XState && result.VState && result.OGWState && result.UGWState);

            // With only x and v known, the single message gives the needed limits, 66.77 and
            // 148.29 rounded to whole numbers.
            Assert.Equal(new[] { "Benötigte 67 und 148 [%]" }, PelnenixProcessStatistics.DoMath(double.NaN, 100, 10, double.NaN, double.NaN).GetMessages());
        }

        [Fact]
        public void CalculatorRejectsInconsistentInput()
        {
            // s 10 and x 100 imply v = 10 %, which contradicts the v of 20 given, so all three
            // inputs are flagged false.
            var contradiction = PelnenixProcessStatistics.DoMath(10, 100, 20, double.NaN, double.NaN);
            Assert.Equal(new[] { "s, v und x widersprechen sich." }, contradiction.GetMessages());
            Assert.False(contradiction.SState || contradiction.XState || contradiction.VState);

            // s 30 against the same limits gives a last message different from the known case's.
            Assert.EndsWith("5-Fache des Messgerätes sein", PelnenixProcessStatistics.DoMath(30, 100, double.NaN, 125, 80).GetMessages().Last());
            // The limits are passed swapped, 80 as upper and 125 as lower, so the only message
            // reports the contradiction.
            Assert.Equal(new[] { "OSG und USG widersprechen sich." }, PelnenixProcessStatistics.DoMath(double.NaN, double.NaN, 10, 80, 125).GetMessages());

            // With every input unknown, nothing can be derived and every state stays false.
            var nothing = PelnenixProcessStatistics.DoMath(double.NaN, double.NaN, double.NaN, double.NaN, double.NaN);
            Assert.Equal(new[] { "Nicht genügend Parameter für eine Berechnung vorhanden" }, nothing.GetMessages());
            Assert.False(nothing.OGWState || nothing.UGWState || nothing.SState);
        }
    }
}
