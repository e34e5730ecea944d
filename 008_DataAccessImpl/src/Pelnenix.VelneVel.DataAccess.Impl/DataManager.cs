using System;
using System.Collections.Generic;
using System.Linq;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.DataModel.Impl.Settings;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using SQLite;
using ExportSettings = Pelnenix.VelneVel.DataModel.Impl.Settings.ExportSettings;
using Settings = Pelnenix.VelneVel.DataModel.Impl.Settings.Settings;

namespace Pelnenix.VelneVel.DataAccess.Impl
{
    public class DataManager : IDataManager
    {
        private readonly IRuntimeSettings _runtimeSettings;

        #region Fields

        private readonly IDatabase _database;
        private Settings _settings;

        #endregion

        #region Constructors

        /// <summary>
        /// The constructor brings the schema up to date, seeds the initial data and warms the
        /// settings cache, in that order. Seeding needs the synchronized tables, and reading
        /// settings needs the seeded row. Any failure is only logged, so the instance is still
        /// created and _settings may stay null.
        /// </summary>
        public DataManager(IDatabase database, IDbSchemaSynchronizer dbSchemaSynchronizer, IDbInitializer dbInitializer, IRuntimeSettings runtimeSettings)
        {
            _database = database;
            _runtimeSettings = runtimeSettings;

            try
            {
                var syncStart = DateTime.Now;
                dbSchemaSynchronizer.Synchronize();
                var syncDuration = DateTime.Now - syncStart;

                // Seconds and Milliseconds are the components of the TimeSpan, not totals. A run
                // of 65.2 s is logged as 5 seconds 200 milliseconds.
                LogManager.DebugWriteLine(
                    $"Synchronisierung des DB-Schemas hat {syncDuration.Seconds} Sekunden {syncDuration.Milliseconds} Millisekunden gedauert.");

                syncStart = DateTime.Now;
                dbInitializer.CreateInitialData();
                syncDuration = DateTime.Now - syncStart;

                LogManager.DebugWriteLine(
                    $"Initialisierung der Datenbank hat {syncDuration.Seconds} Sekunden {syncDuration.Milliseconds} Millisekunden gedauert.");

                this.GetSettings();
            }
            catch (Exception exc)
            {
                LogManager.TrackError(exc, "Fehler beim Synchronisieren der Klassenstruktur und der Tabellenstruktur der Datenbank!");
            }
        }

        #endregion

        #region IDataManager Member

        /// <summary>
        /// The first non-null read is cached and later calls return the same instance. An empty
        /// Settings table is not cached, so every call reads the table again until a row exists.
        /// TesterName is refreshed on every call, including cache hits.
        /// </summary>
        public Settings GetSettings()
        {
            if (_settings == null)
            {
                _settings = _database.ReadTable<Settings>().FirstOrDefault();
                if (_settings == null)
                {
                    LogManager.DebugWriteLine("No records in Settings - Table!");
                    return null;
                }

                var exportSettings = _database.ReadRecord<ExportSettings>(_settings.ExportSettingsId);
                _settings.ExportSettings = exportSettings;

            }

            _runtimeSettings.TesterName = _settings.UserName;
            return _settings;
        }

        public void SaveSettings(Settings settings)
        {
            // An ID below 1 marks a record that was never stored. Creating a new settings row is
            // refused because the row is created at startup, so only updates pass.
            if (settings.ID < 1)
            {
                LogManager.DebugWriteLine("Versuch, einen neuen Settingssatz anzulegen, wird abgelehnt. Settingssatz wird beim Programmstart geprüft und ggbf. automatisch angelegt.");
                return;
            }

            // The main row and its export settings are saved separately. The passed instance then
            // replaces the cache, so later GetSettings calls return this object.
            _database.Save(settings);
            _database.Save(settings.ExportSettings);
            _settings = settings;
            _runtimeSettings.TesterName = _settings.UserName;
        }

        /// <summary>
        /// Every public property of the runtime type is logged before saving, so derived entities
        /// also show their own fields in the debug log.
        /// </summary>
        public bool Save<T>(T record) where T : BaseEntity
        {
            var type = record.GetType();
            LogManager.DebugWriteLine($"Save {type}");
            var properties = type.GetProperties();
            foreach (var prop in properties)
            {
                var value = prop.GetValue(record, null);
                LogManager.DebugWriteLine($"{prop.Name}={value}");
            }
            return _database.Save(record);
        }

        public void SaveExportSettings(ExportSettings exportSettings)
        {
            if (exportSettings.ID < 1)
            {
                LogManager.DebugWriteLine("Versuch, einen neuen Settingssatz anzulegen, wird abgelehnt. Settingssatz wird beim Programmstart geprüft und ggbf. automatisch angelegt.");
                return;
            }

            _database.Save(exportSettings);
            // This assumes the cache is filled, meaning GetSettings has returned a record before;
            // otherwise _settings is null here.
            _settings.ExportSettings = exportSettings;

        }
        
        public IAlgosCalibration GetCalibrationForProduct(int productID, string serialNumberOfSensor)
        {
            var sensorState = this.GetProductSensorState(productID, serialNumberOfSensor);
            return sensorState != null ? _database.ReadRecord<AlgosCalibration>(sensorState.AlgosCalibrationId) : null;
        }

        /// <summary>
        /// Returns the Assignment of a sensor with the calibration.
        /// An between the sensor and the calibration needed to do calculations.
        /// </summary>
        /// <param name="productId">Id of the product, e.g. pen degree = 8</param>
        /// <param name="serialNumberOfSensor">Serialnumber of the sensor e.g. TF8298</param>
        /// <returns></returns>
        public SensorState GetProductSensorState(int productId, string serialNumberOfSensor)
        {
            // GetSensorData inserts a Sensor row for an unknown serial number, so this lookup can
            // write to the database.
            var sensor = GetSensorData(serialNumberOfSensor);
            if (sensor == null)
            {
                return null;
            }

            // Search for a SensorState associated with the sensor and the productId
            return
                GetSensorStatesForSensor(sensor.ID)
                    .FirstOrDefault(sensorState => this._database.Query<ProductSensorStateMap>().Any(pssm => pssm.SensorStateId == sensorState.ID && pssm.ProductId == productId));
        }

        public ProductSensorStateMap GetProductSensorStateMap(int sensorStateId, int productId)
        {
            return _database.Query<ProductSensorStateMap>().FirstOrDefault(p => p.ProductId == productId && p.SensorStateId == sensorStateId);
        }

        /// <summary>
        /// Returns the link between selected product and sensor belonging to a serialnumber
        /// </summary>
        /// <param name="productId">Id of the selected product</param>
        /// <param name="serialNumberOfSensor">Serialnumber of the sensor</param>
        /// <returns></returns>
        public ProductSensorStateMap GetProductSensorStateMap(int productId, string serialNumberOfSensor)
        {
            var sensorState = this.GetProductSensorState(productId, serialNumberOfSensor);
            if (sensorState != null)
            {
                return this.GetProductSensorStateMap(sensorState.ID, productId);
            }
            return null;
        }
        /// <summary>
        /// Returns all SensorStates possible for the specified sensor
        /// </summary>
        /// <param name="sensorID">ID of the serialnumber</param>
        /// <returns>Returns all possible SensorStates for the specified sensor</returns>
        private IEnumerable<SensorState> GetSensorStatesForSensor(int sensorID)
        {
            return _database.Query<SensorState>().Where(item => item.SensorId == sensorID);
        }

        public void SetCalibrationForProduct(int productID, string serialNumber, int calibrationId)
        {
            var sensor = this.GetSensorData(serialNumber);
            if (sensor == null)
            {
                //if we couldn´t read out the sensor but there is a sensor attached, then an error occurred
                LogManager.TrackError($@"{this}.SetCalibrationForProduct(): sensor with serialNumber {serialNumber} not found in DB!",
                    $@"Error in {this}.SetCalibrationForProduct()!",
                    new Dictionary<string, string>
                    {
                        { "productID", productID.ToString() },
                        { "serialNumber", serialNumber },
                        { "calibrationId", calibrationId.ToString() }
                    });
                return; 
            }

            // search for an existing SensorState or create a new one
            var sensorState = this._database.Query<SensorState>().FirstOrDefault(item => item.SensorId == sensor.ID && item.AlgosCalibrationId == calibrationId);
            if (sensorState == null)
            {
                sensorState = new SensorState
                {
                    AlgosCalibrationId = calibrationId,
                    SensorId = sensor.ID
                };

                this.Save(sensorState);
            }

            // Maps are looked up by product only, so this method keeps at most one map per
            // product. The map is redirected to the new state rather than adding a second one, and
            // an unchanged map is not written again.
            var sensorStateMap = this._database.Query<ProductSensorStateMap>().FirstOrDefault(item => item.ProductId == productID);
            {
                // check if we found a SensorStateMap otherwise save a new one
                if (sensorStateMap == null)
                {
                    // The map takes sensorState.ID, so a newly created state has to be saved above
                    // before this point.
                    sensorStateMap = new ProductSensorStateMap(productID, sensorState.ID);
                    this.Save(sensorStateMap);

                }
                else
                {
                    if (sensorStateMap.SensorStateId != sensorState.ID)
                    {
                        sensorStateMap.SensorStateId = sensorState.ID;
                        this.Save(sensorStateMap);
                    }
                }
            }
        }


        public IEnumerable<IAlgosCalibration> GetCalibrationsForSerialNumber(string serialNumber)
        {
            var sensor = this.GetSensorData(serialNumber);

            if (sensor == null)
            {
                // no algo calibration found
                return new List<IAlgosCalibration>();
            }

            var sensorStates = _database.Query<SensorState>().Where(item => item.SensorId == sensor.ID);

            if (!sensorStates.Any())
            {
                // no algo calibration found
                return new List<IAlgosCalibration>();
            }

            // The ids can repeat when several states point to the same calibration. Contains still
            // matches each calibration row at most once.
            var ids = this.CalibrationIdsOfSensor(sensorStates);

            // select the calibrations for the list of calibration ids and filter out the duplicates
            var calibrations = this._database.Query<AlgosCalibration>().Where(item => ids.Contains(item.ID)).Distinct();

            // The result is a deferred query and runs again each time it is enumerated.
            return calibrations;

        }

        private IList<int> CalibrationIdsOfSensor(IEnumerable<SensorState> sensorStates)
        {
            IList<int> ids = new List<int>();

            foreach (var sensorState in sensorStates)
            {
                ids.Add(sensorState.AlgosCalibrationId);
            }
            return ids;

        }

        public void SaveCalibration(string serialNumber, AlgosCalibration calibration)
        {
            // check if a sensor with that serialnumber already exists if not, create a new one
            var sensor = GetSensorData(serialNumber);
            // The calibration is saved first so that its ID is available for the state lookup and
            // the new state below.
            this.Save(calibration);

            var query = _database.Query<SensorState>().Where(s => s.SensorId == sensor.ID && s.AlgosCalibrationId == calibration.ID);

            // A state is only added when this sensor/calibration pair is not stored yet, so saving
            // the same calibration twice keeps a single assignment.
            if (!query.Any())
            {
                // save an assignment between the calibration and the sensors, only if a new calibration
                var sensorState = new SensorState
                {
                    SensorId = sensor.ID,
                    AlgosCalibrationId = calibration.ID
                };
                this.Save(sensorState);
            }
        }

        public Sensor AddSensorData(string serialNumber, byte[] sensorData)
        {
            // look up if serialnumber already exists, if not then create a new record with the serialnumber
            var senso = this.GetSensorData(serialNumber);
            if (senso == null)
            {
                senso = new Sensor { SerialNumber = serialNumber };
            }
            // An existing sensor keeps its serial number and row, and only its data is replaced.
            senso.SensorData = sensorData;
            _database.Save(senso);
            return senso;
        }

        /// <summary>
        /// This looks a calibration up by name and creates it on a miss. The same name always leads
        /// to the same stored calibration.
        /// </summary>
        public AlgosCalibration GetDisplayUnitCalibration(string name)
        {
            var algosCalibration = this._database.Query<AlgosCalibration>().FirstOrDefault(item => item.Name == name);

            // create a new one
            if (algosCalibration == null)
            {
                algosCalibration = new AlgosCalibration
                {
                    Name = name
                };
                _database.Save(algosCalibration);
            }

            return algosCalibration;
        }

        /// <summary>
        /// This looks a sensor up by serial number and creates it on a miss, so it returns a sensor
        /// in every case. The new row holds only the serial number.
        /// </summary>
        public Sensor GetSensorData(string serialNumber)
        {
            var senso = _database.Query<Sensor>().FirstOrDefault(item => item.SerialNumber == serialNumber);
            if (senso == null)
            {
                // create new sensor record and save it
                senso = new Sensor();
                senso.SerialNumber = serialNumber;
                this._database.Save(senso);
            }
            return senso;
        }

        /// <summary>
        /// Drills in the Database from Block through Measurement to Reading
        /// </summary>
        /// <param name="blockId">PK for the block where the measurements belong to</param>
        /// <returns>All measurements with the corresponding readings</returns>
        public Dictionary<IMeasurement, IList<IReading>> GetMeasurementsWithReadings(int blockId)
        {
            var statistics = new Dictionary<IMeasurement, IList<IReading>>();
            var measurements = this.GetMeasurements(blockId);
            // This queries the block's measurements a second time just to collect their IDs.
            var ids = this.GetMeasurementIds(blockId);
            // The readings are narrowed to this block once. The per-measurement Where below is
            // copied into a List, so the dictionary does not keep live queries.
            var filteredReadings = this._database.Query<Reading>().Where(item => ids.Contains(item.MeasurementId));

            foreach (var measurement in measurements)
            {
                var readings = filteredReadings.Where(item => item.MeasurementId == measurement.ID);

                statistics.Add(measurement, new List<IReading>(readings));
            }

            return statistics;
        }

        /// <summary>
        /// Returns a wellstructured object to use the data from blocks until the readings where a specified product has been used.
        /// </summary>
        /// <param name="productId">ID of the product to find all the lower level objects.</param>
        /// <returns>Wellstructured object to use the data from blocks until the readings.</returns>
        public StatisticProductWithBlocks GetProductWithBlocks(int productId)
        {
            var product = this._database.ReadRecord<Product>(productId);
            if (product == null)
            {
                // Null means the product ID does not exist. A product without blocks yields an
                // empty block list instead.
                return null;
            }
            var productWithBlocks = new StatisticProductWithBlocks();

            productWithBlocks.Product = product;
            var blocks = this.GetBlocks(productId);

            var blocksWithMeasurements = new List<StatisticBlockWithMeasurements>();

            foreach (var block in blocks)
            {
                var blockWithMeasurements = new StatisticBlockWithMeasurements();
                blockWithMeasurements.Block = block;
                var measurements = this.GetMeasurements(block.ID);
                var ids = this.GetMeasurementIds(measurements);
                var filteredReadings = this._database.Query<Reading>().Where(item => ids.Contains(item.MeasurementId));
                var measurementsWithReadings = new List<StatisticMeasurementWithReadings>();

                foreach (var measurement in measurements)
                {
                    var measurementWithReadings = new StatisticMeasurementWithReadings();
                    var readings = filteredReadings.Where(item => item.MeasurementId == measurement.ID);
                    measurementWithReadings.Measurement = measurement;
                    // Readings is stored as a deferred query and is evaluated each time a consumer
                    // enumerates it.
                    measurementWithReadings.Readings = readings;
                    measurementsWithReadings.Add(measurementWithReadings);
                }
                blockWithMeasurements.Measurements = measurementsWithReadings;
                blocksWithMeasurements.Add(blockWithMeasurements);
            }

            productWithBlocks.Blocks = blocksWithMeasurements;

            return productWithBlocks;
        }

        /// <summary>
        /// This function is dealing with progression views
        /// </summary>
        /// <param name="productId">ProductID of the chosen product</param>
        /// <returns>Returns amount of all taken measurements</returns>
        public int GetAllMeasurementCount(int productId)
        {
            var count = 0;
            try
            {
                var blockIds = this.GetBlockIds(productId);
                // GetBlockIds is lazy, so the block query runs inside GetMeasurementCount. An
                // error there is logged and yields 0, which looks the same as a product without
                // measurements.
                count = this.GetMeasurementCount(blockIds);
            }
            catch (Exception exception)
            {
                LogManager.TrackError(exception, null, new Dictionary<string, string> { { "ProductId", productId.ToString() } });
            }

            return count;
        }

        public int GetMeasurementCount(IEnumerable<int> blockIds)
        {
            var count = 0;
            try
            {
                // Returns 0 both for an empty blockIds and after a logged failure.
                count = _database.Query<Measurement>().Count(item => blockIds.Contains(item.BlockId));
            }
            catch (Exception e)
            {
                LogManager.TrackError(e);
            }
            return count;
        }

        /// <summary>
        /// This function is dealing with progression views
        /// </summary>
        /// <param name="blockId">BlockID of the block taking the measurements into account.</param>
        /// <returns>Returns amount of all taken measurements in the specified block</returns>
        public int GetMeasurementCount(int blockId)
        {
            var count = 0;
            try
            {
                count = _database.Query<Measurement>().Count(item => item.BlockId == blockId);
            }
            catch (Exception exception)
            {
                LogManager.TrackError(exception, null, new Dictionary<string, string>() { { "BlockId", blockId.ToString() } });
            }

            return count;
        }


        /// <summary>
        /// This function is dealing with progression views
        /// </summary>
        /// <param name="productId">ProductID of the chosen product</param>
        /// <returns>Returns amount of all blocks of the chosen product</returns>
        public int GetBlockCount(int productId)
        {
            var count = 0;
            try
            {
                count = _database.Query<Block>().Count(block => block.ProductId == productId);
            }
            catch (Exception exception)
            {
                LogManager.TrackError(exception, null, new Dictionary<string, string> { { "ProductId", productId.ToString() } });
            }

            return count;
        }

        public IList<Measurement> GetMeasurements(int blockId)
        {
            return this._database.Query<Measurement>().Where(measurement => measurement.BlockId == blockId).ToList();
        }

        public IList<int> GetMeasurementIds(int blockId)
        {
            var measurements = GetMeasurements(blockId);
            return GetMeasurementIds(measurements);
        }

        private IList<int> GetMeasurementIds(IEnumerable<Measurement> measurements)
        {
            return measurements.Select(measurement => measurement.ID).ToList();
        }

        public IEnumerable<Block> GetBlocks(int productId)
        {
            return this._database.Query<Block>().Where(block => block.ProductId == productId);
        }

        private IEnumerable<int> GetBlockIds(int productId)
        {
            return this.GetBlocks(productId).Select(item => item.ID);
        }

        public bool Delete<T>(int id) where T : BaseEntity, new()
        {
            try
            {
                // Any exception is logged and reported as false, the same result the store gives
                // for a failed delete.
                return this._database.Delete<T>(id);
            }
            catch (Exception exc)
            {
                LogManager.TrackError(exc, null, new Dictionary<string, string> { { "id", id.ToString() } });
                return false;
            }
        }

        public void SaveMany<T>(IEnumerable<T> records) where T : BaseEntity
        {
            // The explicit transaction makes the batch all-or-nothing. An empty sequence commits
            // an empty transaction.
            this._database.ExecuteSql("BEGIN TRANSACTION");
            try
            {
                foreach (var record in records)
                {
                    // Each record goes through Save, so every record and property is also logged.
                    this.Save(record);
                }

                this._database.ExecuteSql("COMMIT TRANSACTION");
            }
            catch
            {
                // The rollback runs before the exception is rethrown, so the caller still sees the
                // original error.
                this._database.ExecuteSql("ROLLBACK TRANSACTION");
                throw;
            }

        }

        public ReadingType GetReadingType(MeasurementUnitEnum unit)
        {
            // The algos unit is fixed to mass, and only the displayed unit selects among the
            // reading types.
            return this._database.Query<ReadingType>().FirstOrDefault(rt => rt.AlgosUnit == (int)AlgosUnitEnum.Mass && rt.DisplayedUnit == (int)unit);
        }

        /// <summary>
        /// Checks if this SensorState is already known in the list, if false adds a new SensorState to the database
        /// </summary>
        /// <param name="sensorId">ID of the sensor</param>
        /// <param name="calibrationId">ID of the calibration</param>
        /// <returns>Returns the specified sensorState</returns>
        public SensorState AddSensorState(int sensorId, int calibrationId)
        {
            // Get-or-create: calling again with the same pair returns the stored state instead of
            // adding one.
            var sensorState =
                _database.Query<SensorState>()
                    .FirstOrDefault(item => item.AlgosCalibrationId == calibrationId && item.SensorId == sensorId);
            if (sensorState == null)
            {
                sensorState = new SensorState
                {
                    AlgosCalibrationId = calibrationId,
                    SensorId = sensorId
                };
                _database.Save(sensorState);
            }
            return sensorState;
        }

        /// <summary>
        /// Add a productSensorStateMap to the list
        /// </summary>
        /// <param name="productId">ID of the product</param>
        /// <param name="sensorStateId">ID of the sensorState</param>
        /// <returns>Returns the added productSensorStateMap</returns>
        public ProductSensorStateMap AddProductSensorStateMap(int productId, int sensorStateId)
        {
            // Get-or-create on the exact product/state pair. Unlike SetCalibrationForProduct, a
            // product can end up with maps to several states here.
            var productSensorStateMap =
                _database.Query<ProductSensorStateMap>()
                    .FirstOrDefault(item => item.ProductId == productId && item.SensorStateId == sensorStateId);
            if (productSensorStateMap == null)
            {
                productSensorStateMap = new ProductSensorStateMap
                {
                    ProductId = productId,
                    SensorStateId = sensorStateId
                };
                this._database.Save(productSensorStateMap);
            }
            return productSensorStateMap;
        }

        public void DeleteProduct(string name)
        {
            // Matching is by Description, and only the first match is deleted. Other products with
            // the same description remain.
            var product = _database.Query<Product>().FirstOrDefault(item => item.Description == name);
            if (product != null)
            {
                _database.Delete(product);
            }
        }

        public AlgosAppData GetAlgosAppData(int algosAppDataId)
        {
            return
                _database.Query<AlgosAppData>().FirstOrDefault(rec => rec.ID == algosAppDataId);
        }

        public void SavePen2Calibrations(string serialNumber, IList<IAlgosCalibration> cals)
        {
            // Calibrations are recognized by CalibrationId, not by the table ID.
            var newCalIds = cals.Select(item => item.CalibrationId).ToList();

            // filter out all existing calibrations, list contains only the unknown calibrations
            var knownCalIds = _database.Query<AlgosCalibration>().Where(item => newCalIds.Contains(item.CalibrationId)).ToList().Select(item => item.CalibrationId).ToList();

            foreach (var cal in cals)
            {
                if (!knownCalIds.Contains(cal.CalibrationId))
                {

                    // if calibration is unknown, then save it and find the sensor and map these three together with the sensor_states
                    this.Save((AlgosCalibration)cal);

                    var sensor = GetSensorData(serialNumber);

                    if (sensor == null)
                    {
                        //if we couldn´t read out the sensor but there is a sensor attached, then an error occurred
                        LogManager.TrackError($@"{this}.SavePen2Calibrations(): sensor with serialNumber {serialNumber} not found in DB!",
                            $@"Error in {this}.SavePen2Calibrations()!",
                            new Dictionary<string, string>
                            {
                                { "serialNumber", serialNumber },
                                { "calibrationId", cal.ID.ToString() }
                            });
                        // Leaving here also skips the calibrations that follow in cals.
                        // Calibrations already saved in earlier iterations stay stored.
                        return;
                    }

                    var sensorState = new SensorState
                    {
                        AlgosCalibrationId = cal.ID,
                        SensorId = sensor.ID
                    };
                    this.Save(sensorState);
                }
            }

        }

        #endregion
    }
}
