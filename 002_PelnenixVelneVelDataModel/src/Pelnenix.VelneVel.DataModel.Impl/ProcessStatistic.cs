using System;
using System.Linq;
using Pelnenix.VelneVel.DataModel.Contract;

namespace Pelnenix.VelneVel.DataModel.Impl
{
    /// <summary>
    /// Hat die eigentlichen Statistikwerte der Membershipgruppe einer Produktgruppe:
    /// </summary>
    public class ProcessStatistic
    {
        #region Attributes
        private readonly StatisticProductWithBlocks _statisticProductWithBlocks;
        #endregion

        #region Constructors
        public ProcessStatistic(StatisticProductWithBlocks statisticProductWithBlocks)
        {
            _statisticProductWithBlocks = statisticProductWithBlocks;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Kleinster Wert der Messergebnisse.
        /// Wert: X-( k * s) bzw. X * (1/(s^k)) = X/(s^k)
        /// </summary>
        public double Ugw { get; private set; }

        /// <summary>
        /// Größter Wert der Messergebnisse.
        /// Wert: X + (k * s) bzw. X * (s^k)
        /// </summary>
        public double Ogw { get; private set; }

        /// <summary>
        /// Hat nur einen End Wert, wenn Upper- und Lowererror gesetzt wurden
        /// </summary>
        public double Cp { get; private set; }

        /// <summary>
        /// Hat nur einen End Wert, wenn Upper- und Lowererror gesetzt wurden
        /// </summary>
        public double Sp { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Only measurements with exactly one reading whose State is zero or above count. All three
        /// passes below must use this same filter, so that anzahl, avg and deviation describe the
        /// same set of values.
        /// </summary>
        public void Calculate(double lowerBoarder, double upperBoarder)
        {
            var anzahl = 0;
            var minwert = double.NaN;
            var maxwert = double.NaN;
            var deviation = 0.0;
            var avg = 0.0;

            // NegativeInfinity marks "not computed". All four results keep it when no usable
            // reading exists. Cp and Sp also keep it when a border is NaN or the lower border is
            // zero.
            Cp = Sp = Ogw = Ugw = double.NegativeInfinity;

            if (_statisticProductWithBlocks?.Blocks == null)
            {
                return;
            }

            // Prüfmittelgruppen betreten
            foreach (var block in _statisticProductWithBlocks.Blocks)
            {
                if (block.Measurements == null)
                {
                    continue;
                }

                // Prüfmittel betreten
                foreach (var measurement in block.Measurements)
                {
                    if (measurement.Readings == null || measurement.Readings.Count() != 1)
                    {
                        // Minimal ein und Maximal ein Endmesswert darf vorhanden sein,
                        // ansonsten ignorieren wir das Prüfmittel.
                        continue;
                    }

                    var reading = measurement.Readings.ElementAt(0);

                    var val = reading.Value;

                    // A negative State excludes the reading from every statistic.
                    if (reading.State < 0)
                    {
                        continue;
                    }

                    anzahl++;
                    avg = avg + val;
                    if ((double.IsNaN(minwert)) || (val < minwert))
                    {
                        minwert = val;
                    }

                    if ((double.IsNaN(maxwert)) || (val > maxwert))
                    {
                        maxwert = val;
                    }
                }
            }

            // Mean over all usable readings, e.g. 2, 4, 6 gives 4. Both deviation branches below
            // measure spread around this overall mean.
            if (anzahl > 0)
                avg /= anzahl;

            // Standardabweichung wiederum in Abhängigkeit...
            if (_statisticProductWithBlocks.Product.BlockSize == 0)
            {
                // von der Anzahl der Prüfingsgruppen...

                // Prüfmittelgruppen betreten
                foreach (var block in _statisticProductWithBlocks.Blocks)
                {
                    if (block.Measurements == null)
                    {
                        continue;
                    }

                    // Prüfmittel betreten
                    foreach (var measurement in block.Measurements)
                    {
                        if (measurement.Readings == null || measurement.Readings.Count() != 1)
                        {
                            // Minimal ein und Maximal ein Endmesswert darf vorhanden sein,
                            // ansonsten ignorieren wir das Prüfmittel.
                            continue;
                        }

                        var reading = measurement.Readings.ElementAt(0);

                        if (reading.State < 0)
                        {
                            continue;
                        }

                        var val = reading.Value;
                        deviation += (val - avg) * (val - avg);
                    }
                }

                if (anzahl > 0)
                {
                    // Population deviation, divided by n rather than n-1: 2, 4, 6 around 4 gives
                    // sqrt(8/3) ≈ 1.63.
                    deviation = Math.Sqrt(deviation / anzahl);
                }
            }
            else
            {
                // als von der Stichprobengröße!
                var anzMembershipGruppen = 0;

                // Prüfmittelgruppen betreten
                foreach (var block in _statisticProductWithBlocks.Blocks)
                {
                    if (block.Measurements == null)
                    {
                        continue;
                    }

                    // Mean of one block. Blocks without any usable reading are left out of
                    // anzMembershipGruppen.
                    var createValue = 0.0;
                    var createValueCount = 0;
                    // Prüfmittel betreten
                    foreach (var measurement in block.Measurements)
                    {
                        if (measurement.Readings == null || measurement.Readings.Count() != 1)
                        {
                            // Minimal ein und Maximal ein Endmesswert darf vorhanden sein,
                            // ansonsten ignorieren wir das Prüfmittel.
                            continue;
                        }

                        var reading = measurement.Readings.ElementAt(0);

                        if (reading.State < 0)
                        {
                            continue;
                        }

                        createValue += reading.Value;
                        createValueCount++;
                    }

                    if (createValueCount > 0)
                    {
                        createValue /= createValueCount;
                        // Block means are compared with the overall mean, not with the mean of
                        // block means. Blocks {2,4} and {6}: overall mean 4, block means 3 and 6,
                        // deviation sqrt((1+4)/2) ≈ 1.58.
                        deviation += (createValue - avg) * (createValue - avg);
                        anzMembershipGruppen++;
                    }
                }

                if (anzMembershipGruppen > 0)
                {
                    deviation = Math.Sqrt(deviation / anzMembershipGruppen);
                }
            }

            // Nur wenn es Daten gibt, das entsprechende Ergebnis berechnen
            if (anzahl > 0)
            {
                // Called only when anzahl > 0, but average may still be zero.
                Calculate(deviation, avg, lowerBoarder, upperBoarder);
            }
        }

        /// <summary>
        /// Log-normal model. v is the ratio of deviation to mean, b the log-scale spread, m the
        /// median. Average 10 and deviation 2 give v = 0.2, b = sqrt(ln 1.04) ≈ 0.198 and m =
        /// 10/sqrt(1.04) ≈ 9.81.
        /// </summary>
        private void Calculate(double deviation, double average, double lowerBoarder, double upperBoarder)
        {
            var v = deviation / average;
            var b = Math.Sqrt(Math.Log(1 + v * v));
            var m = average / Math.Sqrt(1 + v * v);

            // sqrt(r) equals e^(4b), so the limits are m divided and multiplied by e^(4b). With b
            // ≈ 0.198 this gives ≈ 2.21, so Ugw ≈ 4.44 and Ogw ≈ 21.65.
            var r = Math.Exp(8 * b);
            Ugw = m / Math.Sqrt(r);
            Ogw = m * Math.Sqrt(r);

            // h is the ratio of the borders, hence the non-zero lower border. A ratio of zero or
            // below makes Math.Log return negative infinity or NaN.
            if (!double.IsNaN(lowerBoarder) && !double.IsNaN(upperBoarder) && Math.Abs(lowerBoarder) > double.Epsilon)
            {
                var h = upperBoarder / lowerBoarder;
                // Half the log-width of the tolerance, in units of b. Borders 5 and 20 with b ≈
                // 0.198 give ln 4 / 0.396 ≈ 3.50, so Cp ≈ 1.17.
                var hwerteg = 1.0 / (2.0 * b) * Math.Log(h);
                Cp = hwerteg / 3.0;
                // For hwerteg 3.50 this is exp(3.90012 − 2.471 − 5.141) ≈ exp(−3.71) ≈ 0.024. For
                // positive hwerteg, Sp falls as hwerteg grows.
                Sp = Math.Exp(3.90012 + -0.70573 * hwerteg + -0.41946 * hwerteg * hwerteg);
            }
        }
        #endregion
    }
}
