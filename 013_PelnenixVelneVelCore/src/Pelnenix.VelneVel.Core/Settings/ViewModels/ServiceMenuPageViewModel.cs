/*
 * Backs a service menu page with two commands: one publishes a message asking for USB mode, and
 * the other fills storage with generated test data. Generation asks for a product count. It then
 * saves one sensor, one calibration and a sensor state linking them, and for each product a
 * reading-type map, a sensor-state map, blocks, measurements and one reading per measurement. IDs
 * set by earlier saves link the later records, so the save order matters. A completion dialog is
 * shown at the end, even after cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeviceCommunication.Contract.Messages;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.Infrastructure;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.Tools.Contract;
using Prism.Navigation;
using Prism.Services;

namespace Pelnenix.VelneVel.Core.Settings.ViewModels {
    public class ServiceMenuPageViewModel : ViewModelBaseNavigationAware {
        private readonly IPersistenceService<Product> _pService;
        private readonly IPersistenceService<Block> _blockService;
        private readonly IPersistenceService<Sensor> _sensorService;
        private readonly IPersistenceService<SensorState> _sensorStateService;
        private readonly IPersistenceService<AlgosCalibration> _algosCalService;
        private readonly IPersistenceService<ReadingType> _readingTypeService;
        private readonly IPersistenceService<ProductReadingTypeMap> _productReadingTypeMapService;
        private readonly IPersistenceService<ProductSensorStateMap> _productSensorStateService;
        private IMessenger _messenger;
        private readonly IPageDialogService _pageDialogService;
        private readonly IDataManager _dataManager;

        /// <summary>
        /// Each read of this property builds a new DelegateCommand.
        /// </summary>
        public System.Windows.Input.ICommand SetToUsbModeCommand => new Prism.Commands.DelegateCommand(SetToUsbMode);

        public System.Windows.Input.ICommand GenerateDataCommand => new Prism.Commands.DelegateCommand(GenerateData);

        /// <summary>
        /// Combines the localized build label with the build value from AssemblyAttribute.
        /// </summary>
        public string BuildNumber => $"{Core.Properties.Resources.settings_build_nummer}: {new AssemblyAttribute().Build}";

        // ReSharper disable once TooManyDependencies
        public ServiceMenuPageViewModel(INavigationService navigationService, IMessenger messenger, IPageDialogService pageDialogService, IPersistenceService<Product> pService, IPersistenceService<Block> blockService, IPersistenceService<Sensor> sensorService, IPersistenceService<SensorState> sensorStateService, IPersistenceService<AlgosCalibration> algosCalService, IPersistenceService<ReadingType> readingTypeService, IPersistenceService<ProductReadingTypeMap> productReadingTypeMapService, IPersistenceService<ProductSensorStateMap>productSensorStateService, IDataManager dataManager) : base(navigationService) {
            _messenger = messenger;
            _pageDialogService = pageDialogService;
            _pService = pService;
            _blockService = blockService;
            _sensorService = sensorService;
            _sensorStateService = sensorStateService;
            _algosCalService = algosCalService;
            _readingTypeService = readingTypeService;
            _productReadingTypeMapService = productReadingTypeMapService;
            _productSensorStateService = productSensorStateService;
            _dataManager = dataManager;
        }

        /// <summary>
        /// Runs as an async void command handler, so callers get no task to await.
        /// </summary>
        private async void GenerateData()
        {
            // Yields the chosen option text or the cancel text, and the null check below also
            // covers a null result; only the four listed numbers reach int.Parse.
            string numberOfProducts = await _pageDialogService.DisplayActionSheetAsync(
                "Wie viele? (1 mit 12 Blocks, 2 mit 2 Blocks, 10 und 100 mit je 1 Block)", Properties.Resources.dialog_cancel,
                null, "1", "2", "10", "100");

            // Tick count makes the serial number differ between runs.
            var sensor = new Sensor() {SerialNumber = $"test{DateTime.Now.Ticks}"};

            _sensorService.Save(sensor);

            var algosCal = new AlgosCalibration() {Timestamp = DateTime.Now};
            _algosCalService.Save(algosCal);

            // Reads sensor.ID and algosCal.ID after saving, so it relies on Save having filled
            // them in.
            var sensorState = new SensorState() {SensorId = sensor.ID, AlgosCalibrationId = algosCal.ID};
            _sensorStateService.Save(sensorState);

            // First runs before the cancel check, so at least one reading type must exist even
            // when the dialog is cancelled.
            var rt = _readingTypeService.Query(null).First();

            if (numberOfProducts != null && numberOfProducts != Properties.Resources.dialog_cancel)
            {
                var count = int.Parse(numberOfProducts);

                // Counts from 1 to count inclusive, giving exactly count products.
                for (int i = 1; i < count + 1; i++)
                {
                    var product = new Product();
                    var now = DateTime.Now;
                    product.Description = $"Application_{now.Year}-{now.Month}-{now.Day}.{now.Hour}:{now.Minute}:{now.Second}:{now.Millisecond}";

                    _pService.Save(product);

                    int numberOfMeasurements = 100;
                    int numberOfBlocks = 1;

                    // "1" gives 12 blocks of 100 measurements, so 1200 readings. "2" gives 2
                    // products, each with 2 blocks of 2 measurements. "10" and "100" keep 1 block
                    // of 100 per product, so "100" yields 10,000 measurements.
                    if (count == 1)
                    {
                        numberOfBlocks = 12;
                    }
                    else if (count == 2)
                    {
                        numberOfBlocks = 2;
                        numberOfMeasurements = 2;
                    }

                    // The tolerance band of 122 to 124 encloses every generated value, which stays
                    // between 122.5 and 123.5.
                    var protm = new ProductReadingTypeMap
                    {
                        ProductId = product.ID,
                        ReadingTypeId = rt.ID,
                        ToleranceTop = 124,
                        ToleranceBottom = 122,
                    };

                    _productReadingTypeMapService.Save(protm);
                    var passm = new ProductSensorStateMap(product.ID, sensorState.ID);

                    _productSensorStateService.Save(passm);

                    for (int blNr = 0; blNr < numberOfBlocks; blNr++)
                    {
                        string testerName = "Mustermann";
                        var block = new Block()
                        {
                            ProductId = product.ID,
                            TesterName = testerName
                        };

                        _blockService.Save(block);

                        var measurements = new List<Measurement>();
                        var readings = new List<Reading>();
                        for (int j = 0; j < numberOfMeasurements; j++)
                        {
                            var measurement = new Measurement()
                            {
                                BlockId = block.ID,
                                SensorStateId = sensorState.ID,
                                Timestamp = DateTime.Now
                            };

                            measurement.Timestamp = DateTime.Now;
                            measurement.Comment = $"Measurement {j + 1}";
                            measurements.Add(measurement);
                        }

                        // Measurements are saved before the readings are built, so measurement.ID
                        // is set when each reading references it.
                        _dataManager.SaveMany(measurements);

                        var random = new Random();

                        foreach (var measurement in measurements)
                        {
                            var reading = new Reading()
                            {
                                MeasurementId = measurement.ID,
                                ProductReadingTypeMapId = protm.ID,
                                Value = NextRundom(random, 123),
                                ToleranceTop = protm.ToleranceTop,
                                ToleranceBottom = protm.ToleranceBottom,
                            };

                            readings.Add(reading);
                        }

                        _dataManager.SaveMany(readings);
                    }
                }
            }

            await _pageDialogService.DisplayAlertAsync(
                Properties.Resources.settings_finished,
                Properties.Resources.settings_data_generation_finished,
                Properties.Resources.ok);
        }

        /// <summary>
        /// Spreads NextDouble over one unit around mean, from mean - 0.5 up to but not including
        /// mean + 0.5. For example, mean 123 with NextDouble 0.25 gives 0.25 * 1.0 + 122.5 =
        /// 122.75.
        /// </summary>
        private static double NextRundom(System.Random random, int mean)
        {
            var minimum = mean - 0.5;
            var maximum = mean + 0.5;

            return random.NextDouble() * (maximum - minimum) + minimum;
        }

        private void SetToUsbMode()
        {
            // Only publishes the message and does not wait for or check any reply.
            _messenger.Publish(new SetToUsbModeMessage());
        }
    }
}
