/*
 * Presents one product-to-reading-type link for editing. It holds the tolerance limits in both the
 * displayed unit and the stored unit, a display precision chosen by its localized label, and the
 * chosen reading type. Loading goes through InnerUpdateFrom, which sets the reading type before
 * the tolerances because every unit conversion goes through it. Editing a displayed limit
 * recomputes its stored-unit copy and the midpoint at once, and switching the reading type
 * re-derives the displayed limits from the stored-unit copies. SaveProperties writes the
 * stored-unit limits, the precision and the reading type ID back to the entity, saves it and
 * publishes change messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Statistics;
using Pelnenix.VelneVel.UIData.Base;
using Pelnenix.VelneVel.UIData.Measurements.Messages;
using Pelnenix.VelneVel.UiData;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.UIData.Measurements
{
    public class ProductReadingTypeMapUi : UiBase<ProductReadingTypeMap>, IProductReadingTypeMapUi
    {
        private readonly IReadingTypeUiRepository _readingTypeRepository;
        private readonly IPersistenceService<ProductReadingTypeMap> _productReadingTypeMapPersistenceService;
        private readonly IMessenger _messenger;
        /// <summary>
        /// Pairs each precision level with its localized label and is looked up both ways, so a
        /// label chosen through SelectedDisplayPrecision can be turned back into its level.
        /// </summary>
        private readonly FiDictionary<DisplayPrecisions, string> _dictDecimalPlaces;

        private DisplayPrecisions _displayPrecision;
        private DisplayPrecisions _exportPrecision;
        private double _toleranceTopValue;
        /// <summary>
        /// The top limit in the entity's storage unit; it stays fixed across a reading-type switch
        /// and is the value SaveProperties compares and writes.
        /// </summary>
        private double _toleranceTopValueInSavedUnit;
        private double _toleranceBottomValue;
        private double _toleranceBottomValueInSavedUnit;
        private double _toleranceMeanValue;
        private ReadingTypeUi _readingType;
        private string _unitName;

        public ProductReadingTypeMapUi(ProductReadingTypeMap productReadingTypeMap,
            IReadingTypeUiRepository readingTypeRepository, IPersistenceService<ProductReadingTypeMap> productReadingTypeMapPersistenceService, IMessenger messenger)
        {
            _readingTypeRepository = readingTypeRepository;
            _productReadingTypeMapPersistenceService = productReadingTypeMapPersistenceService;
            _messenger = messenger;

            _dictDecimalPlaces = new FiDictionary<DisplayPrecisions, string>();
            // The dictionary must be filled before UpdateFrom, because loading sets
            // SelectedDisplayPrecision, which looks the level up in it.
            InitDict();
            UpdateFrom(productReadingTypeMap);
        }

        private void InitDict()
        {
            _dictDecimalPlaces.Add(DisplayPrecisions.Low, Properties.Resources.batchaddoredit_act_low);
            _dictDecimalPlaces.Add(DisplayPrecisions.Medium, Properties.Resources.batchaddoredit_act_medium);
            _dictDecimalPlaces.Add(DisplayPrecisions.High, Properties.Resources.batchaddoredit_act_high);
        }

        public string SelectedDisplayPrecision
        {
            get => _dictDecimalPlaces.GetValueOrDefault(DisplayPrecision);
            set
            {
                // Only a real change updates DisplayPrecision, whose own setter raises its
                // notification, while this setter adds the notification for the label property.
                DisplayPrecisions tmp = _dictDecimalPlaces.GetKeyOrDefault(value);
                if (tmp != DisplayPrecision)
                {
                    DisplayPrecision = tmp;
                    RaisePropertyChanged(nameof(SelectedDisplayPrecision));
                }
            }
        }

        public DisplayPrecisions DisplayPrecision
        {
            get => _displayPrecision;
            private set => SetProperty(ref _displayPrecision, value);
        }

        public IEnumerable<string> AvailableDecimalPlaces
        {
            // The localized labels offered as the choices for SelectedDisplayPrecision.
            get => _dictDecimalPlaces.ValueList;
        }

        protected override void InnerUpdateFrom(ProductReadingTypeMap entity)
        {
            // The reading type is set first because ConvertToDisplayUnit and the tolerance setters
            // both call into it. Example: a stored top of 0.002 with factor 1000 displays as 2,
            // and the setter converts it back to 0.002 for ToleranceTopValueInSavedUnit.
            ReadingType = _readingTypeRepository.GetById(entity.ReadingTypeId);
            ToleranceTopValue = ConvertToDisplayUnit(entity.ToleranceTop);
            ToleranceBottomValue = ConvertToDisplayUnit(entity.ToleranceBottom);
            // The stored level is turned into its label and then back into a level through the
            // setter, so the level passes through the label lookup in both directions.
            SelectedDisplayPrecision = _dictDecimalPlaces.GetValueOrDefault(entity.DisplayPrecision);
        }

        public DisplayPrecisions ExportPrecision
        {
            get => _exportPrecision;
            set => SetProperty(ref _exportPrecision, value);
        }

        public double ToleranceTopValue
        {
            get => _toleranceTopValue;
            set
            {
                if (SetProperty(ref _toleranceTopValue, value))
                {
                    // Keeps the stored-unit copy and the midpoint in step with each display edit;
                    // for example, bottom 4 and top 6 give a mean of 5. A NaN limit makes the mean
                    // NaN and AreTolerancesSet false.
                    ToleranceTopValueInSavedUnit = ReadingType.ConvertToSaveUnit(_toleranceTopValue);
                    ToleranceMeanValue = (ToleranceBottomValue + ToleranceTopValue) / 2;
                    RaisePropertyChanged(nameof(AreTolerancesSet));
                }
            }
        }

        public double ToleranceTopValueInSavedUnit
        {
            get => _toleranceTopValueInSavedUnit;
            private set => SetProperty(ref _toleranceTopValueInSavedUnit, value);
        }

        public double ToleranceBottomValue
        {
            get => _toleranceBottomValue;
            set
            {
                if (SetProperty(ref _toleranceBottomValue, value))
                {
                    ToleranceBottomValueInSavedUnit = ReadingType.ConvertToSaveUnit(_toleranceBottomValue);
                    ToleranceMeanValue = (ToleranceBottomValue + ToleranceTopValue) / 2;
                    RaisePropertyChanged(nameof(AreTolerancesSet));
                }
            }
        }

        public double ToleranceBottomValueInSavedUnit
        {
            get => _toleranceBottomValueInSavedUnit;
            private set => SetProperty(ref _toleranceBottomValueInSavedUnit, value);
        }

        public double ToleranceMeanValue
        {
            get => _toleranceMeanValue;
            private set => SetProperty(ref _toleranceMeanValue, value);
        }

        public ReadingTypeUi ReadingType
        {
            get => _readingType;
            set
            {
                // A null reading type is ignored. On a real change the displayed limits are
                // recomputed from the stored-unit copies with the new factor, so the stored limits
                // stay the same: a stored 2 shows as 2000 under a factor of 1000.
                if (value != null && SetProperty(ref _readingType, value))
                {
                    ToleranceTopValue = _readingType.ConvertToDisplayUnit(ToleranceTopValueInSavedUnit);
                    ToleranceBottomValue = _readingType.ConvertToDisplayUnit(ToleranceBottomValueInSavedUnit);

                    UnitName = _readingType.DisplayedUnitName;
                }
            }
        }

        public string UnitName
        {
            get => _unitName;
            private set => SetProperty(ref _unitName, value);
        }

        public IEnumerable<ReadingTypeUi> ReadingTypes
        {
            // Builds a new list on every read from the repository's types that can replace the
            // current one.
            get => _readingTypeRepository.GetAllExchangable(ReadingType).ToList();
        }

        /// <summary>
        /// NaN marks an unset limit; both limits must be numbers for this to be true.
        /// </summary>
        public bool AreTolerancesSet => !Double.IsNaN(ToleranceTopValue) && !Double.IsNaN(ToleranceBottomValue);

        public string ConvertToString(double value, DisplayPrecisions? displayPrecision = null)
        {
            // Without an explicit precision the display precision is used; passing one, such as an
            // export precision, overrides it.
            if (displayPrecision == null)
            {
                displayPrecision = DisplayPrecision;
            }
            return DisplayFormatter.Format(value, (DisplayPrecisions) displayPrecision);
        }

        public void SaveProperties()
        {
            // Each field is written only if it differs, and the two flags decide which messages go
            // out after saving; the entity is saved even when nothing changed. Because NaN never
            // equals itself, a NaN limit is written and flagged on every call.
            bool toleranceLimitsChanged = false;
            bool displaySettingsChanged = false;
            if (Entity.ToleranceBottom != ToleranceBottomValueInSavedUnit)
            {
                Entity.ToleranceBottom = ToleranceBottomValueInSavedUnit;
                toleranceLimitsChanged = true;
            }
            if (Entity.ToleranceTop != ToleranceTopValueInSavedUnit)
            {
                Entity.ToleranceTop = ToleranceTopValueInSavedUnit;
                toleranceLimitsChanged = true;
            }
            DisplayPrecisions displayPrecision = DisplayPrecision;
            if (Entity.DisplayPrecision != displayPrecision)
            {
                Entity.DisplayPrecision = displayPrecision;
                displaySettingsChanged = true;
            }
            if (Entity.ReadingTypeId != ReadingType.ID)
            {
                Entity.ReadingTypeId = ReadingType.ID;
                displaySettingsChanged = true;
            }
            _productReadingTypeMapPersistenceService.Save(Entity);
            // Limit changes and display changes (precision or reading type) go out as separate
            // messages carrying this map's ID, both after Save.
            if (toleranceLimitsChanged)
            {
                _messenger.Publish(new ToleranceLimitsChangedMessage(ID));
            }
            if (displaySettingsChanged)
            {
                _messenger.Publish(new ValueDisplaySettingsChangedMessage(ID));
            }
        }

        public double ConvertToDisplayUnit(double value)
        {
            // Needs ReadingType to be set already; loading calls this before any tolerance has
            // been derived.
            return ReadingType.ConvertToDisplayUnit(value);
        }
    }
}
