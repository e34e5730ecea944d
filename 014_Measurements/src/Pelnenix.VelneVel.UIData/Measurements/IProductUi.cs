/*
 * Contract for a product view model that owns its blocks, with one block marked as actual, and its
 * reading-type maps. Measurements are added at product level, together with position and the
 * sensor serial number. The product exposes last readings and block mean values for charts, counts
 * and statistics over chosen block ids, and operations to add blocks, delete a block or delete all
 * values.
 */
using System;
using System.Collections.Generic;
using DeviceCommunication.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.UIData.Base;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.UIData.Measurements
{
    public interface IProductUi : IHaveAPictureViewModel, IAlgosDataForProduct
    {
        string Description { get; set; }
        string Comment { get; set; }
        int? ArticleNumber { get; set; }
        int BlockSize { get; set; }
        IReadOnlyCollection<IBlockUi> Blocks { get; }

        string BlockInfo { get; }
        string BlockNumber { get; }
        Product Entity { get; }
        int ID { get; }
        IBlockUi ActualBlock { get; set; }
        IReadOnlyCollection<ProductReadingTypeMapUi> ProductReadingTypeMaps { get; }
        IProductReadingTypeMapUi FirstProductReadingTypeMap { get; }
        DateTime CreationTimestamp { get; }

        IEnumerable<ReadingChartItem> LastReadings { get; }

        void ActualizeLastReadings();

        IProductReadingTypeMapUi GetReadingType(int productReadingTypeMapId);

        void DeleteBlock(bool removeAllValues);

        void AddBlock();

        IEnumerable<ReadingChartItem> BlockMeanValues { get; }

        bool ShowBlockMeanValues { get; set; }

        void AddMeasurement(double value, int groupIndex, double latitude, double longitude, IProductReadingTypeMapUi productReadingTypeMap, string serialNumberOfSensor, int index = -1);

        int GetIndexOf(BlockUi blockUi);

        /// <summary>
        /// Counting and statistics both take a selection of block ids rather than block objects, so
        /// callers can cover any subset of blocks.
        /// </summary>
        int GetMeasurementCount(IEnumerable<int> blockIds);
        StatisticProductWithBlocks GenerateStatisticProductWithBlocks(IList<int> blockIds);
        void DeleteAllValues();

        IList<Color> LastReadingColors { get; }
    }
}
