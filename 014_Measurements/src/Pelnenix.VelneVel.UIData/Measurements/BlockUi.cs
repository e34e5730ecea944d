/*
 * Wraps one stored block of measurements for display and editing. On construction it copies the
 * block's fields and loads every measurement whose BlockId equals this block's ID, wrapping each
 * one through the child factory. Statistic and HistogramData are built lazily and cached.
 * UpdateStatistics clears both caches after loading, after each add or delete, and when the
 * messenger reports changed display settings or tolerance limits. AddMeasurement and
 * DeleteMeasurement change storage and the collection, then go through Refresh, which updates the
 * counters and asks the product to refresh its last readings. Save writes the edited fields back
 * and persists them, while Close only stamps the closing time on the entity.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Pelnenix.VelneVel.UIData.Base;
using Pelnenix.VelneVel.UIData.Measurements.Messages;
// ReSharper disable PossibleMultipleEnumeration

namespace Pelnenix.VelneVel.UIData.Measurements
{
    public class BlockUi : UiBase<Block>, IBlockUi, IHaveAPictureViewModel
    {
        private readonly IPersistenceService<Block> _blockPersistenceService;

        private readonly IChildUiFactory<MeasurementUi> _measurementUiFactory;

        private readonly IPersistenceService<Measurement> _measurementPersistenceService;

        private ObservableCollection<IMeasurementUi> _measurements;

        public IProductUi Product { get; }

        public BlockUi(Block block, IProductUi product, IPersistenceService<Block> blockPersistenceService,
            IChildUiFactory<MeasurementUi> measurementUiFactory,
            IPersistenceService<Measurement> measurementPersistenceService, IMessenger messenger)
        {
            Product = product;
            _blockPersistenceService = blockPersistenceService;
            _measurementUiFactory = measurementUiFactory;
            _measurementPersistenceService = measurementPersistenceService;

            // If no messenger is passed, the block never reacts to these two messages, and its
            // cached statistics are only cleared by its own loading, adding and deleting.
            messenger?.SubscribeWeak<ValueDisplaySettingsChangedMessage>(OnValueDisplaySettingsChanged, true);
            messenger?.SubscribeWeak<ToleranceLimitsChangedMessage>(OnToleranceLimitsChanged, true);

            // This runs after the services above are stored, because loading the measurements
            // needs the persistence service and the factory.
            UpdateFrom(block);
        }

        private void OnToleranceLimitsChanged(ToleranceLimitsChangedMessage obj)
        {
            UpdateStatistics();
        }

        private void OnValueDisplaySettingsChanged(ValueDisplaySettingsChangedMessage obj)
        {
            UpdateStatistics();
        }

        protected override void InnerUpdateFrom(Block entity)
        {
            // The collection is replaced rather than refilled, so bindings only see the new one
            // through the explicit Measurements notification that follows.
            _measurements =
                new ObservableCollection<IMeasurementUi>(_measurementPersistenceService.Query(m => m.BlockId == ID)
                    .Select(CreateMeasurementUi));
            RaisePropertyChanged(nameof(Measurements));
            IsEmpty = !_measurements.Any();
            MeasurementCount = _measurements.Count;
            // This is null when the block has no measurements.
            ActualMeasurement = Measurements.LastOrDefault();
            LotNumber = entity.LotNumber;
            LotSize = entity.LotSize;
            MissionNumber = entity.MissionNumber;
            Comment = entity.Comment;
            Picture = entity.Picture;
            TesterName = entity.TesterName;
            UpdateStatistics();
        }

        public string TesterName { get; set; }

        /// <summary>
        /// The query is lazy, so it reads the measurements as they are when the histogram
        /// enumerates it. Every measurement must hold a reading for the given map, or First throws.
        /// </summary>
        private IEnumerable<double> GetAllValues(IProductReadingTypeMapUi productReadingTypeMap)
        {
            return Measurements.Select(m => m.Readings.First(r => r.ProductReadingTypeMap.ID == productReadingTypeMap.ID).Value);
        }

        public IReadOnlyCollection<IMeasurementUi> Measurements => _measurements;

        private int? _lotNumber;

        public int? LotNumber
        {
            get => _lotNumber;
            set
            {
                _lotNumber = value;
                RaisePropertyChanged();
            }
        }

        private int _productId;

        public int ProductId
        {
            get => _productId;
            set => SetProperty(ref _productId, value);
        }

        private int? _lotSize;

        public int? LotSize
        {
            get => _lotSize;
            set
            {
                _lotSize = value;
                RaisePropertyChanged();
            }
        }

        private int? _missionNumber;

        public int? MissionNumber
        {
            get => _missionNumber;
            set
            {
                _missionNumber = value;
                RaisePropertyChanged();
            }
        }

        private string _comment;

        public string Comment
        {
            get => _comment;
            set => SetProperty(ref _comment, value);
        }


        byte[] _picture;

        public byte[] Picture
        {
            get => _picture;
            set
            {
                _picture = value;
                RaisePropertyChanged();
            }
        }

        private bool _isEmpty;

        public bool IsEmpty
        {
            get => _isEmpty;
            private set => SetProperty(ref _isEmpty, value);
        }

        public void Close()
        {
            Entity.ClosingTimestamp = DateTime.Now;
        }

        public DateTime CreationTimestamp => Entity.CreationTimestamp;

        private int _measurementCount;

        public int MeasurementCount
        {
            get => _measurementCount;
            private set => SetProperty(ref _measurementCount, value);
        }

        private StatistikEwUi _statistic;

        /// <summary>
        /// The value is computed on first read and cached. Setting it to null raises a change, and
        /// the next read rebuilds it from the current measurements.
        /// </summary>
        public StatistikEwUi Statistic
        {
            get
            {
                if (_statistic == null)
                {
                    _statistic = CalcStatistic();
                }

                return _statistic;
            }
            private set => SetProperty(ref _statistic, value);
        }

        /// <summary>
        /// Only the product's first reading-type map and each measurement's first reading feed the
        /// statistic. Tolerance limits are passed on only when that map has them set. ElementAt(0)
        /// throws if a measurement has no readings.
        /// </summary>
        private StatistikEwUi CalcStatistic()
        {
            var statistic = new Tools.Contract.Statistics.StatistikEw();
            var prProdRdngType = Product?.ProductReadingTypeMaps?.ElementAt(0);
            if (prProdRdngType != null && prProdRdngType.AreTolerancesSet)
            {
                statistic.SetTolGrenzen(prProdRdngType.ToleranceBottomValue, prProdRdngType.ToleranceTopValue);
            }

            foreach (var measurementVm in _measurements)
            {
                statistic.AddMw(measurementVm.Readings.ElementAt(0).Value);
            }

            return new StatistikEwUi(statistic, prProdRdngType);
        }

        private IMeasurementUi _actualMeasurement;

        public IMeasurementUi ActualMeasurement
        {
            get => _actualMeasurement;
            set => SetProperty(ref _actualMeasurement, value);
        }

        public IEnumerable<ReadingUi> AllReadings => Measurements?.SelectMany(x => x.Readings);

        public IEnumerable<DateTime> AllCreationDateTimes
        {
            get
            {
                if (Measurements == null)
                {
                    IEnumerable<DateTime> creationDateTimes = new List<DateTime>();
                    return creationDateTimes;
                }

                return Measurements.Select(x => x.CreatedAt);
            }
        }

        private HistogramData _histogramData;

        /// <summary>
        /// The histogram is cached like Statistic and is built from the values of the product's
        /// first reading-type map.
        /// </summary>
        public HistogramData HistogramData
        {
            get
            {
                if (_histogramData == null)
                {
                    var productReadingTypeMap = Product.FirstProductReadingTypeMap;
                    _histogramData = new HistogramData(GetAllValues(productReadingTypeMap), productReadingTypeMap);
                }

                return _histogramData;
            }
            private set => SetProperty(ref _histogramData, value);
        }

        /// <summary>
        /// This is the block's 1-based position within its product, for example index 0 shows as 1.
        /// </summary>
        public int Number => Product.GetIndexOf(this) + 1;

        private MeasurementUi CreateMeasurementUi(Measurement measurement)
        {
            return _measurementUiFactory.Create<Measurement, IBlockUi>(measurement, this);
        }

        public void DeleteMeasurement(IMeasurementUi measurement)
        {
            // Nothing happens unless the measurement was in this block's collection.
            if (_measurements.Remove(measurement))
            {
                // The readings are copied to a list first, so the loop does not enumerate a
                // collection that Delete may change.
                foreach (var reading in measurement.Readings.ToList())
                {
                    measurement.Delete(reading);
                }

                _measurementPersistenceService.Delete(measurement.Entity);

                // The last remaining measurement becomes the actual one, or null once the block is
                // empty.
                Refresh(Measurements.LastOrDefault());
            }
        }

        /// <summary>
        /// After every add or delete, this brings all derived state up to date.
        /// </summary>
        private void Refresh(IMeasurementUi actualMeasurement)
        {
            IsEmpty = !_measurements.Any();
            MeasurementCount = _measurements.Count;
            ActualMeasurement = actualMeasurement;
            // This raises the change even when the same measurement is set again, for example when
            // an existing one is overwritten in AddMeasurement.
            RaisePropertyChanged(nameof(ActualMeasurement));
            RaisePropertyChanged(nameof(AllReadings));
            RaisePropertyChanged(nameof(Number));
            UpdateStatistics();
            Product?.ActualizeLastReadings();
        }

        private void UpdateStatistics()
        {
            // The setters raise change notifications, so bound views re-read the getters, which
            // rebuild from current data.
            Statistic = null; // Reset cached statistics
            HistogramData = null;//Reset cached histogram
        }

        public void Save()
        {
            Entity.LotNumber = LotNumber;
            Entity.LotSize = LotSize;
            Entity.MissionNumber = MissionNumber;
            Entity.Comment = Comment;
            Entity.Picture = Picture;

            _blockPersistenceService.Save(Entity);
        }

        public int GetIndexOf(IMeasurementUi measurementUi)
        {
            return _measurements.IndexOf(measurementUi);
        }

        /// <summary>
        /// A negative index, which is the default of -1, appends a new measurement. Any other index
        /// overwrites the measurement at that position. In the overwrite path, sensorStateId and
        /// productReadingTypeMap are not used.
        /// </summary>
        public void AddMeasurement(int sensorStateId, double value, int groupIndex, double latitude, double longitude,
            IProductReadingTypeMapUi productReadingTypeMap, int index = -1)
        {
            try
            {
                IMeasurementUi measurement;
                if (index < 0)
                {
                    var measurementEntity = new Measurement()
                    {
                        BlockId = ID,
                        SensorStateId = sensorStateId,
                        Timestamp = DateTime.Now,
                        Latitude = latitude,
                        Longitude = longitude
                    };

                    // The entity is stored before its UI wrapper and first reading are created.
                    _measurementPersistenceService.Save(measurementEntity);

                    measurement = CreateMeasurementUi(measurementEntity);

                    measurement.AddReading(value, groupIndex, productReadingTypeMap);
                    _measurements.Add(measurement);
                }
                else
                {
                    // ElementAt throws for an index past the end, and that exception ends in the
                    // catch below.
                    measurement = _measurements.ElementAt(index);
                    measurement.CreatedAt = DateTime.Now;
                    measurement.Entity.Latitude = latitude;
                    measurement.Entity.Longitude = longitude;
                    measurement.Save();

                    // update actual value
                    measurement.ActualReading.Entity.Value = value;
                    // The group index is stored as the reading's State.
                    measurement.ActualReading.Entity.State = groupIndex;
                    measurement.UpdateReading(measurement.ActualReading.Entity);
                }

                Refresh(measurement);
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so the caller gets no error, and Refresh
                // is skipped.
                LogManager.TrackError(ex, "Error adding reading!", null);
            }
        }

        /// <summary>
        /// When there are no measurements this returns 1. Otherwise it returns the number of
        /// readings in the first measurement, for example 3 if measurement 0 holds three readings.
        /// </summary>
        public int ReadingsCount
        {
            get
            {
                if (_measurements.Count < 1)
                {
                    return 1;
                }
                else
                {
                    return _measurements[0].Readings.Count;
                }
            }
        }
    }
}
