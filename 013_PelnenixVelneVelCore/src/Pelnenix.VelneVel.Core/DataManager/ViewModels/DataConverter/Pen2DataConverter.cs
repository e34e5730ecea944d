/*
 * Copies a device data model into the local store. Each batch becomes a product, each block a
 * block record and each sub-block a numbered spot block, and measurements and readings become
 * stored rows. ImportBatches walks the nested enumerators depth first. One sensor, calibration and
 * sensor state are obtained up front and shared by every imported product and measurement.
 * CreateProduct keeps the product's reading type map in a field that CreateReading later reads, so
 * readings must be created after their product within the same walk.
 */
using System;
using fidlgen.fidl;
using fidlgen.series_a.pc.model;
using Pelnenix.VelneVel.Algos;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.DataModel.Impl.Settings;
using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace Pelnenix.VelneVel.Core.DataManager.ViewModels.DataConverter
{
    public class Pen2DataConverter
    {
        private readonly IDataManager _dataManager;
        /// <summary>
        /// Holds the map for the batch being imported. CreateProduct replaces it for each batch,
        /// and CreateReading reads it for that batch's readings.
        /// </summary>
        private ProductReadingTypeMap _productReadingTypeMap;

        public Pen2DataConverter(IDataManager dataManager)
        {
            _dataManager = dataManager;
        }

        public void ImportBatches(IModel model)
        {
            LogManager.DebugWriteLine($"{this}.CreateProducts() called");
            Sensor sensor = EnsureSensor();
            AlgosCalibration calibration = EnsureCalibration();
            SensorState state = EnsureSensorState(sensor.ID, calibration.ID);
            IEnumBatches batches;
            // If batches cannot be enumerated, nothing is imported, although the sensor,
            // calibration and state above have already been requested.
            if (model.EnumBatches(out batches) != Status.Ok || batches == null)
            {
                return;
            }

            IBatch batch;
            // Each loop here stops at the first status other than Ok or at a null item.
            while (batches.Next(out batch) == Status.Ok && batch != null)
            {
                IMeasurementStorage storage;
                if (batch.GetMeasurementStorage(out storage) != Status.Ok || storage == null)
                {
                    continue;
                }

                IEnumBlocks blocks;
                if (storage.EnumBlocks(out blocks) != Status.Ok || blocks == null)
                {
                    continue;
                }

                // The product is created only once the batch has enumerable blocks, so batches
                // skipped above create no product.
                Product pProduct = CreateProduct(batch, storage);
                EnsureProductSensorStateMap(pProduct.ID, state.ID);

                fidlgen.series_a.pc.model.IBlock pBlock;
                while (blocks.Next(out pBlock) == Status.Ok && pBlock != null)
                {
                    IEnumSubBlocks subBlocks;
                    if (pBlock.EnumSubBlocks(out subBlocks) != Status.Ok || subBlocks == null)
                    {
                        continue;
                    }
                    
                    // The block record is saved but not linked to its sub-blocks. Measurements
                    // attach to the spot blocks created below, which carry only the product id.
                    CreateBlock(pBlock, pProduct);

                    // Spot numbering starts at 0 and restarts for each block.
                    int spotCount = 0;

                    ISubBlock pSubBlock;
                    while (subBlocks.Next(out pSubBlock) == Status.Ok && pSubBlock != null)
                    {
                        // The spot block is saved before its measurements are checked, and the
                        // counter advances only at the end of the loop body. A sub-block whose
                        // measurements cannot be enumerated therefore keeps its saved record and
                        // shares its number with the next spot.
                        Block subBlock = CreateSubBlock(pProduct, spotCount);

                        IEnumMeasurements measurements;
                        if (pSubBlock.EnumMeasurements(out measurements) != Status.Ok || measurements == null)
                        {
                            continue;
                        }

                        fidlgen.series_a.pc.model.IMeasurement pMeasurement;
                        while (measurements.Next(out pMeasurement) == Status.Ok && pMeasurement != null)
                        {
                            // Each measurement points at the current spot block and the shared
                            // sensor state.
                            Pelnenix.VelneVel.DataModel.Contract.IMeasurement measurement = CreateMeasurement(pMeasurement, subBlock, state.ID);

                            IEnumReadings readings;
                            if (pMeasurement.EnumReadings(out readings) != Status.Ok || readings == null)
                            {
                                continue;
                            }

                            fidlgen.series_a.pc.model.IReading pReading;
                            while (readings.Next(out pReading) == Status.Ok && pReading != null)
                            {
                                CreateReading(pReading, measurement);
                                // Fully walked source objects, here and at the end of each
                                // enclosing loop, are released only after their children have been
                                // stored.
                                pReading.Release();
                            }
                            pMeasurement.Release();
                        }
                        pSubBlock.Release();
                        spotCount++;
                    }
                    pBlock.Release();
                }
                batch.Release();
            }

            Log($"CreateProducts finished");
        }

        /// <summary>
        /// True only for SspcPa2.
        /// </summary>
        private bool HasSubblocks(BatchType_t batchType)
        {
            switch (batchType)
            {
                case BatchType_t.SspcPa2:
                    return true;
                default:
                    return false;
            }
        }

        private AlgosCalibration EnsureCalibration()
        {
            return _dataManager.GetDisplayUnitCalibration("DUCalibration");
        }

        private Sensor EnsureSensor()
        {
            return _dataManager.AddSensorData("9999", null);
        }

        private SensorState EnsureSensorState(int sensorId, int calibrationId)
        {
            return _dataManager.AddSensorState(sensorId, calibrationId);
        }

        private void EnsureProductSensorStateMap(int productId, int sensorStateId)
        {
            _dataManager.AddProductSensorStateMap(productId, sensorStateId);
        }

        private void CreateReading(fidlgen.series_a.pc.model.IReading reading, Pelnenix.VelneVel.DataModel.Contract.IMeasurement measurement)
        {
            Log($"CreateReading()");
            Reading createdReading = new Reading();

            float value;
            // If the value cannot be read, the reading is still saved with Value left at its
            // default.
            if (reading.GetValue(out value) == Status.Ok)
            {
                createdReading.Value = value;
                Log($"Set Reading Value: {value}");
            }
            createdReading.MeasurementId = measurement.ID;
            // Every reading of the batch links to the map that the latest CreateProduct call
            // stored in the field.
            createdReading.ProductReadingTypeMapId = _productReadingTypeMap.ID;

            _dataManager.Save(createdReading);
        }

        private Pelnenix.VelneVel.DataModel.Contract.IMeasurement CreateMeasurement(fidlgen.series_a.pc.model.IMeasurement measurement, Block pSubBlock, int sensorStateId)
        {
            Log($"CreateMeasurement()");
            var createdMeasurement = new Measurement
            {
                BlockId = pSubBlock.ID,
                SensorStateId = sensorStateId,
            };

            ulong timeStamp;
            // The measurement time is read and logged but not stored on the measurement.
            if (measurement.GetMeasTime(out timeStamp) == Status.Ok)
            {
                Log($"Set Measurement Timestamp: {timeStamp}");
            }

            _dataManager.Save(createdMeasurement);
            return createdMeasurement;
        }

        private void CreateBlock(fidlgen.series_a.pc.model.IBlock block, Product product)
        {
            Log($"CreateBlock()");
            var createdBlock = new Block();

            SetBlockComment(block, createdBlock);

            createdBlock.ProductId = product.ID;

            _dataManager.Save(createdBlock);
        }

        private Block CreateSubBlock(Product product, int blockIdx)
        {
            Log($"CreateSubBlock()");
            var createdBlock = new Block();
           
            // The third sub-block of a block (blockIdx 2) gets the comment "Spot 2".
            createdBlock.Comment = $"Spot {blockIdx}";
            createdBlock.ProductId = product.ID;

            _dataManager.Save(createdBlock);

            return createdBlock;
        }

        private void SetBlockComment(fidlgen.series_a.pc.model.IBlock srcBlock, Block destBlock)
        {
            byte[] comment;
            // A missing or empty comment leaves destBlock.Comment unset.
            if (srcBlock.GetComment(out comment) == Status.Ok && comment != null && comment.Length > 0)
            {
                destBlock.Comment = AsString(comment);
                Log("SetBlockComment: " + destBlock.Comment);
            }
        }

        private string AsString(byte[] data)
        {
            if (data == null || data.Length == 0) return string.Empty;
            // ASCII decoding turns bytes above 127 into '?', and each NUL is removed, so "AB"
            // followed by zero padding becomes "AB".
            return System.Text.Encoding.ASCII.GetString(data).Replace("\0", string.Empty);
        }

        private Product CreateProduct(IBatch batch, IMeasurementStorage storage)
        {
            var createdProduct = new Product();
            SetProductName(batch, createdProduct);

            // A stored product matching this description is deleted first, so a reimported batch
            // replaces it instead of adding a second copy.
            _dataManager.DeleteProduct(createdProduct.Description);
            _dataManager.Save(createdProduct);

            // Creation time and block size are set after the first save and written by the second
            // one.
            SetProductCreationTime(batch, createdProduct);
            SetProductBlockSize(storage, createdProduct);
            _dataManager.Save(createdProduct);
            // The map takes the saved product's ID and becomes the shared field for this batch's
            // readings. It is stored only in SetUnitOfMeasure.
            _productReadingTypeMap = SetToleranceLimits(createdProduct, storage);

            SetUnitOfMeasure(storage);

            return createdProduct;
        }

        private void SetProductName(IBatch batch, IProduct product)
        {
            byte[] name;
            // A failed name read falls back to "ImportedBatch_" plus the current local time in the
            // culture's format. A name that reads as empty yields an empty description instead of
            // the fallback.
            product.Description = batch.GetName(out name) == Status.Ok && name != null ? AsString(name) : string.Format("ImportedBatch_{0}", DateTime.Now);
        }

        private void SetProductCreationTime(IBatch batch, IProduct product)
        {
            ulong batchTime;
            if (batch.GetBatchTime(out batchTime) == Status.Ok)
            {
                // The batch time is taken as DateTime ticks, which are 100-nanosecond units
                // counted from DateTime.MinValue.
                product.CreationTimestamp = new DateTime((long)batchTime);
            }
        }

        private void SetProductBlockSize(IMeasurementStorage storage, IProduct product)
        {
            BlockSizeType_t blockSizeType;
            if (storage.GetBlockSizeType(out blockSizeType) == Status.Ok)
            {
                // A free block size is stored as 0. Any other type, or a failed type read, falls
                // through to the numeric size, and if that read fails too, BlockSize keeps its
                // default.
                if (blockSizeType == BlockSizeType_t.Free)
                {
                    product.BlockSize = 0;
                    return;
                }
            }

            int blockSize;
            if (storage.GetBlockSize(out blockSize) == Status.Ok)
            {
                product.BlockSize = blockSize;
            }
        }

        private ProductReadingTypeMap SetToleranceLimits(IProduct product, IMeasurementStorage storage)
        {
            ToleranceLimit_t toleranceType;
            float bottomLimit;
            float topLimit;

            // Only the limit at index 0 is read.
            if (storage.GetToleranceLimit(0, out toleranceType, out bottomLimit, out topLimit) == Status.Ok)
            {
                var productReadingTypeMap = new ProductReadingTypeMap()
                {
                    InternalToleranceBottom = null,
                    InternalToleranceTop = null,
                    ProductId = product.ID
                };

                // Lower-only sets just the bottom limit and both sets both limits. Any other limit
                // type leaves both null, as does a failed read below.
                if (toleranceType == ToleranceLimit_t.TolLimOnlyLower)
                {
                    productReadingTypeMap.InternalToleranceBottom = bottomLimit;
                }
                else if (toleranceType == ToleranceLimit_t.TolLimBoth)
                {
                    productReadingTypeMap.InternalToleranceBottom = bottomLimit;
                    productReadingTypeMap.InternalToleranceTop = topLimit;
                }
                
                return productReadingTypeMap;
            }

            return new ProductReadingTypeMap()
            {
                InternalToleranceBottom = null,
                InternalToleranceTop = null,
                ProductId = product.ID
            };
        }

        private void SetUnitOfMeasure(IMeasurementStorage storage)
        {
            Unit_t unit;
            if (storage.GetThicknessUnitType(out unit) == Status.Ok)
            {
                // Any unit other than milli-inch or millimeter maps to micrometer.
                MeasurementUnitEnum muEnum = MeasurementUnitEnum.Micrometer;
                if (unit == Unit_t.ThicknessMilliinch)
                {
                    muEnum = MeasurementUnitEnum.Mil;
                }
                else if (unit == Unit_t.ThicknessMillimeter)
                {
                    muEnum = MeasurementUnitEnum.Millimeter;
                }

                var readingType = _dataManager.GetReadingType(muEnum);
                _productReadingTypeMap.ReadingTypeId = readingType.ID;
                // The map is saved only here, so when the unit type cannot be read, this converter
                // does not store it, while readings still copy its ID.
                _dataManager.Save(_productReadingTypeMap);
            }
        }

        private void Log(string msg)
        {
            // hh is a 12-hour clock without an AM/PM marker, so 14:05:09.123 logs as 02:05:09:123.
            LogManager.DebugWriteLine(DateTime.Now.ToString("hh:mm:ss:fff") + " " + msg);
        }
    }
}
