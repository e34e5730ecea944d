/*
 * Collects developer-only actions for exercising the app by hand: location lookup, sound,
 * vibration, dialogs, simulated air-warning messages, theme switching, a virtual device, a forced
 * crash, garbage collection, database reads, clearing and bulk test data, scanning and connecting,
 * and jumping straight to a measurement page. Init stores the Prism container in a static field,
 * and the actions that need services resolve them from it, so Init must run first.
 * AddVirtualDevice keeps its FakeDevice in a static field that SetUnittestMode, MeasureOnFe and
 * MeasureOnNf then act on. The air-warning simulation shares a timer and a step counter between
 * its starter and its callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DeviceCommunication.Ble;
using DeviceCommunication.Contract;
using DeviceCommunication.Contract.Messages;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.SimpleAudioPlayer;
using Plugin.Vibrate;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;
using DataAccess = Pelnenix.VelneVel.DataAccess.SqLite.Contract;
namespace Pelnenix.VelneVel.Core.Settings.ViewModels
{
  public static class DebugHelper
  {
    /// <summary>
    /// Set only by Init and null until then; every helper that resolves a service throws a
    /// NullReferenceException while it is null.
    /// </summary>
    static IContainerProvider _container;

    /// <summary>
    /// Conditional("DEBUG") removes calls made from code built without the DEBUG symbol, so there
    /// _container stays null and IsInitialized reports false.
    /// </summary>
    [Conditional("DEBUG")]
    public static void Init(IContainerProvider container)
    {
      _container = container;
    }

    /// <summary>
    /// Lets callers check whether Init has stored a container before they invoke the helpers.
    /// </summary>
    public static bool IsInitialized
    {
      get { return _container != null; }
    }

    [Conditional("DEBUG")]
    public static void InjectMenuItemsTo(ObservableCollection<ListViewItemViewModelBase> menuItems)
    {
    }

    /// <summary>
    /// async void, so callers can neither await it nor see its failures; every exception is caught
    /// below and reported through LogManager.TrackError instead.
    /// </summary>
    static async void LocationDebugging()
    {
      try
      {
        // success turns false at the first failed check, and the enabled check only runs while
        // availability passed, so at most one of the two messages is logged.
        var success = true;
        if (!CrossGeolocator.Current.IsGeolocationAvailable)
        {
          LogManager.DebugWriteLine("GeoLocatotion not available!");
          success = false;
        }
        if (!CrossGeolocator.Current.IsGeolocationEnabled && success)
        {
          LogManager.DebugWriteLine("GeoLocatotion not enabled!");
          success = false;
        }
        var locator = CrossGeolocator.Current;
        // Desired accuracy in meters for the requests that follow.
        locator.DesiredAccuracy = 100;
        // The last known location is still requested when a check failed, but it is only reported
        // when both checks passed.
        var position = await locator.GetLastKnownLocationAsync();
        if (position != null && success)
        {
          LogManager.DebugWriteLine("FOUND POSITION");
          return;
        }
        if (success)
        {
          // No cached position, so a fresh one is requested with a 20 second timeout, no
          // cancellation token and the heading included.
          position = await locator.GetPositionAsync(TimeSpan.FromSeconds(20), null, true);
          LogManager.DebugWriteLine($"Location: {position.Latitude} {position.Longitude}");
        }
      }
      catch (Exception e)
      {
        LogManager.TrackError(e, "Unable to get location!");
      }
    }

    static void PlaySound()
    {
      var player = CrossSimpleAudioPlayer.Current;
      // Loads the file into the shared player instance before playing it.
      player.Load("Sounds/ok.mp3");
      player.Play();
    }

    static void Vibrate()
    {
      // Vibrates once for one second.
      CrossVibrate.Current.Vibration(TimeSpan.FromSeconds(1));
    }

    static void InfoToast()
    {
      // Each toast helper builds a new InformerService around the container's page dialog service
      // and shows fixed text; the three differ only in the severity method they call.
      var infoeerService = new InformerService(_container.Resolve<IPageDialogService>());
      infoeerService.ShowInfo("Message Box Text", "Caption", true);
    }

    static void ErrorToast()
    {
      var infoeerService = new InformerService(_container.Resolve<IPageDialogService>());
      infoeerService.ShowError("Message Box Text", "Caption", true);
    }

    static void WarningToast()
    {
      var infoeerService = new InformerService(_container.Resolve<IPageDialogService>());
      infoeerService.ShowWarning("Message Box Text", "Caption", true);
    }

    /// <summary>
    /// Set by AddVirtualDevice and used afterwards by SetUnittestMode, MeasureOnFe and MeasureOnNf;
    /// null until a device has been added.
    /// </summary>
    static FakeDevice _fakeHardwareDevice;
    /// <summary>
    /// Non-null while a simulation is running; SimulateAirWarning uses this to ignore repeated
    /// starts.
    /// </summary>
    static Timer _airWarningTimer;
    /// <summary>
    /// 0 before the warning is published, 1 after it; the callback chooses between warning and
    /// cancel from this value.
    /// </summary>
    static int _airWarningStep;

    static void SimulateAirWarning()
    {
      if (_airWarningTimer == null)
      {
        _airWarningStep = 0;
        // One-shot timer: it fires after 10 seconds and Timeout.Infinite disables repeats, so the
        // callback re-arms it itself. Example: started at t=0, the warning is published at 10 s
        // and the cancel at 20 s.
        _airWarningTimer = new Timer(SimulateAirWarningCallback, null, 10000, Timeout.Infinite);
      }
    }

    static void SimulateAirWarningCallback(object state)
    {
      // System.Threading.Timer callbacks run on a thread-pool thread, so both messages are
      // published off the UI thread.
      var messenger = _container.Resolve<IMessenger>();

      if (_airWarningStep == 0)
      {
        LogManager.DebugWriteLine("Simulate AirValueWarningMessage");
        messenger.Publish(new AirValueWarningMessage());
        // Re-arms once more so the cancel step follows 10 seconds later.
        _airWarningTimer.Change(10000, Timeout.Infinite);
      }
      else
      {
        LogManager.DebugWriteLine("Simulate AirValueWarningCancelMessage");
        messenger.Publish(new AirValueWarningCancelMessage());
        // The field is cleared before disposing, so a SimulateAirWarning call from this point on
        // starts a fresh run.
        var tempTimer = _airWarningTimer;
        _airWarningTimer = null;
        tempTimer.Dispose();
      }
      // Goes from 0 to 1 after the warning and to 2 after the cancel; the next start resets it to
      // 0.
      _airWarningStep++;
    }

    /// <summary>
    /// Both theme switches replace Application.Current.Resources as a whole instead of merging, so
    /// resources added to the previous dictionary at runtime are dropped.
    /// </summary>
    static void SwitchToLightTheme()
    {
      Application.Current.Resources = new Themes.LightTheme();
    }

    static void SwitchToDarkTheme()
    {
      Application.Current.Resources = new Themes.DarkTheme();
    }

    public static void AddVirtualDevice()
    {
      var deviceManager = _container.Resolve<IDeviceManager>();
      // Each call creates a new device and overwrites the stored reference, so the helpers below
      // always drive the most recently added one.
      _fakeHardwareDevice = new FakeDevice("VirtualDevice0816");
      deviceManager.AddVirtualDevice(_fakeHardwareDevice);
    }

    static void CrashApp()
    {
      // The current time is appended so each thrown message differs.
      throw new InvalidOperationException("Test Exception Raised" + DateTime.Now);
    }

    static void GcCollect()
    {
      GC.Collect();
      // Blocks until the finalizers queued by the collection above have run.
      GC.WaitForPendingFinalizers();
    }

    static void DbZugriff()
    {
      // Builds a report: the calibration name for the current product, which stays empty after
      // "CalName=" when there is no current product or no calibration, then one line for each
      // calibration of a fixed serial number.
      var txt = "";
      var dataManager = _container.Resolve<IDataManager>();
      var runtimeSettings = _container.Resolve<IRuntimeSettings>();
      IAlgosCalibration algosCalibration = null;
      if (runtimeSettings.CurrentProduct != null)
      {
        algosCalibration = dataManager.GetCalibrationForProduct(runtimeSettings.CurrentProduct.ID, "RRRTODO");
      }
      txt += "CalName=" + algosCalibration?.Name;
      var calxs = dataManager.GetCalibrationsForSerialNumber("DummyNo");
      if (calxs != null)
      {
        foreach (var algosCalibration1 in calxs)
        {
          txt += Environment.NewLine + "Calx=" + algosCalibration1.Name;
        }
      }
      // The alert task is not awaited, so the method returns as soon as the dialog has been
      // requested.
      _container.Resolve<IPageDialogService>().DisplayAlertAsync("DBZugriff", txt, null, "Cancel");
    }

    static void ClearDatabase()
    {
      var db = _container.Resolve<DataAccess.SqLite.Contract.IDatabase>();
      // Empties the database through ClearAllTables with no confirmation step.
      db.ClearAllTables();
    }

    static async void CreateApps()
    {
      // Offers the counts 1, 2, 10 and 100; the check further down treats null and the cancel text
      // as no choice.
      var action = await _container.Resolve<IPageDialogService>().DisplayActionSheetAsync("Wie viele? (1 mit 12 Blocks, 2 mit 2 Blocks, 10 und 100 mit je 1 Block)",
        Properties.Resources.dialog_cancel, null, new[] { "1", "2", "10", "100" });
      var productPersistenceService = _container.Resolve<IPersistenceService<Product>>();
      var blockPersistenceService = _container.Resolve<IPersistenceService<Block>>();
      var measurementPersistenceService = _container.Resolve<IPersistenceService<Measurement>>();
      var readingPersistenceService = _container.Resolve<IPersistenceService<Reading>>();
      var sensorPersistenceService = _container.Resolve<IPersistenceService<Sensor>>();
      var sensorStatePersistenceService = _container.Resolve<IPersistenceService<SensorState>>();
      var calibrationPersistenceService = _container.Resolve<IPersistenceService<AlgosCalibration>>();
      var readingTypePersistenceService = _container.Resolve<IPersistenceService<ReadingType>>();
      var productReadingTypeMapPersistenceService = _container.Resolve<IPersistenceService<ProductReadingTypeMap>>();
      var productSensorStateMapPersistenceService = _container.Resolve<IPersistenceService<ProductSensorStateMap>>();

      // Sensor, calibration and sensor state are saved before the choice is checked, so they are
      // created even when the dialog is cancelled; the tick count gives each serial number a
      // distinct value.
      var sensor = new Sensor
      {
        SerialNumber = $"test{DateTime.Now.Ticks}"
      };
      sensorPersistenceService.Save(sensor);

      var calibration = new AlgosCalibration();
      calibrationPersistenceService.Save(calibration);

      // Built from sensor.ID and calibration.ID after both have been saved, so this order has to
      // be kept.
      var sensorState = new SensorState
      {
        SensorId = sensor.ID,
        AlgosCalibrationId = calibration.ID
      };
      sensorStatePersistenceService.Save(sensorState);

      // First() throws InvalidOperationException when no reading type is stored; every product
      // created below maps to this single type.
      var readingType = readingTypePersistenceService.Query(null).First();
      if (action != null && action != Properties.Resources.dialog_cancel)
      {
        // action is one of the four offered labels at this point, so Parse succeeds.
        var number = int.Parse(action);
        var dataManager = _container.Resolve<IDataManager>();
        // Creates number products, with i running from 1 to number inclusive.
        for (var i = 1; i < number + 1; i++)
        {
          var product = new Product();
          var now = DateTime.Now;
          product.Description = $"DebugApp_{now.Year}-{now.Month}-{now.Day}.{now.Hour}:{now.Minute}:{now.Second}:{now.Millisecond}";
          productPersistenceService.Save(product);

          // Per product, choice 1 gives 12 blocks of 100 readings, choice 2 gives 2 blocks of 2,
          // and 10 or 100 give 1 block of 100. Example: choosing 10 writes 10 products with 1000
          // measurements and 1000 readings in total.
          var numberOfReadings = 100;
          var numberOfBlocks = 1;
          if (number == 1)
          {
            numberOfBlocks = 12;
          }
          else if (number == 2)
          {
            numberOfBlocks = 2;
            numberOfReadings = 2;
          }

          // The tolerance band 122 to 124 encloses every generated value, since NextRundom(rand,
          // 123) stays between 122.5 and 123.5.
          var productReadingTypeMap = new ProductReadingTypeMap
          {
            ProductId = product.ID,
            ReadingTypeId = readingType.ID,
            ToleranceTop = 124,
            ToleranceBottom = 122
          };
          productReadingTypeMapPersistenceService.Save(productReadingTypeMap);

          var productSensorStateMap = new ProductSensorStateMap(product.ID, sensorState.ID);
          productSensorStateMapPersistenceService.Save(productSensorStateMap);

          for (var k = 0; k < numberOfBlocks; k++)
          {
            const string name = "Mustermann";
            var block = new Block
            {
              ProductId = product.ID,
              TesterName = name
            };
            blockPersistenceService.Save(block);

            var measurements = new List<Measurement>();
            var readings = new List<Reading>();

            for (var j = 0; j < numberOfReadings; j++)
            {
              var measurement = new Measurement
              {
                BlockId = block.ID,
                SensorStateId = sensorState.ID,
                Timestamp = DateTime.Now
              };

              measurement.Timestamp = DateTime.Now;
              measurement.Comment = $"Measurement {j + 1}";
              measurements.Add(measurement);
            }
            // Measurements are saved before the readings are built because each reading takes its
            // measurement.ID.
            dataManager.SaveMany(measurements);

            // A new Random is created for each block.
            var rand = new Random();

            foreach (var measurement in measurements)
            {
              var reading = new Reading
              {
                MeasurementId = measurement.ID,
                ProductReadingTypeMapId = productReadingTypeMap.ID,
                Value = NextRundom(rand, 123),
                ToleranceTop = productReadingTypeMap.ToleranceTop,
                ToleranceBottom = productReadingTypeMap.ToleranceBottom
              };
              readings.Add(reading);
            }
            dataManager.SaveMany(readings);
          }
        }
      }
    }

    /// <summary>
    /// Returns a uniform value in [mean - 0.5, mean + 0.5). Example: mean 123 and NextDouble 0.25
    /// give 0.25 * 1 + 122.5 = 122.75.
    /// </summary>
    static double NextRundom(Random random, int mean)
    {
      var min = mean - 0.5;
      var max = mean + 0.5;
      var result = random.NextDouble() * (max - min) + min;
      return result;
    }

    public static async Task ConnectTo(string partOfDeviceName)
    {
      var messenger = _container.Resolve<IMessenger>();
      var dm = _container.Resolve<IDeviceManager>();
      // For each added device whose name contains the given text (an ordinal, case-sensitive
      // match), a connection is started without being awaited.
      var sub = messenger.Subscribe<DeviceListChangedMessage>(msg =>
      {
        if (msg.ChangingType == DeviceListChangingType.DeviceAdded && msg.Device.Name.Contains(partOfDeviceName))
        {
          dm.ConnectToDeviceAsync(msg.Device);
        }
      }, true);

      // The subscription lives only while the scan runs; removing it afterwards stops later device
      // additions from starting connections.
      await dm.ScanForDevicesAsync();
      messenger.UnSubscribe(sub);
    }

    public static async Task GotoProduct(INavigationService navigationService, int productId)
    {
      const string pageName = "MeasurementPage";
      const string selectApplicationPage = "SelectApplicationPage";
      const string masterPage = "MainMasterDetailPage";
      const string navigationPage = "NavigationPage";
      try
      {
        // Builds the full stack of master page, navigation page, application list and measurement
        // page, passing the product as ApplicationId in the query string.
        await navigationService.FiNavigateAsync($"{masterPage}/{navigationPage}/{selectApplicationPage}/{pageName}?ApplicationId={productId}");
      }
      catch (Exception o)
      {
        // On any navigation failure the error is written to the console and the same stack is
        // rebuilt without the measurement page.
        Console.WriteLine(@"Navigation zu Produkt mit ID=" + productId + " nicht moeglich!");
        Console.WriteLine(o);
        //No product found by id -> goto application list
        await navigationService.FiNavigateAsync($"{masterPage}/{navigationPage}/{selectApplicationPage}");
      }

    }

    public static void SetUnittestMode()
    {
      // Has no effect until AddVirtualDevice has stored a device.
      if (_fakeHardwareDevice != null)
        _fakeHardwareDevice.RepeatedSimulation = false;
    }

    public static void MeasureOnFe()
    {
      // Both measure helpers forward to the stored device and do nothing when none has been added.
      _fakeHardwareDevice?.MeasureOnFe();
    }

    public static void MeasureOnNf()
    {
      _fakeHardwareDevice?.MeasureOnNf();
    }
  }
}
