/*
 * Checks the single-value and block statistics, and the block comparison, against values worked
 * out by hand. Each expected number below can be traced from the input arrays.
 */
using System.Drawing;
using System.Linq;
using Pelnenix.VelneVel.Tools.Contract.Statistics;
using Xunit;

namespace VelneVel.Tests.Algos
{
    public class StatisticsTests
    {
        [Fact]
        public void StatistikEw_GivesMeanStdRangeAndCountsOutsideTolerance()
        {
            var stat = new StatistikEw();
            stat.SetTolGrenzen(3.0, 8.0);
            // The sum is 40, so the mean is 5. The squared deviations add up to 32, so the sample
            // variance is 32/7. The range is 9 - 2 = 7. Below 3 is only 2, and above 8 is only 9.
            foreach (var v in new[] { 2.0, 4, 4, 4, 5, 5, 7, 9 })
                stat.AddMw(v);

            Assert.Equal(8, stat.GetAnzahl());
            Assert.Equal(5.0, stat.GetMittelwert(), 9);
            Assert.Equal(32.0 / 7, stat.GetVarianz(), 9);
            Assert.Equal(System.Math.Sqrt(32.0 / 7), stat.GetStdAbw(), 9);
            Assert.Equal(7.0, stat.GetRange(), 9);
            Assert.Equal(1, stat.GetAnzahlKleiner());
            Assert.Equal(1, stat.GetAnzahlGroesser());

            // Taking 9 out leaves a sum of 31 over 7 values, and nothing above 8.
            stat.DeleteMw(9);
            Assert.Equal(31.0 / 7, stat.GetMittelwert(), 9);
            Assert.Equal(0, stat.GetAnzahlGroesser());
        }

        [Fact]
        public void StatistikEwBlk_GivesBlockStatisticsAndCpCpkForEachSpread()
        {
            var stat = new StatistikEwBlk();
            stat.SetTolGrenzen(3.0, 12.0);
            foreach (var block in new[] { new[] { 1.0, 2, 3 }, new[] { 3.0, 4, 5 }, new[] { 5.0, 6, 7 } })
            {
                foreach (var v in block)
                    stat.AddMw(v);
                stat.SetBlockabschluss();
            }

            // single values: mean 4, s = sqrt(30/8); block means 2, 4, 6: s = 2; each block s = 1, so sigma-hat = 1
            var blk = stat.GetBlkStatistik();
            Assert.Equal(4.0, blk.GetBlkMittelwert(), 9);
            Assert.Equal(2.0, blk.GetBlkStdAbw(), 9);
            Assert.Equal(1.0, blk.GetBlkSigmaDach(), 9);
            // Each block spans 2 (1 to 3, 3 to 5, 5 to 7). Only block mean 2 is below 3. Among the
            // single values, 1 and 2 are below 3, but 3 is not.
            Assert.Equal(2.0, blk.GetBlkRange(), 9);
            Assert.Equal(1, blk.GetBlkAnzahlKleiner());
            Assert.Equal(2, stat.GetEwStatistik().GetAnzahlKleiner());

            var sEw = System.Math.Sqrt(30.0 / 8);
            // The tolerance width is 12 - 3 = 9, so Cp = 9/(6s). Cpk takes the nearer limit,
            // min(12 - 4, 4 - 3) = 1, so Cpk = 1/(3s). With s = 2 this gives 0.75 and 1/6, and
            // with sigma-hat = 1 it gives 1.5 and 1/3.
            Assert.Equal(9.0 / (6 * sEw), stat.GetCp(STREUUNG_CP_CPK.S_EW), 9);
            Assert.Equal(1.0 / (3 * sEw), stat.GetCpk(STREUUNG_CP_CPK.S_EW), 9);
            Assert.Equal(0.75, stat.GetCp(STREUUNG_CP_CPK.S_BLK), 9);
            Assert.Equal(1.0 / 6, stat.GetCpk(STREUUNG_CP_CPK.S_BLK), 9);
            Assert.Equal(1.5, stat.GetCp(STREUUNG_CP_CPK.S_SIGMADACH), 9);
            Assert.Equal(1.0 / 3, stat.GetCpk(STREUUNG_CP_CPK.S_SIGMADACH), 9);
        }

        /// <summary>
        /// Block numbers start at 1, and each block is labelled with its number. AddFinish closes
        /// the input before CalcFDD runs.
        /// </summary>
        private static StatistikTests Fill(params double[][] blocks)
        {
            var tests = new StatistikTests();
            for (var b = 0; b < blocks.Length; b++)
                foreach (var v in blocks[b])
                    tests.AddValue(v, b + 1, "Block " + (b + 1));
            tests.AddFinish();
            return tests;
        }

        [Fact]
        public void StatistikTests_FindsShiftedBlockAndRejectsTooFewBlocks()
        {
            double[] a = { 10.0, 10.2, 9.8 }, b = { 10.1, 9.9, 10.0 }, c = { 9.9, 10.1, 10.0 }, shifted = { 12.0, 12.2, 11.8 };

            // The shifted block is given third, so its block number is 3.
            var significant = Fill(a, b, shifted, c);
            Assert.Equal(StatistikTests.FDD_CALC.OK, significant.CalcFDD(false, 0, 0));
            Assert.True(significant.Signifikant);
            var fdd = significant.m_FDDWerte;
            Assert.Equal(3, fdd.GetBlkNr(fdd.GetAnzahl() - 1));      // sorted by mean: the shifted block is last
            // The three unshifted blocks share one colour, and the shifted block gets another.
            var others = fdd.m_Colors.Take(3).Distinct().ToList();
            Assert.Single(others);
            Assert.NotEqual(others[0], fdd.m_Colors[3]);

            var homogeneous = Fill(a, b, c);
            Assert.Equal(StatistikTests.FDD_CALC.OK, homogeneous.CalcFDD(false, 0, 0));
            Assert.False(homogeneous.Signifikant);
            // When no block differs, every entry is Black.
            Assert.All(homogeneous.m_FDDWerte.m_Colors, col => Assert.Equal(Color.Black, col));

            // With two blocks the comparison returns LESS_BLOCKS instead of a result.
            Assert.Equal(StatistikTests.FDD_CALC.LESS_BLOCKS, Fill(a, shifted).CalcFDD(false, 0, 0));
        }
    }
}
