/*
 * Bindable view model for one reading. It converts the stored value and tolerances to display
 * units through its reading-type map, builds the display strings and classifies the value as Ok,
 * OutOfTolerance or Error. When it is built from an entity with a messenger, it recomputes
 * everything from its current Entity whenever display settings or tolerance limits change.
 */
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.UIData.Base;
using Pelnenix.VelneVel.UIData.Measurements.Messages;
using Pelnenix.VelneVel.Tools.Contract;

namespace Pelnenix.VelneVel.UIData.Measurements
{
    public class ReadingUi : UiBase<Reading>
    {
        private IProductReadingTypeMapUi _productReadingTypeMap;
        private ReadingValueState _valueState;
        private double _toleranceTop;
        private double _toleranceBottom;
        private double _value;
        private string _displayValue;
        private string _displayValueWithUnit;
        private string _unitName;
        private int _index;
        /// <summary>
        /// Set only by the entity constructor; the map-only constructor leaves this null.
        /// </summary>
        public IMeasurementUi Measurement { get; }

        public ReadingUi(Reading reading, IMeasurementUi measurement, IMessenger messenger)
        {
            // Only this constructor subscribes, so a reading built from a map alone never
            // refreshes on these messages.
            messenger?.SubscribeWeak<ValueDisplaySettingsChangedMessage>(OnValueDisplaySettingsChanged, true);
            messenger?.SubscribeWeak<ToleranceLimitsChangedMessage>(OnToleranceLimitsChanged, true);

            Measurement = measurement;
            // The map is resolved through the measurement and must be set before UpdateFrom,
            // because InnerUpdateFrom dereferences it.
            ProductReadingTypeMap = measurement.GetReadingType(reading.ProductReadingTypeMapId);
            UpdateFrom(reading);
        }

        /// <summary>
        /// Entity and Measurement stay null until UpdateFrom is called, and ReadingState reads
        /// Entity.State, so UpdateFrom has to run first.
        /// </summary>
        public ReadingUi(IProductReadingTypeMapUi productReadingTypeMapUi)
        {
            ProductReadingTypeMap = productReadingTypeMapUi;
        }

        protected override void InnerUpdateFrom(Reading entity)
        {
            Value = _productReadingTypeMap.ConvertToDisplayUnit(entity.Value);
            ToleranceTop = _productReadingTypeMap.ConvertToDisplayUnit(entity.ToleranceTop);
            ToleranceBottom = _productReadingTypeMap.ConvertToDisplayUnit(entity.ToleranceBottom);
            // Formats the value that is already converted, so the string is in display units.
            DisplayValue = _productReadingTypeMap.ConvertToString(Value);
            UnitName = _productReadingTypeMap.UnitName;
            DisplayValueWithUnit = DisplayValue + " " + UnitName;

            // Tolerance checks run on the converted value.
            ValueState = GetValueState(_productReadingTypeMap, Value, entity.State);
            // ReadingState has no setter and is derived from Entity.State, so its change has to be
            // raised by hand.
            RaisePropertyChanged(nameof(ReadingState));
        }

        private void OnValueDisplaySettingsChanged(ValueDisplaySettingsChangedMessage obj)
        {
            // The message's map id is not compared, so every subscribed reading refreshes on any
            // such message.
            InnerUpdateFrom(Entity);
        }

        private void OnToleranceLimitsChanged(ToleranceLimitsChangedMessage obj)
        {
            InnerUpdateFrom(Entity);
        }

        public IProductReadingTypeMapUi ProductReadingTypeMap
        {
            get => _productReadingTypeMap;
            private set => SetProperty(ref _productReadingTypeMap, value);
        }

        public ReadingValueState ValueState
        {
            get => _valueState;
            set => SetProperty(ref _valueState, value);
        }

        public double ToleranceTop
        {
            get => _toleranceTop;
            set => SetProperty(ref _toleranceTop, value);
        }

        public double ToleranceBottom
        {
            get => _toleranceBottom;
            set => SetProperty(ref _toleranceBottom, value);
        }

        public double Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }

        public string DisplayValue
        {
            get => _displayValue;
            private set => SetProperty(ref _displayValue, value);
        }

        public string DisplayValueWithUnit
        {
            get => _displayValueWithUnit;
            private set => SetProperty(ref _displayValueWithUnit, value);
        }

        public string UnitName
        {
            get => _unitName;
            set => SetProperty(ref _unitName, value);
        }

        public string ReadingState
        {
            get
            {
                // States 0 and 1 map to the two short codes; any other state, including a negative
                // one, shows an empty string.
                switch (Entity.State)
                {
                    case 0:
                        return "Fe";
                    case 1:
                        return "NF";
                    default:
                        return "";
                }
            }
        }

        public string DeviceName { get; set; }

        /// <summary>
        /// A negative algos state takes priority over the tolerances and gives Error. Otherwise,
        /// when tolerances are set, a value strictly below the bottom or strictly above the top is
        /// OutOfTolerance, and the bounds themselves count as Ok. For example, with bottom 10 and
        /// top 20, both 9.9 and 20.1 are out, while 10 and 20 are Ok. Without tolerances, any value
        /// that is not an error is Ok.
        /// </summary>
        private static ReadingValueState GetValueState(IProductReadingTypeMapUi productReadingTypeMap, double value,
            int algosState)
        {
            // Default: all fine
            var valueState = ReadingValueState.Ok;
            // Check tolerances
            if (algosState < 0)
            {
                valueState = ReadingValueState.Error;
            }
            else if (productReadingTypeMap.AreTolerancesSet)
            {
                if (value < productReadingTypeMap.ToleranceBottomValue)
                    valueState = ReadingValueState.OutOfTolerance;
                if (value > productReadingTypeMap.ToleranceTopValue)
                    valueState = ReadingValueState.OutOfTolerance;
            }

            return valueState;
        }

        /// <summary>
        /// Formats Value with the given precision; a null precision is passed to the map unchanged.
        /// </summary>
        public string ConvertValueToString(DisplayPrecisions? displayPrecision)
        {
            return _productReadingTypeMap.ConvertToString(Value, displayPrecision);
        }

        public int Index
        {
            get => _index;
            set => SetProperty(ref _index, value);
        }
    }
}
