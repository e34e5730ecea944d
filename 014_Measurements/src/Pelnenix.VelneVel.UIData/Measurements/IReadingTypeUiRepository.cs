/*
 * Contract for looking up reading types by id and for finding exchangeable ones.
 */
using System.Collections.Generic;

namespace Pelnenix.VelneVel.UIData.Measurements
{
    public interface IReadingTypeUiRepository
    {
        ReadingTypeUi GetById(int id);
        IEnumerable<ReadingTypeUi> GetAllExchangable(ReadingTypeUi readingType);
    }
}
