/*
 * Contract for one measurement view model inside a block. It wraps a Measurement entity and holds
 * its ReadingUi items, with one marked as actual. It resolves reading-type maps by id and supports
 * adding, deleting and updating readings, then saving.
 */
using System;
using System.Collections.Generic;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.UIData.Base;

namespace Pelnenix.VelneVel.UIData.Measurements
{
    public interface IMeasurementUi : IHaveAPictureViewModel
    {
        IProductReadingTypeMapUi GetReadingType(int productReadingTypeMapId);
        IBlockUi Block { get; }
        

        int Number { get; }

        string Comment { get; }

        Measurement Entity { get; }

        ReadingUi ActualReading { get; }

        IReadOnlyCollection<ReadingUi> Readings { get; }
        DateTime CreatedAt { get; set; }
        void Delete(ReadingUi reading);
        void AddReading(double value, int groupIndex, IProductReadingTypeMapUi productReadingTypeMap);
        void Save();
        void UpdateReading(Reading reading);
    }
}
