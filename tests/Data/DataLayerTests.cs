/*
 * Opens a DataManager with schema synchronization and initialization over a temporary SQLite file.
 * Open can be called again after Close to reopen the same file, as a restart would. The
 * RuntimeSettings instance is kept across reopening. The tests cover surviving settings, how new
 * applications and copies are named, calibrations kept per serial number, deleting an application
 * with its data, and refusing a duplicate name.
 */
using System;
using System.IO;
using System.Linq;
using Pelnenix.VelneVel.DataAccess.Impl;
using Pelnenix.VelneVel.DataAccess.SqLite.Impl;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Contract.Settings;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.DataModel.Impl.Settings;
using Xunit;

namespace VelneVel.Tests.Data
{
    public sealed class DataLayerTests : IDisposable
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), $"velnevel-data-{Guid.NewGuid():N}.db3");
        /// <summary>
        /// Not readonly, because Open replaces both fields when the file is reopened.
        /// </summary>
        private Database _database;
        private DataManager _dataManager;
        private readonly RuntimeSettings _runtimeSettings = new RuntimeSettings();

        public DataLayerTests() => Open();

        private void Open()
        {
            _database = new Database(_file);
            // The schema synchronizer scans the assembly that holds Settings for the types to map.
            _dataManager = new DataManager(_database,
                new DbSchemaSynchronizer(_database, new[] { typeof(Settings).Assembly }),
                new DbInitializer(_database), _runtimeSettings);
        }

        /// <summary>
        /// A new service over the current database on each call, so it never holds a database that
        /// has been closed.
        /// </summary>
        private ProductPersistenceService Products() => new ProductPersistenceService(_database,
            new PersistenceServiceSqlite<ProductReadingTypeMap>(_database), new PersistenceServiceSqlite<ProductSensorStateMap>(_database),
            new PersistenceServiceSqlite<Block>(_database), _runtimeSettings);

        private int[] ReadingTypeIds() => new PersistenceServiceSqlite<ReadingType>(_database).Query().Select(r => r.ID).ToArray();

        public void Dispose()
        {
            _database.Close();
            File.Delete(_file);
        }

        [Fact]
        public void SettingsAndExportSettingsSurviveReopening()
        {
            var settings = _dataManager.GetSettings();
            // A fresh database starts with language key DE and three reading types, which is
            // checked after reopening.
            Assert.Equal("DE", settings.LanguageKey);
            settings.UserName = "Tester";
            settings.MeasurementUnit = MeasurementUnitEnum.Mil;
            _dataManager.SaveSettings(settings);
            settings.ExportSettings.CsvSeparator = "|";
            settings.ExportSettings.DecimalPlaces = EnumDecimalPlaces.High;
            _dataManager.SaveExportSettings(settings.ExportSettings);

            _database.Close();
            Open();

            var reread = _dataManager.GetSettings();
            Assert.Equal(MeasurementUnitEnum.Mil, reread.MeasurementUnit);
            // After reopening, the saved user name shows up in the runtime settings as the tester
            // name.
            Assert.Equal("Tester", _runtimeSettings.TesterName);
            Assert.Equal("|", reread.ExportSettings.CsvSeparator);
            Assert.Equal(EnumDecimalPlaces.High, reread.ExportSettings.DecimalPlaces);
            Assert.Equal(3, ReadingTypeIds().Length);
            Assert.NotNull(_dataManager.GetReadingType(MeasurementUnitEnum.Micrometer));
        }

        [Fact]
        public void NewApplicationAndItsCopy()
        {
            _runtimeSettings.TesterName = "Anna";
            var products = Products();
            // One reading type is assigned. The application gets the next number, one block
            // carrying the runtime tester name, and one reading-type map.
            var product = products.InsertNewComplete(ReadingTypeIds().Take(1));

            Assert.Equal("Anwendung 1", ((Product)product).Description);
            Assert.Equal(1, _dataManager.GetBlockCount(product.ID));
            Assert.Equal("Anna", _dataManager.GetBlocks(product.ID).Single().TesterName);
            var maps = new PersistenceServiceSqlite<ProductReadingTypeMap>(_database);
            Assert.Single(maps.Query(m => m.ProductId == product.ID));

            // Copies take the source name plus " - Kopie". A second copy gets "(1)" appended, and
            // each copy keeps one map and one block.
            var copy = products.CopyComplete(product.ID);
            var second = products.CopyComplete(product.ID);
            Assert.Equal("Anwendung 1 - Kopie", copy.Description);
            Assert.Equal("Anwendung 1 - Kopie(1)", second.Description);
            Assert.Single(maps.Query(m => m.ProductId == copy.ID));
            Assert.Equal(1, _dataManager.GetBlockCount(copy.ID));
            // A lower-case "kopie" finds both copies.
            Assert.Equal(2, products.GetAllFilteredByDescription("kopie").Count());

            // a new one after a deletion: the number that the count gives is taken, the next one is used
            Assert.Equal("Anwendung 4", ((Product)products.InsertNewComplete(ReadingTypeIds().Take(1))).Description);
            // Four applications exist before this delete and three after it. "Anwendung 4" is
            // still taken, so the next name is "Anwendung 5".
            _dataManager.Delete<Product>(copy.ID);
            Assert.Equal("Anwendung 5", ((Product)products.InsertNewComplete(ReadingTypeIds().Take(1))).Description);
        }

        [Fact]
        public void CalibrationAssignedToApplicationForSensor()
        {
            var product = Products().InsertNewComplete(ReadingTypeIds());
            // Saved under serial SN-1, but not linked to the application until
            // SetCalibrationForProduct runs.
            var calibration = new AlgosCalibration { Name = "Stahl", Data = new byte[] { 1, 2 } };
            _dataManager.SaveCalibration("SN-1", calibration);
            Assert.Null(_dataManager.GetCalibrationForProduct(product.ID, "SN-1"));

            _dataManager.SetCalibrationForProduct(product.ID, "SN-1", calibration.ID);

            Assert.Equal("Stahl", _dataManager.GetCalibrationForProduct(product.ID, "SN-1").Name);
            Assert.Equal(calibration.ID, _dataManager.GetCalibrationsForSerialNumber("SN-1").Single().ID);
            // The link is per serial number, so another serial finds no calibration.
            Assert.Null(_dataManager.GetCalibrationForProduct(product.ID, "SN-2"));
        }

        [Fact]
        public void CountsAndDeletingAnApplicationWithItsData()
        {
            var product = Products().InsertNewComplete(ReadingTypeIds().Take(1));
            var calibration = new AlgosCalibration { Name = "K" };
            _dataManager.SaveCalibration("SN-1", calibration);
            _dataManager.SetCalibrationForProduct(product.ID, "SN-1", calibration.ID);
            // The sensor state map exists once the calibration is assigned. Its id is used for the
            // measurements below.
            var sensorStateId = _dataManager.GetProductSensorStateMap(product.ID, "SN-1").SensorStateId;
            var map = new PersistenceServiceSqlite<ProductReadingTypeMap>(_database).Query(m => m.ProductId == product.ID).Single();
            var second = new Block { ProductId = product.ID };
            Assert.True(_dataManager.Save(second));
            var blocks = _dataManager.GetBlocks(product.ID).ToList();
            // Zip pairs the first block with 2 measurements and the second with 1, so 3 in total.
            // Each measurement gets one reading, with values 10, 11, and 10.
            foreach (var (block, count) in blocks.Zip(new[] { 2, 1 }))
            {
                for (var i = 0; i < count; i++)
                {
                    var measurement = new Measurement { BlockId = block.ID, SensorStateId = sensorStateId };
                    _dataManager.Save(measurement);
                    _dataManager.Save(new Reading { MeasurementId = measurement.ID, ProductReadingTypeMapId = map.ID, Value = 10 + i });
                }
            }

            Assert.Equal(2, _dataManager.GetBlockCount(product.ID));
            Assert.Equal(3, _dataManager.GetAllMeasurementCount(product.ID));
            Assert.Equal(2, _dataManager.GetMeasurementCount(blocks[0].ID));
            // Both measurements in the first block have exactly one reading.
            Assert.Equal(2, _dataManager.GetMeasurementsWithReadings(blocks[0].ID).Values.Count(r => r.Count == 1));

            // Deleting the application also removes its blocks, measurements, readings, and
            // reading-type maps.
            Assert.True(_dataManager.Delete<Product>(product.ID));

            Assert.Equal(0, _database.Count<Block>());
            Assert.Equal(0, _database.Count<Measurement>());
            Assert.Equal(0, _database.Count<Reading>());
            Assert.Equal(0, _database.Count<ProductReadingTypeMap>());
        }

        [Fact]
        public void SecondApplicationOfTheSameNameIsRefused()
        {
            // Save returns false for a second application with the same description, and only one
            // is kept.
            Assert.True(_dataManager.Save(new Product { Description = "Lack" }));
            Assert.False(_dataManager.Save(new Product { Description = "Lack" }));
            Assert.Single(Products().GetAllFilteredByDescription("Lack"));
        }
    }
}
