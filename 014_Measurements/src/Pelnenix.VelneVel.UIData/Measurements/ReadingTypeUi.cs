/*
 * Wraps a reading type for the UI, exposing its name as the unit label and converting values with
 * the entity's factor. ConvertToDisplayUnit multiplies and ConvertToSaveUnit divides, so a stored
 * 0.5 with factor 1000 shows as 500.
 */
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.UIData.Base;

namespace Pelnenix.VelneVel.UIData.Measurements
{
    public class ReadingTypeUi : UiBase<ReadingType>
    {
        private string _displayedUnitName;

        public ReadingTypeUi(ReadingType readingType)
        {
            UpdateFrom(readingType);
        }

        public string DisplayedUnitName
        {
            get => _displayedUnitName;
            private set => SetProperty(ref _displayedUnitName, value);
        }

        protected override void InnerUpdateFrom(ReadingType entity)
        {
            // A missing name shows as "unknown".
            DisplayedUnitName = entity.Name ?? "unknown";
        }

        public double ConvertToDisplayUnit(double value)
        {
            return value * Entity.FactorfromAlgosUnitToDisplayUnit;
        }

        public double ConvertToSaveUnit(double value)
        {
            // With a factor of 0 this gives infinity or NaN rather than throwing, as double
            // division does.
            return value / Entity.FactorfromAlgosUnitToDisplayUnit;
        }
    }
}
