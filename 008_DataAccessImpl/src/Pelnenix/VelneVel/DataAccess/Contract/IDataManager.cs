/*
 * Contract for the app's stored data: settings and export settings, sensors with their raw data,
 * calibrations linked to products through sensor states, and blocks, measurements and readings. It
 * also offers generic Save, SaveMany and Delete for any BaseEntity.
 */
using System.Collections.Generic;
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.DataModel.Impl.Settings;
using ExportSettings = Pelnenix.VelneVel.DataModel.Impl.Settings.ExportSettings;
using Settings = Pelnenix.VelneVel.DataModel.Impl.Settings.Settings;

namespace Pelnenix.VelneVel.DataAccess.Contract
{
    public interface IDataManager
    {
        Settings GetSettings();
        void SaveSettings(Settings settings);
        bool Save<T>(T record) where T : BaseEntity;
        void SaveExportSettings(ExportSettings exportSettings);
        IAlgosCalibration GetCalibrationForProduct(int productID, string serialNumberOfSensor);
        SensorState GetProductSensorState(int productId, string serialNumberOfSensor);
        /// <summary>
        /// Finds the map by sensor state id and product, while the overload below finds it by
        /// product and sensor serial number.
        /// </summary>
        ProductSensorStateMap GetProductSensorStateMap(int sensorStateId, int productId);
        ProductSensorStateMap GetProductSensorStateMap(int productId, string serialNumberOfSensor);
        void SetCalibrationForProduct(int productID, string serialNumber, int calibrationId);
        IEnumerable<IAlgosCalibration> GetCalibrationsForSerialNumber(string serialNumber);
        void SaveCalibration(string serialNumber, AlgosCalibration calibration);
        Sensor AddSensorData(string serialNumber, byte[] sensorData);
        AlgosCalibration GetDisplayUnitCalibration(string name);
        Sensor GetSensorData(string serialNumber);
        /// <summary>
        /// The result maps each measurement of the block to its list of readings.
        /// </summary>
        Dictionary<IMeasurement, IList<IReading>> GetMeasurementsWithReadings(int blockId);
        StatisticProductWithBlocks GetProductWithBlocks(int productId);
        int GetAllMeasurementCount(int productId);
        int GetMeasurementCount(IEnumerable<int> blockIds);
        int GetMeasurementCount(int blockId);
        int GetBlockCount(int productId);
        IList<Measurement> GetMeasurements(int blockId);
        IList<int> GetMeasurementIds(int blockId);
        IEnumerable<Block> GetBlocks(int productId);
        /// <summary>
        /// The new() constraint means T needs a parameterless constructor.
        /// </summary>
        bool Delete<T>(int id) where T : BaseEntity, new();
        void SaveMany<T>(IEnumerable<T> records) where T : BaseEntity;
        /// <summary>
        /// DbInitializer seeds one ReadingType row for each MeasurementUnitEnum value.
        /// </summary>
        ReadingType GetReadingType(MeasurementUnitEnum unit);
        SensorState AddSensorState(int sensorId, int calibrationId);
        ProductSensorStateMap AddProductSensorStateMap(int productId, int sensorStateId);
        void DeleteProduct(string name);
        AlgosAppData GetAlgosAppData(int algosAppDataId);
        void SavePen2Calibrations(string serialNumber, IList<IAlgosCalibration> cals);
    }
}
