/*
 * Contract for a block view model that belongs to a product. It holds a collection of measurement
 * view models with one marked as actual, and lets callers look up a measurement's index and add or
 * delete measurements. It also exposes histogram data, statistics and counts for display, along
 * with Close and Save.
 */
using System;
using System.Collections.Generic;
using Pelnenix.VelneVel.UIData.Base;

namespace Pelnenix.VelneVel.UIData.Measurements
{
    public interface IBlockUi : IHaveAPictureViewModel
    {
        IProductUi Product { get; }
        int ID { get; }

        int MeasurementCount { get; }

        IReadOnlyCollection<IMeasurementUi> Measurements { get; }

        int Number { get; }
        string TesterName { get; }
        IMeasurementUi ActualMeasurement { get; set; }
        int GetIndexOf(IMeasurementUi measurementUi);
        void AddMeasurement(int sensorStateId, double value, int groupIndex, double latitude, double longitude, IProductReadingTypeMapUi productReadingTypeMap, int index = -1);
        void DeleteMeasurement(IMeasurementUi measurement);
        int ReadingsCount { get; }
        HistogramData HistogramData { get; }
        StatistikEwUi Statistic { get; }
        string Comment { get; }

        bool IsEmpty { get; }
        void Close();
        DateTime CreationTimestamp { get; }
        void Save();
    }
}
