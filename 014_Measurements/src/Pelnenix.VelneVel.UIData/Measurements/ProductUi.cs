/*
 * Holds one product for the UI: its editable fields, its reading-type maps, its blocks of
 * measurements with a current block, and chart data built from the readings. The constructor loads
 * the product by ID, and InnerUpdateFrom builds the child view models through factories, makes the
 * last block current and rebuilds the chart data. New measurements enter through AddMeasurement,
 * which opens a new block when the current one is full, while DeleteBlock and DeleteAllValues
 * remove data from the end. ActualizeLastReadings rebuilds the reading points, their per-block
 * colours and the block means in one pass from the current blocks; DeleteBlock and InnerUpdateFrom
 * call it, but AddMeasurement and AddBlock do not.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using DeviceCommunication.Contract;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Pelnenix.VelneVel.Tools.Contract.Statistics;
using Pelnenix.VelneVel.UIData.Base;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.UIData.Measurements
{
    public class ProductUi : UiBase<Product>, IProductUi, IHaveAPictureViewModel, IAlgosDataForProduct
    {
        private readonly IPersistenceService<Product> _productRepository;
        private readonly IChildUiFactory<BlockUi> _blockUiFactory;
        private readonly IPersistenceService<Block> _blockPersistenceService;
        private readonly IPersistenceService<ProductReadingTypeMap> _productReadingTypeMapPersistenceService;
        private readonly IChildUiFactory<ProductReadingTypeMapUi> _productReadingTypeMapUiFactory;
        private readonly IDataManager _dataManager;

        private string _description;
        private string _comment;
        private int? _articleNumber;
        private int _blockSize;
        private IBlockUi _actualBlock;
        private byte[] _picture;
        private ObservableCollection<IBlockUi> _blocks;
        private ObservableCollection<ProductReadingTypeMapUi> _productReadingTypeMaps;
        private DateTime _creationTimestamp;
        private IEnumerable<ReadingChartItem> _lastReadings;
        private IList<Color> _lastReadingColors;
        /// <summary>
        /// Position in LastReadingsColorTemplate of the next colour to hand out; it carries over
        /// from one refresh to the next.
        /// </summary>
        private int _currentColorIndex;
        private bool _showBlockMeanValues;
        private IEnumerable<ReadingChartItem> _blockMeanValues;

        /// <summary>
        /// Colours cycled per block for the reading points: consecutive blocks get consecutive
        /// entries, wrapping after the third.
        /// </summary>
        private static readonly IList<Color> LastReadingsColorTemplate = new List<Color>
        {Color.Green, Color.Blue, Color.LightSalmon};

        public ProductUi(int id,
            IPersistenceService<Product> productRepository, 
            IChildUiFactory<BlockUi> blockUiFactory, 
            IPersistenceService<Block> blockPersistenceService,
            IPersistenceService<ProductReadingTypeMap> productReadingTypeMapPersistenceService, 
            IChildUiFactory<ProductReadingTypeMapUi> productReadingTypeMapUiFactory, 
            IDataManager dataManager)
        {
            _productRepository = productRepository;
            _blockUiFactory = blockUiFactory;
            _blockPersistenceService = blockPersistenceService;
            _productReadingTypeMapPersistenceService = productReadingTypeMapPersistenceService;
            _productReadingTypeMapUiFactory = productReadingTypeMapUiFactory;
            _dataManager = dataManager;
            // The product is loaded here rather than passed in, and UpdateFrom then fills all
            // fields and children from it.
            var product = productRepository.GetById(id);
            UpdateFrom(product);
        }

        protected override void InnerUpdateFrom(Product product)
        {
            Description = product.Description;
            Comment = product.Comment;
            ArticleNumber = product.ArticleNumber;
            BlockSize = product.BlockSize;
            Picture = product.Picture;
            CreationTimestamp = product.CreationTimestamp;
            
            // Reading-type maps are rebuilt before the blocks. Both collections are replaced
            // wholesale rather than assigned through setters, so their change notifications are
            // raised by hand.
            EnsureProductReadingTypeMapRecord();
            RaisePropertyChanged(nameof(ProductReadingTypeMaps));

            // Each stored block of this product becomes a BlockUi with this product as its parent,
            // in the order the query returns them.
            _blocks = new ObservableCollection<IBlockUi>(
                    _blockPersistenceService.Query(b => b.ProductId == ID).Select(CreateBlockUi));
            RaisePropertyChanged(nameof(Blocks));
            // The last block becomes current, or null when there are none; ActualizeLastReadings
            // needs _blocks to be built already.
            ActualBlock = _blocks.LastOrDefault();
            AlgosAppDataId = product.AlgosAppDataId;
            ActualizeLastReadings();
        }

        private void EnsureProductReadingTypeMapRecord()
        {
            // A fresh collection is made on every load; when the query returns null or no rows it
            // stays empty and FirstProductReadingTypeMap yields null.
            _productReadingTypeMaps = new ObservableCollection<ProductReadingTypeMapUi>();
            IEnumerable<ProductReadingTypeMap> productReadingTypeMaps = _productReadingTypeMapPersistenceService.Query(m => m.ProductId == ID);
            if (productReadingTypeMaps != null && productReadingTypeMaps.Any())
            {
                foreach (ProductReadingTypeMap productReadingTypeMap in productReadingTypeMaps)
                {
                    ProductReadingTypeMapUi productReadingTypeMapUi = _productReadingTypeMapUiFactory.Create<ProductReadingTypeMap, ProductUi>(
                        productReadingTypeMap, this);
                    _productReadingTypeMaps.Add(productReadingTypeMapUi);
                }
            }
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public string Comment
        {
            get => _comment;
            set => SetProperty(ref _comment, value);
        }

        public int? ArticleNumber
        {
            get => _articleNumber;
            set
            {
                // Raises the change on every assignment, even when the value is unchanged.
                _articleNumber = value;
                RaisePropertyChanged(nameof(ArticleNumber));
            }
        }

        public int BlockSize
        {
            get => _blockSize;
            set
            {
                _blockSize = value;
                RaisePropertyChanged(nameof(BlockSize));
            }
        }

        public IBlockUi ActualBlock
        {
            get => _actualBlock;
            // BlockInfo depends on the current block, so its change is raised together with it.
            set => SetProperty(ref _actualBlock, value, () => { RaisePropertyChanged(nameof(BlockInfo)); });
        }


        public string BlockInfo
        {
            get {
                if (_blocks?.Count > 0)
                {
                    // One-based position of the current block: the third of three blocks gives the
                    // label followed by 3, and a current block that is not in the list gives 0.
                    return $"{Properties.Resources.all_sub_batch} {_blocks.IndexOf(ActualBlock) + 1}";
                }

                return "";
            }
        }

        public string BlockNumber
        {
            get
            {
                if (_blocks?.Count > 0)
                {
                    return (_blocks.IndexOf(ActualBlock) + 1).ToString();
                }

                return "";
            }
        }

        public byte[] Picture
        {
            get => _picture;
            set => SetProperty(ref _picture, value);
        }

        /// <summary>
        /// A read-only view of the live collection; within this class, blocks are added and removed
        /// only by AddBlock, DeleteBlock and reloads.
        /// </summary>
        public IReadOnlyCollection<IBlockUi> Blocks
        {
            get => _blocks;
        }

        private BlockUi CreateBlockUi(Block block)
        {
            BlockUi blockUi = _blockUiFactory.Create<Block, IProductUi>(block, this);
            return blockUi;
        }

        public IReadOnlyCollection<ProductReadingTypeMapUi> ProductReadingTypeMaps
        {
            get => _productReadingTypeMaps;
        }

        public IProductReadingTypeMapUi FirstProductReadingTypeMap
        {
            get => ProductReadingTypeMaps.FirstOrDefault();
        }

        public DateTime CreationTimestamp
        {
            get => _creationTimestamp;
            private set => SetProperty(ref _creationTimestamp, value);
        }

        public int AlgosAppDataId { get; set; }

        public void DeleteAllValues()
        {
            // Trims from the end down to one block. The loop ends because each DeleteBlock(true)
            // empties the last block, which lets it be removed. The remaining block is then
            // emptied one current measurement at a time.
            while (Blocks.Count >= 2)
            {
                DeleteBlock(true);
            }
            while (ActualBlock?.ActualMeasurement != null)
            {
                ActualBlock?.DeleteMeasurement(ActualBlock.ActualMeasurement);
            }
        }

        public void DeleteBlock(bool removeAllValues)
        {
            // Requires at least one block, because Last throws InvalidOperationException on an
            // empty list.
            IBlockUi lastBlock = Blocks.Last();
            if (removeAllValues)
            {
                // The ToList copies allow deleting while iterating; readings are removed before
                // their measurement.
                foreach (IMeasurementUi measurementUi in lastBlock.Measurements.ToList())
                {
                    foreach (ReadingUi readingUi in measurementUi.Readings.ToList())
                    {
                        measurementUi.Delete(readingUi);
                    }
                    lastBlock.DeleteMeasurement(measurementUi);
                }
            }

            // The first block is never removed, and a block whose IsEmpty is false stays. In
            // either case the current block and the chart data are still refreshed.
            if (Blocks.Count > 1 && lastBlock.IsEmpty)
            {
                _blocks.Remove(lastBlock);
                _blockPersistenceService.Delete(((BlockUi)lastBlock).Entity);
            }
            ActualBlock = _blocks.LastOrDefault();
            ActualizeLastReadings();
        }

        public void AddBlock()
        {
            // The current block is closed before a new one takes its place.
            ActualBlock?.Close();
            var user = _dataManager.GetSettings().UserName;
            var block = new Block() {ProductId = ID, TesterName = user};
            // The block is saved, with the current user as tester, before its BlockUi is created.
            _blockPersistenceService.Save(block);
            BlockUi newBlockUi = CreateBlockUi(block);
            _blocks.Add(newBlockUi);
            ActualBlock = newBlockUi;
        }

        public void SaveProperties()
        {
            Entity.Description = Description;
            Entity.Comment = Comment;
            Entity.ArticleNumber = ArticleNumber;
            Entity.BlockSize = BlockSize;
            Entity.Picture = Picture;
            Entity.AlgosAppDataId = AlgosAppDataId;
            Entity.CreationTimestamp = CreationTimestamp;
            // Each map writes its own entity and publishes its change messages, then its entity is
            // saved again here; the product is saved last.
            foreach (ProductReadingTypeMapUi productReadingTypeMapUi in ProductReadingTypeMaps)
            {
                productReadingTypeMapUi.SaveProperties();
                _productReadingTypeMapPersistenceService.Save(productReadingTypeMapUi.Entity);
            }
            _productRepository.Save(Entity);
        }

        public void AddMeasurement(double value, int groupIndex, double latitude, double longitude,
            IProductReadingTypeMapUi productReadingTypeMap, string serialNumberOfSensor, int index = -1)
        {
            ProductSensorStateMap productSensorStateMap = _dataManager.GetProductSensorStateMap(ID, serialNumberOfSensor);
            // Without a sensor-state record for this product and sensor serial, nothing is added;
            // the call only logs and returns.
            if (productSensorStateMap == null)
            {
                LogManager.DebugWriteLine($"{this} There are no ProductSensorStateMap - records for Product with ID {ID} that we need for creation of a new measurement!");
                return;
            }

            // A new block opens when there is none, or when appending (index below 0) to a current
            // block that has reached a positive BlockSize; a BlockSize of 0 means no limit.
            // Example: with BlockSize 5 and 5 measurements, index -1 opens a block while index 2
            // goes into the current one.
            if (ActualBlock == null || (index < 0 && BlockSize > 0 && ActualBlock.Measurements.Count >= BlockSize))
            {
                AddBlock();
            }
            ActualBlock.AddMeasurement(productSensorStateMap.SensorStateId, 
                    value, groupIndex, latitude, longitude, 
                    productReadingTypeMap, index);
            RaisePropertyChanged(nameof(ActualBlock));
        }

        public int GetIndexOf(BlockUi blockUi)
        {
            return _blocks.IndexOf(blockUi);
        }

        public IProductReadingTypeMapUi GetReadingType(int productReadingTypeMapId)
        {
            // First throws InvalidOperationException when no map has that ID.
            return ProductReadingTypeMaps.First(m => m.ID == productReadingTypeMapId);
        }

        public int GetMeasurementCount(IEnumerable<int> blockIds)
        {
            // Sums over this product's blocks, so IDs not found here add nothing and a repeated ID
            // counts once.
            int count = 0;
            foreach (var block in _blocks)
            {
                if (blockIds.Contains(block.ID))
                {
                    count += block.MeasurementCount;
                }
            }
            return count;
        }

        public StatisticProductWithBlocks GenerateStatisticProductWithBlocks(IList<int> blockIds)
        {
            var statisticProductWithBlocks = new StatisticProductWithBlocks();
            var blocks = new List<StatisticBlockWithMeasurements>();
            // Blocks come out in the product's block order, not in the order of blockIds.
            foreach (var blockUi in Blocks)
            {
                if (blockIds.Contains(blockUi.ID))
                {
                    var statisticBlockWithMeasurements = new StatisticBlockWithMeasurements();
                    statisticBlockWithMeasurements.Block = ((BlockUi)blockUi).Entity;
                    var measurements = new List<StatisticMeasurementWithReadings>();
                    foreach (var measurementsUi in blockUi.Measurements)
                    {
                        var statisticMeasurementWithReadings = new StatisticMeasurementWithReadings();
                        // Only the first reading of each measurement goes into the statistics, so
                        // every measurement needs at least one reading.
                        var readings = new List<IReading>
                        {
                            measurementsUi.Readings.ElementAt(0).Entity
                        };
                        statisticMeasurementWithReadings.Measurement = measurementsUi.Entity;
                        statisticMeasurementWithReadings.Readings = readings;
                        measurements.Add(statisticMeasurementWithReadings);
                    }
                    statisticBlockWithMeasurements.Measurements = measurements;
                    blocks.Add(statisticBlockWithMeasurements);
                }
            }

            statisticProductWithBlocks.Product = Entity;
            statisticProductWithBlocks.Blocks = blocks;
            return statisticProductWithBlocks;
        }

        public IEnumerable<ReadingChartItem> LastReadings
        {
            get => _lastReadings;
            private set => SetProperty(ref _lastReadings, value);
        }

        public void ActualizeLastReadings()
        {
            var lastReadings = new List<ReadingChartItem>();
            var readingsCount = 0;

            // Walks blocks and measurements from newest to oldest, taking each measurement's first
            // reading and counting backwards, then inserts each point at the front so the list
            // ends up oldest first. Example: block 0 with m1, m2 and block 1 with m3 give m1
            // (Index 3, block 0, in-block 2), m2 (2, 0, 1), m3 (1, 1, 1).
            for (int i = _blocks.Count - 1; i >= 0; i--)
            {
                var block = _blocks[i];
                var readingsCountInBlock = 0;
                for (int j = block.Measurements.Count - 1; j >= 0; j--)
                {
                    var measurement = block.Measurements.ElementAt(j);
                    // Measurements without readings are skipped and do not use up a number.
                    if (measurement.Readings != null && measurement.Readings.Count > 0)
                    {
                        var reading = measurement.Readings.ElementAt(0);
                        readingsCount++;
                        readingsCountInBlock++;
                        var readingChartItem = new ReadingChartItem(readingsCount, i, readingsCountInBlock, 
                            reading.Value);
                        lastReadings.Insert(0, readingChartItem);
                    }
                }
            }
            LastReadings = lastReadings;
            // The colour step reads the new _lastReadings and the mean step reads _blocks, so both
            // run after the assignment.
            ActualizeLastReadingColors();
            ActualizeBlockMeanValues();
        }

        private void ActualizeLastReadingColors()
        {
            var lastReadingsColors = new List<Color>();
            var readingsCount = _lastReadings.Count();
            if (readingsCount > 0)
            {
                // Starts with the next template colour and moves on each time the block number
                // changes. Example: starting from index 0 with blocks 0, 0, 1 gives Green, Green,
                // Blue.
                int lastBlock = _lastReadings.ElementAt(0).BlockNumber;
                Color currentColor = NextReadingColor();
                for (int i = 0; i < readingsCount; i++)
                {
                    var reading = _lastReadings.ElementAt(i);
                    if (lastBlock != reading.BlockNumber)
                    {
                        currentColor = NextReadingColor();
                        lastBlock = reading.BlockNumber;
                    }
                    lastReadingsColors.Add(currentColor);
                }
            }

            LastReadingColors = lastReadingsColors;
            // The next run starts from the colour at position 1 of this list, or from the first
            // template colour when there are fewer than two entries; in the example above that is
            // Green, index 0.
            Color lastReadingsColor = LastReadingColors.Count > 1 ? LastReadingColors[1] : LastReadingsColorTemplate[0];
            _currentColorIndex = LastReadingsColorTemplate.IndexOf(lastReadingsColor);
            RaisePropertyChanged(nameof(LastReadings));
        }

        public IList<Color> LastReadingColors
        {
            get => _lastReadingColors;
            private set => SetProperty(ref _lastReadingColors, value);
        }

        private Color NextReadingColor()
        {
            // Returns the colour at the current index and advances the index, wrapping through 0,
            // 1, 2, 0.
            var currentColor = LastReadingsColorTemplate[_currentColorIndex];
            _currentColorIndex++;
            if (_currentColorIndex > LastReadingsColorTemplate.Count - 1)
            {
                _currentColorIndex = 0;
            }
            return currentColor;
        }

        public bool ShowBlockMeanValues
        {
            get => _showBlockMeanValues;
            set => SetProperty(ref _showBlockMeanValues, value);
        }

        public IEnumerable<ReadingChartItem> BlockMeanValues
        {
            get => _blockMeanValues;
            private set => SetProperty(ref _blockMeanValues, value);
        }

        private void ActualizeBlockMeanValues()
        {
            var blockMeanValues = new List<ReadingChartItem>();

            // One mean per block, fed with the first reading of each measurement that has one;
            // inserting at the front keeps block order. Each point uses the block position as both
            // Index and BlockNumber, and 0 as IndexInBlock.
            for (int i = _blocks.Count - 1; i >= 0; i--)
            {
                var block = _blocks[i];
                var statistikEwBlk = new StatistikEwBlk();
                for (int j = block.Measurements.Count - 1; j >= 0; j--)
                {
                    var measurement = block.Measurements.ElementAt(j);
                    if (measurement.Readings != null && measurement.Readings.Count > 0)
                    {
                        var reading = measurement.Readings.ElementAt(0);
                        statistikEwBlk.AddMw(reading.Value);
                    }
                }
                double mittelwert = statistikEwBlk.GetEwStatistik().GetMittelwert();
                var readingChartItem = new ReadingChartItem(i, i, 0, mittelwert);
                blockMeanValues.Insert(0, readingChartItem);
            }
            BlockMeanValues = blockMeanValues;
        }
    }
}
