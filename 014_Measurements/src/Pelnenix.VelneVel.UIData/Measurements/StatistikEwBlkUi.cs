/*
 * Snapshot of block statistics for display. It takes the StatistikEw out of the StatistikEwBlk,
 * formats its values through the reading-type map and stores the count of values and the count of
 * blocks. Everything is read once in the constructor and is not updated afterwards.
 */
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.Tools.Contract.Statistics;
using Prism.Mvvm;

namespace Pelnenix.VelneVel.UIData.Measurements
{
    public class StatistikEwBlkUi : BindableBase
    {
        public StatistikEwBlkUi(StatistikEwBlk statistik, IProductReadingTypeMapUi readingTypeMapUi)
        {
            // Without a map nothing is read: the strings and StatistikEw stay null, both counts
            // stay zero and statistik is never touched.
            if (readingTypeMapUi != null)
            {
                StatistikEw = statistik.GetEwStatistik();
                Max = readingTypeMapUi.ConvertToString(StatistikEw.GetMax());
                Min = readingTypeMapUi.ConvertToString(StatistikEw.GetMin());
                Mittelwert = readingTypeMapUi.ConvertToString(StatistikEw.GetMittelwert());
                StdAbw = readingTypeMapUi.ConvertToString(StatistikEw.GetStdAbw());
                UnitName = readingTypeMapUi.UnitName;
                AnzahlWerte = StatistikEw.GetAnzahl();
                // The block count comes from the block statistic, while every other value comes
                // from the StatistikEw.
                AnzahlBloecke = statistik.GetBlkStatistik().GetBlkAnzahl();
                VariationCoefficient = readingTypeMapUi.ConvertToString(StatistikEw.GetVarkoeff());
                Range = readingTypeMapUi.ConvertToString(StatistikEw.GetRange());
            }
        }

        public StatistikEw StatistikEw { get; }

        public long AnzahlBloecke { get; set; }

        public long AnzahlWerte { get; set; }

        public string UnitName { get; }

        public string StdAbw { get; }

        public string Mittelwert { get; }

        public string Min { get; }

        public string Max { get; }

        public string VariationCoefficient { get; }

        public string Range { get; }
    }
}
