// MeasurementUi: one measurement of a block with its readings (missing in the first commit; written from its callers).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.UIData.Base;

namespace Pelnenix.VelneVel.UIData.Measurements
{
    /// <summary>
    /// Wraps a stored Measurement for the UI and keeps its readings in an observable list that
    /// stays in step with the reading store. Additions and deletions go to the store and to the
    /// list together, and Save writes the edited fields back to the entity.
    /// </summary>
    public class MeasurementUi : UiBase<Measurement>, IMeasurementUi, IHaveAPictureViewModel
    {
        private readonly IPersistenceService<Measurement> _measurementPersistenceService;

        private readonly IPersistenceService<Reading> _readingPersistenceService;

        private readonly IMessenger _messenger;

        private ObservableCollection<ReadingUi> _readings;

        public IBlockUi Block { get; }

        public MeasurementUi(Measurement measurement, IBlockUi block,
            IPersistenceService<Measurement> measurementPersistenceService,
            IPersistenceService<Reading> readingPersistenceService, IMessenger messenger)
        {
            Block = block;
            _measurementPersistenceService = measurementPersistenceService;
            _readingPersistenceService = readingPersistenceService;
            _messenger = messenger;

            UpdateFrom(measurement);
        }

        protected override void InnerUpdateFrom(Measurement entity)
        {
            // The list is rebuilt from the store by replacing the collection rather than clearing
            // it, so Readings has to be announced again. The query filters on ID, so ID must
            // already be set when this runs.
            _readings = new ObservableCollection<ReadingUi>(_readingPersistenceService
                .Query(r => r.MeasurementId == ID)
                .Select(r => new ReadingUi(r, this, _messenger)));
            RaisePropertyChanged(nameof(Readings));
            // The last reading the query returns becomes the actual one, or null when there are
            // none.
            ActualReading = _readings.LastOrDefault();
            CreatedAt = entity.Timestamp;
            Comment = entity.Comment;
            Picture = entity.Picture;
        }

        /// <summary>
        /// Exposed read-only, so that changes go through AddReading and Delete and the store stays
        /// in step with the list.
        /// </summary>
        public IReadOnlyCollection<ReadingUi> Readings => _readings;

        private ReadingUi _actualReading;

        public ReadingUi ActualReading
        {
            get => _actualReading;
            private set => SetProperty(ref _actualReading, value);
        }

        private DateTime _createdAt;

        public DateTime CreatedAt
        {
            get => _createdAt;
            set => SetProperty(ref _createdAt, value);
        }

        private string _comment;

        public string Comment
        {
            get => _comment;
            set => SetProperty(ref _comment, value);
        }

        private byte[] _picture;

        public byte[] Picture
        {
            get => _picture;
            set => SetProperty(ref _picture, value);
        }

        /// <summary>
        /// A one-based position: index 0 in the block gives Number 1.
        /// </summary>
        public int Number => Block.GetIndexOf(this) + 1;

        public IProductReadingTypeMapUi GetReadingType(int productReadingTypeMapId)
        {
            return Block.Product.GetReadingType(productReadingTypeMapId);
        }

        public void AddReading(double value, int groupIndex, IProductReadingTypeMapUi productReadingTypeMap)
        {
            // The group index is stored as State. The tolerance limits are copied from the map at
            // this moment, converted to the reading type's save unit.
            var reading = new Reading
            {
                MeasurementId = ID,
                ProductReadingTypeMapId = productReadingTypeMap.ID,
                Value = value,
                State = groupIndex,
                ToleranceTop = productReadingTypeMap.ReadingType.ConvertToSaveUnit(productReadingTypeMap.ToleranceTopValue),
                ToleranceBottom = productReadingTypeMap.ReadingType.ConvertToSaveUnit(productReadingTypeMap.ToleranceBottomValue)
            };
            // The reading is saved first, then wrapped, added to the list and made the actual
            // reading.
            _readingPersistenceService.Save(reading);

            var readingUi = new ReadingUi(reading, this, _messenger);
            _readings.Add(readingUi);
            ActualReading = readingUi;
        }

        public void UpdateReading(Reading reading)
        {
            _readingPersistenceService.Save(reading);
            // First throws InvalidOperationException if no listed reading has this ID. The store
            // has already been written by then.
            _readings.First(r => r.ID == reading.ID).UpdateFrom(reading);
        }

        public void Delete(ReadingUi reading)
        {
            // Only a reading found in the list is deleted from the store. ActualReading then falls
            // back to the last one remaining, or to null.
            if (_readings.Remove(reading))
            {
                _readingPersistenceService.Delete(reading.Entity);
                ActualReading = _readings.LastOrDefault();
            }
        }

        /// <summary>
        /// Setting the properties alone changes nothing in the store. They are copied into the
        /// entity here before it is saved.
        /// </summary>
        public void Save()
        {
            Entity.Timestamp = CreatedAt;
            Entity.Comment = Comment;
            Entity.Picture = Picture;

            _measurementPersistenceService.Save(Entity);
        }
    }
}
