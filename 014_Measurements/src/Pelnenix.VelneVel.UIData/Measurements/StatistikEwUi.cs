/*
 * Display snapshot of a StatistikEw, formatted once in the constructor through the reading-type
 * map. Mittelwert and StdAbw are also kept as raw doubles, and the two counts are copied as
 * numbers.
 */
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.Tools.Contract.Statistics;
using Prism.Mvvm;

namespace Pelnenix.VelneVel.UIData.Measurements
{
    public class StatistikEwUi : BindableBase
    {
        public StatistikEwUi(StatistikEw statistik, IProductReadingTypeMapUi readingTypeMapUi)
        {
            // With a null map every property keeps its default of zero or null, and statistik is
            // not read.
            if (readingTypeMapUi != null)
            {
                Max = readingTypeMapUi.ConvertToString(statistik.GetMax());
                Min = readingTypeMapUi.ConvertToString(statistik.GetMin());
                // The raw double is kept alongside the formatted string, so callers can compute
                // with it without parsing.
                MittelwertValue = statistik.GetMittelwert();
                Mittelwert = readingTypeMapUi.ConvertToString(MittelwertValue);
                StdAbwValue = statistik.GetStdAbw();
                StdAbw = readingTypeMapUi.ConvertToString(StdAbwValue);
                UnitName = readingTypeMapUi.UnitName;
                AnzahlGroesserOtg = statistik.GetAnzahlGroesser();
                AnzahlKleinerUtg = statistik.GetAnzahlKleiner();
            }
        }

        public double MittelwertValue { get; }

        public double StdAbwValue { get; }

        public long AnzahlKleinerUtg { get; }

        public long AnzahlGroesserOtg { get; }

        public string UnitName { get; }

        public string StdAbw { get; }

        public string Mittelwert { get; }

        public string Min { get; }

        public string Max { get; }
    }
}
