/*
 * Caches a ReadingTypeUi for every ReadingType that the persistence service returns. The cache is
 * filled once at construction, and id lookups and same-unit queries are answered from it. The file
 * also declares the value states used to classify readings.
 */
using System.Collections.Generic;
using System.Linq;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;

namespace Pelnenix.VelneVel.UIData.Measurements
{
    public class ReadingTypeUiRepository : IReadingTypeUiRepository
    {
        private readonly IPersistenceService<ReadingType> _persistenceService;
        private readonly List<ReadingTypeUi> _readingTypeUis = new List<ReadingTypeUi>();

        public ReadingTypeUiRepository(IPersistenceService<ReadingType> persistenceService)
        {
            _persistenceService = persistenceService;
            // Refresh runs only from here, so reading types stored after construction are not
            // visible to this repository.
            Refresh();
        }

        private void Refresh()
        {
            _readingTypeUis.Clear();
            _readingTypeUis.AddRange(_persistenceService.Query().Select(r =>
            {
                return new ReadingTypeUi(r);
            }));
        }

        public ReadingTypeUi GetById(int id)
        {
            // First throws InvalidOperationException when no cached type has this id.
            return _readingTypeUis.First(r => r.ID == id);
        }

        public IEnumerable<ReadingTypeUi> GetAllExchangable(ReadingTypeUi readingType)
        {
            // Exchangeable means the entities share the same AlgosUnit; the result is evaluated
            // lazily over the cache.
            return _readingTypeUis.Where(r => r.Entity.AlgosUnit == readingType.Entity.AlgosUnit);
        }
    }

    public enum ReadingValueState
    {
        Error = -1,
        Ok = 0,
        OutOfTolerance = 1
    }
}
