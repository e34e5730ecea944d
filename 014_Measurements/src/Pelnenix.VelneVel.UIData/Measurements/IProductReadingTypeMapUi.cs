/*
 * Contract for a product's reading-type map as the UI sees it: settable tolerance limits, unit and
 * display precision, the exchangeable reading types, and conversion of stored values into display
 * units and formatted strings.
 */
using System.Collections.Generic;
using Pelnenix.VelneVel.DataModel.Contract;

namespace Pelnenix.VelneVel.UIData.Measurements
{
    public interface IProductReadingTypeMapUi
    {
        int ID { get; }
        double ToleranceTopValue { get; set; }
        double ToleranceBottomValue { get; set; }
        double ToleranceMeanValue { get; }
        string UnitName { get; }

        bool AreTolerancesSet { get; }

        DisplayPrecisions DisplayPrecision { get; }

        string SelectedDisplayPrecision { get; set; }

        IEnumerable<string> AvailableDecimalPlaces { get; }

        ReadingTypeUi ReadingType { get; set; }
        IEnumerable<ReadingTypeUi> ReadingTypes { get; }


        /// <summary>
        /// If no precision is passed, the implementation chooses one.
        /// </summary>
        string ConvertToString(double value, DisplayPrecisions? displayPrecision = default);
        
        double ConvertToDisplayUnit(double value);
    }
}
