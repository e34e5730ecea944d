/*
 * End-to-end tests that drive the app only through its menu, page view models and their commands,
 * with a pen reached over the device manager and the messenger, and then check what the pages show
 * and what the persistence services and the SQLite file hold. xUnit builds a new instance of the
 * class for each test, so each test gets its own harness, past the data policy, and Dispose ends
 * the pen connection before the harness goes. The helpers build on each other: connecting through
 * SelectThePen, then OpenNewApplication, then CalibrateForTheApplication. Measure subscribes to
 * the messenger before the pen touches down. Where a command shows a choice, the answer is given
 * with PageDialogService.Tap before the command runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using DeviceCommunication;
using DeviceCommunication.Contract;
using DeviceCommunication.Contract.Messages;
using Pelnenix.VelneVel.Core;
using Pelnenix.VelneVel.Core.Controls;
using Pelnenix.VelneVel.Core.Measurements.ViewModels;
using Pelnenix.VelneVel.Core.Measurements.Views;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.Core.Settings.ViewModels;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.UIData.Measurements;
using Prism.Services;
using SQLite;
using VelneVel.Tests.App;
using static VelneVel.Tests.App.AppHarness;
using Xamarin.Forms;
using Xunit;

namespace VelneVel.Tests.Jobs
{
    // Connecting to the virtual pen and measuring into an application's blocks, through the app's pages and view models.
    public class MeasureTests : IDisposable
    {
        /// <summary>
        /// One harness per test instance, so no test sees another's pages, settings or pen.
        /// </summary>
        private readonly AppHarness _app = new AppHarness();

        /// <summary>
        /// Every test starts with the data policy already accepted, so the first menu command
        /// reaches its page.
        /// </summary>
        public MeasureTests()
        {
            _app.AcceptDataPolicy();
        }

        public void Dispose()
        {
            // The device is resolved while the harness still exists; the null-conditional covers
            // tests that never connect, and Wait makes the disconnect finish before disposal.
            _app.Resolve<IDeviceManager>().CurrentDevice?.DisconnectAsync().Wait();
            _app.Dispose();
        }

        /// <summary>
        /// Menu item 0 is both the connection info shown in the menu and, through its Command, the
        /// way to the connection page.
        /// </summary>
        private ConnectionInfoViewModel ConnectionInfo => (ConnectionInfoViewModel)_app.Menu.MenuItems[0];

        private T Resolve<T>() => _app.Resolve<T>();

        // on the connection page: the scan lists the virtual pen, selecting it connects
        private void SelectThePen()
        {
            // Expects the page already shown, opened either from the menu or from a measurement
            // page's connect command.
            var connection = _app.Shown<ConnectionPageViewModel>();
            // The scan must find exactly one device, so Single below cannot fail on a second
            // entry.
            WaitFor(() => connection.DeviceList.Count == 1, "the scan lists the pen");
            connection.SelectedDevice = connection.DeviceList.Single();
            // Connected alone is not enough: waiting for the battery text as well means the pen's
            // first battery report has arrived before anything asserts on it, such as the "87 %"
            // check.
            WaitFor(() => Resolve<IDeviceManager>().IsConnected && ConnectionInfo.BatteryPercentageText != null, "connected");
        }

        // Measure > add an application > back > select it: its measurement page
        private MeasurementPageViewModel OpenNewApplication(string description)
        {
            // Menu item 1 opens the application selection; its ControlButtons[0] creates a new
            // application and opens its edit page.
            _app.Menu.MenuItems[1].Command.Execute(null);
            var select = _app.ViewModel<SelectApplicationPageViewModel>();
            select.ControlButtons[0].Command.Execute(null);
            var edit = _app.ViewModel<EditApplicationPageViewModel>();
            edit.Product.Description = description;
            // Navigating back saves the application. Selecting it by description needs a
            // description that is unique in the list.
            edit.NavigateBackCommand.Execute();
            select.SelectedItem = select.Items.Single(i => i.Name == description);
            // With a pen connected, opening an application asks for the air value, as the test
            // that connects from the measurement page shows. That dialog is answered here so the
            // measurement page comes to the top.
            if (Resolve<IDeviceManager>().IsConnected)
            {
                TakeTheAirValue();
            }
            return _app.Shown<MeasurementPageViewModel>();
        }

        // the measurement page's calibration button: a new calibration of the pen, taken for the application
        private void CalibrateForTheApplication(MeasurementPageViewModel measurement)
        {
            // ChangeMeasurementButtons[2] is the calibration button; the first bottom bar button
            // starts a new calibration on its own edit page, and leaving both pages returns to the
            // measurement page.
            measurement.ChangeMeasurementButtons[2].Command.Execute(null);
            var calibration = _app.ViewModel<CalibrationPageViewModel>();
            calibration.BottomBarButtons[0].Command.Execute(null);
            _app.ViewModel<EditCalibrationPageViewModel>().NavigateBackCommand.Execute();
            calibration.NavigateBackCommand.Execute();
            // The calibration reaches the measurement page later, so it is polled rather than
            // asserted.
            WaitFor(() => measurement.Calibration != null, "the application's calibration is used");
        }

        // a connected pen and a new application with a calibration, on its measurement page
        private MeasurementPageViewModel ConnectAndOpenNewApplication(string description = "Lack")
        {
            // The pen is connected first so that OpenNewApplication takes the air value and the
            // calibration is made with a connected pen.
            _app.Menu.MenuItems[0].Command.Execute(null);
            SelectThePen();
            var measurement = OpenNewApplication(description);
            CalibrateForTheApplication(measurement);
            return measurement;
        }

        // the app asks to hold the pen in the air: OK, and it stays there for a few readings
        private void TakeTheAirValue()
        {
            var messenger = Resolve<IMessenger>();
            var frames = 0;
            // The subscription is made before OK is chosen, so no raw frame sent right after the
            // choice is missed.
            var subscription = messenger.Subscribe<NewRawDataMessage>(m => frames++);
            _app.Choose(Resources.ok);
            // Three raw frames are taken as proof that the air value is being read.
            WaitFor(() => frames >= 3, "the pen in the air");
            // Unsubscribing stops later frames from changing a counter no one reads.
            messenger.UnSubscribe(subscription);
        }

        // the pen goes down on a target and up again; returns what it measured once the app has taken it
        private NewValuesFromDeviceMessage Measure(Action touchdown, Func<bool> taken)
        {
            // The touchdown and the app's taking of the reading are separate events: the message
            // can come before the block has stored the value.
            var messenger = Resolve<IMessenger>();
            NewValuesFromDeviceMessage reading = null;
            // Each new message overwrites the last, so the result is the latest value the pen
            // sent.
            var subscription = messenger.Subscribe<NewValuesFromDeviceMessage>(m => reading = m);
            touchdown();
            // Both conditions must hold. Waiting only for the message would let the caller assert
            // on a block that has not yet counted the reading.
            WaitFor(() => reading != null && taken(), "the reading is taken");
            messenger.UnSubscribe(subscription);
            return reading;
        }

        private List<Measurement> StoredMeasurements(int blockId) =>
            Resolve<IPersistenceService<Measurement>>().Query(m => m.BlockId == blockId).ToList();

        /// <summary>
        /// Single: each stored measurement is expected to have exactly one reading, and anything
        /// else fails the test here.
        /// </summary>
        private Reading StoredReading(int measurementId) =>
            Resolve<IPersistenceService<Reading>>().Query(r => r.MeasurementId == measurementId).Single();

        // Settings > measurement
        private ChangeMeasurementSettingsPageViewModel MeasurementSettings()
        {
            // Menu item 5 opens the settings, whose fourth entry is the measurement settings.
            _app.Menu.MenuItems[5].Command.Execute(null);
            ((MenuItemViewModel)_app.ViewModel<ChangeSettingsPageViewModel>().MenuItems[3]).Command.Execute(null);
            return _app.ViewModel<ChangeMeasurementSettingsPageViewModel>();
        }

        /// <summary>
        /// The option is given before the entry's command runs, so the choice dialog the command
        /// opens is answered with it.
        /// </summary>
        private static void Pick(ChangeMeasurementSettingsPageViewModel settings, int item, string option)
        {
            PageDialogService.Tap(option);
            ((MenuItemViewModel)settings.MenuItems[item]).Command.Execute(null);
        }

        /// <summary>
        /// A time service whose time is set by the test, starting at the current time, so the
        /// inactivity check can be moved forward without real waiting.
        /// </summary>
        private sealed class Clock : ITimeService
        {
            public DateTime Time = DateTime.Now;

            public DateTime Now() => Time;
        }

        private static IEnumerable<Element> Tree(Element element)
        {
            // Walks the element tree depth-first, parent before children.
            yield return element;
            // LogicalChildren is not public on Element, so reflection reads it.
            var children = (IEnumerable<Element>)typeof(Element).GetProperty("LogicalChildren", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(element);
            // The children are copied with ToList before the walk goes deeper.
            foreach (var descendant in children.ToList().SelectMany(Tree)) yield return descendant;
        }

        // a view of the page on top, and the texts its labels show
        private T View<T>() => Tree(_app.Page).OfType<T>().Single();

        /// <summary>
        /// The label texts come in tree order, so indices into this list, such as those into the
        /// statistics page, depend on that view's layout.
        /// </summary>
        private List<string> Texts<T>() where T : Element => Tree(View<T>()).OfType<Label>().Select(l => l.Text).ToList();

        [Fact]
        public void ConnectFromTheMenu_ShowsThePensNameAndBattery_LowBatteryNotifies_DisconnectingIsSeen()
        {
            _app.Menu.MenuItems[0].Command.Execute(null);
            SelectThePen();

            var pen = Resolve<IDeviceManager>().CurrentDevice;
            // The name the pen reports is shown in the menu as it is.
            Assert.Equal("PicoPen VirtualDevice0816", ConnectionInfo.TextConnectedDevice);
            Assert.Equal("87 %", ConnectionInfo.BatteryPercentageText);
            Assert.False(ConnectionInfo.ShowWarningLowBattery);
            Assert.True(_app.Menu.MenuItems[3].CanExecute); // calibration needs a connected pen

            // the pen reports a low battery
            Resolve<IMessenger>().Publish(new BatteryStateMessage(pen, 10, 0));
            Assert.True(ConnectionInfo.ShowWarningLowBattery);
            Assert.Equal("10 %", ConnectionInfo.BatteryPercentageText);
            // Exactly one log entry with the low-battery notification title: the notification is
            // raised once.
            Assert.Single(_app.Log(Resources.all_low_battery_notification_title));

            // the pen goes away
            var hardware = _app.ViewModel<ConnectionPageViewModel>().DeviceList.Single();
            // The pen is disconnected through the device in the connection page's list, not
            // through the device manager, and the app has to notice this by itself. The task is
            // discarded and the result is polled.
            _ = hardware.DisconnectAsync();
            WaitFor(() => ConnectionInfo.TextConnectedDevice == Resources.expert_act_no_connection, "the menu shows no connection");
            Assert.False(Resolve<IDeviceManager>().IsConnected);
            Assert.False(_app.Menu.MenuItems[3].CanExecute);
            Assert.Null(ConnectionInfo.BatteryPercentageText);
        }

        /// <summary>
        /// Connecting from the measurement page, setting tolerances in mm, three readings, closing
        /// the block, and deleting a reading.
        /// </summary>
        [Fact]
        public void MeasureOnFeTwiceAndOnNfOnce_ThreeReadingsInBlock1_ThePagesFollow_CloseTheBlock_DeleteTheLastReading()
        {
            var measurement = OpenNewApplication("Lack");
            // The application is opened before any pen is connected, so its page starts
            // disconnected and the air value is asked only after connecting.
            Assert.False(measurement.IsConnected);
            measurement.ConnectCommand.Execute(null);
            SelectThePen();
            Assert.Equal(Resources.all_force_air_value, _app.Shown<ModalPageViewModel>().Title);
            TakeTheAirValue();
            Assert.Same(measurement, _app.Shown<MeasurementPageViewModel>());
            Assert.Equal("PicoPen VirtualDevice0816", measurement.DeviceInfo);
            CalibrateForTheApplication(measurement);

            // the tolerance arrows of the big number: 80 to 120 µm, in the millimetres the settings choose
            measurement.EditToleranceCommand.Execute(null);
            var edit = _app.ViewModel<EditApplicationPageViewModel>();
            Assert.Equal("mm", edit.FirstProductReadingTypeMap.UnitName);
            // The tolerances are entered in the shown unit, 0.12 mm and 0.08 mm, and are kept in
            // micrometres: the stored top is checked as 120 below.
            edit.FirstProductReadingTypeMap.ToleranceTopValue = 0.12;
            edit.FirstProductReadingTypeMap.ToleranceBottomValue = 0.08;
            edit.NavigateBackCommand.Execute();

            var product = measurement.Product;
            var block = product.ActualBlock;
            // Select with an index waits, for the i-th touchdown, until the block holds i + 1
            // readings; ToList runs them one after another in this order.
            var readings = new Action[] { DebugHelper.MeasureOnFe, DebugHelper.MeasureOnFe, DebugHelper.MeasureOnNf }
                .Select((touchdown, i) => Measure(touchdown, () => block.MeasurementCount == i + 1)).ToList();

            // GroupIndex picks the value out of AValues: 0 on steel, 1 on aluminium.
            Assert.Equal(new[] { 0, 0, 1 }, readings.Select(r => r.GroupIndex)); // steel, steel, aluminium
            var values = readings.Select(r => r.AValues.ElementAt(r.GroupIndex)).ToList(); // µm
            Assert.Single(product.Blocks);
            Assert.Equal("Untercharge 1", product.BlockInfo);
            var stored = StoredMeasurements(block.ID).Select(m => StoredReading(m.ID)).ToList();
            Assert.Equal(values, stored.Select(r => r.Value));
            // The stored State matches the group index of each reading.
            Assert.Equal(new[] { 0, 0, 1 }, stored.Select(r => r.State));
            Assert.All(stored, r => Assert.Equal(120, r.ToleranceTop, 6));
            // With 80 to 120 µm, the two steel readings are in tolerance and the aluminium one is
            // not.
            Assert.Equal(new[] { ReadingValueState.Ok, ReadingValueState.Ok, ReadingValueState.OutOfTolerance },
                block.Measurements.Select(m => m.ActualReading.ValueState));
            // One red flash for the reading out of tolerance and, below, two green ones for those
            // within it.
            WaitFor(() => _app.Log("LED flashes in 255/0/0").Count == 1, "the pen flashes red once");
            Assert.Equal(2, _app.Log("LED flashes in 0/255/0").Count);

            // big number, statistics, histogram and tolerance bars show the block in mm
            var map = product.FirstProductReadingTypeMap;
            // Readings are in micrometres and the page shows millimetres: 101 µm becomes
            // map.ConvertToString(0.101).
            string Shown(double micrometres) => map.ConvertToString(micrometres / 1000);
            Assert.Equal(Shown(values[2]), measurement.ActualDisplayValue);
            var statistics = Texts<StatisticsPage>();
            // Labels 1, 4, 7 and 13 of the statistics view hold the maximum, minimum, mean and
            // count.
            Assert.Equal(new[] { Shown(values.Max()), Shown(values.Min()), Shown(values.Average()), "3" },
                new[] { statistics[1], statistics[4], statistics[7], statistics[13] });
            Assert.Equal(values.Average() / 1000, block.Statistic.MittelwertValue, 9);
            // Readings outside the histogram's classes are counted apart, so the sum over both
            // must give all three.
            Assert.Equal(3, block.HistogramData.Classes.Concat(block.HistogramData.OutsideClasses).Sum(c => c.Count));
            Assert.Equal(3, View<ToleranceLimitBarsControl>().Readings.Count());

            // close the block, measure in the next one, delete that reading
            Assert.True(measurement.ChangeMeasurementButtons[1].IsVisible);
            measurement.CloseBlockCommand.Execute(null);
            Assert.Equal(Resources.all_sub_batch + " 2", product.BlockInfo);
            var second = product.ActualBlock;
            Assert.True(second.IsEmpty);
            Measure(DebugHelper.MeasureOnFe, () => second.MeasurementCount == 1);
            // The OK answers the confirmation that ChangeMeasurementButtons[0] asks before it
            // deletes the last reading.
            PageDialogService.Tap(Resources.ok);
            measurement.ChangeMeasurementButtons[0].Command.Execute(null);
            Assert.True(second.IsEmpty);
            Assert.Empty(StoredMeasurements(second.ID));
            // The three readings in the closed block are not touched by the delete.
            Assert.Equal(3, StoredMeasurements(block.ID).Count);
        }

        [Fact]
        public void AddEditCopyAndSearchApplications_TheChosenOneOpensOnTheMeasurementPage()
        {
            _app.Menu.MenuItems[1].Command.Execute(null);
            var select = _app.ViewModel<SelectApplicationPageViewModel>();
            select.ControlButtons[0].Command.Execute(null);
            var edit = _app.ViewModel<EditApplicationPageViewModel>();
            edit.Product.Description = "Lack A";
            // The article number and the fixed block size go with the application; a fixed block
            // size starts at 5.
            edit.Product.ArticleNumber = 4711;
            edit.FixedBlockSize = true;
            Assert.Equal(5, edit.Product.BlockSize);
            edit.FirstProductReadingTypeMap.ToleranceTopValue = 0.08; // swapped by mistake: kept as 0.08 to 0.12 mm
            edit.FirstProductReadingTypeMap.ToleranceBottomValue = 0.12;
            edit.NavigateBackCommand.Execute();

            var products = Resolve<IPersistenceService<Product>>();
            var maps = Resolve<IPersistenceService<ProductReadingTypeMap>>();
            var a = products.Query(p => p.Description == "Lack A").Single();
            Assert.Equal((4711, 5), (a.ArticleNumber, a.BlockSize));
            var mapA = maps.Query(m => m.ProductId == a.ID).Single();
            // Rounded because the millimetres converted to micrometres need not give exact
            // doubles.
            Assert.Equal((80.0, 120.0), (Math.Round(mapA.ToleranceBottom, 6), Math.Round(mapA.ToleranceTop, 6)));

            // The application to copy is chosen before ControlButtons[1] asks which one.
            PageDialogService.Tap("Lack A");
            select.ControlButtons[1].Command.Execute(null);
            edit = _app.ViewModel<EditApplicationPageViewModel>();
            // StartsWith: the copy's description begins with the original one's.
            Assert.StartsWith("Lack A", edit.Product.Description);
            edit.Product.Description = "Lack B";
            edit.FixedBlockSize = false;
            edit.NavigateBackCommand.Execute();

            var b = products.Query(p => p.Description == "Lack B").Single();
            // The copy keeps the article number; without a fixed block size its block size is
            // stored as 0.
            Assert.Equal((4711, 0), (b.ArticleNumber, b.BlockSize));
            Assert.Equal(mapA.ToleranceTop, maps.Query(m => m.ProductId == b.ID).Single().ToleranceTop);
            Assert.Equal(new[] { "Lack A", "Lack B" }, select.Items.Select(i => i.Name));
            // "Lack B" holds only an uppercase B and "Lack A" holds no b at all, so the single
            // match shows that the search ignores case.
            select.SearchText = "b";
            Assert.Equal("Lack B", select.Items.Single().Name);

            select.SelectedItem = select.Items.Single();
            var measurement = _app.ViewModel<MeasurementPageViewModel>();
            Assert.Equal(b.ID, measurement.Product.ID);
            // The stored 120 µm is shown again as 0.12 mm.
            Assert.Equal(0.12, measurement.Product.FirstProductReadingTypeMap.ToleranceTopValue, 9);
        }

        [Fact]
        public void AtAFixedBlockSizeTheNextBlockStartsByItself_ALongPressDeletesTheLastBlockOrAllValues()
        {
            var measurement = ConnectAndOpenNewApplication();
            measurement.EditToleranceCommand.Execute(null);
            var edit = _app.ViewModel<EditApplicationPageViewModel>();
            edit.FixedBlockSize = true;
            // With a block size of 2, the third reading opens a second block with no closing by
            // hand.
            edit.Product.BlockSize = 2;
            edit.NavigateBackCommand.Execute();

            var product = measurement.Product;
            var touchdowns = new Action[] { DebugHelper.MeasureOnFe, DebugHelper.MeasureOnNf, DebugHelper.MeasureOnFe };
            for (var i = 0; i < touchdowns.Length; i++)
            {
                // The sum runs over all blocks because the reading goes into a new block once the
                // first is full.
                Measure(touchdowns[i], () => product.Blocks.Sum(b => b.MeasurementCount) == i + 1);
            }
            Assert.Equal(new[] { 2, 1 }, product.Blocks.Select(b => b.MeasurementCount));
            Assert.False(measurement.ChangeMeasurementButtons[1].IsVisible); // no closing by hand

            // The long press asks what to delete; the first answer removes the last block and its
            // row in the database.
            PageDialogService.Tap(Resources.measurement_frag_delete_block_values);
            measurement.ChangeMeasurementButtons[0].LongPressedCommand.Execute(null);
            Assert.Equal(new[] { 2 }, product.Blocks.Select(b => b.MeasurementCount));
            Assert.Single(Resolve<IPersistenceService<Block>>().Query(b => b.ProductId == product.ID));

            // The second answer keeps one empty block and removes all of the application's values.
            PageDialogService.Tap(Resources.measurement_frag_delete_application_values);
            measurement.ChangeMeasurementButtons[0].LongPressedCommand.Execute(null);
            Assert.True(product.Blocks.Single().IsEmpty);
            Assert.Empty(StoredMeasurements(product.ActualBlock.ID));
        }

        [Fact]
        public void InFreeRunningMode_TheLiveValueIsShown_AndOneIsStoredOnRequest()
        {
            var settings = MeasurementSettings();
            // Entry 1 of the measurement settings is the measuring mode.
            Pick(settings, 1, Resources.settingsmeasurement_act_free_run_mode);
            settings.NavigateBackCommand.Execute();
            var measurement = ConnectAndOpenNewApplication();
            Assert.True(measurement.FreerunningMode);

            DebugHelper.MeasureOnFe();
            // In free-running mode the live value follows the pen: about 0.1 mm on steel, accepted
            // within 0.002 mm. The block stays empty until a value is saved.
            WaitFor(() => Math.Abs((measurement.FreeRunningReading?.Value ?? 0) - 0.1) < 0.002, "the live value on steel");
            var block = measurement.Product.ActualBlock;
            Assert.Equal(0, block.MeasurementCount);
            measurement.SaveReadingCommand.Execute(null);

            var reading = StoredReading(StoredMeasurements(block.ID).Single().ID);
            // About 100 µm stored, with state 0 as on steel.
            Assert.InRange(reading.Value, 98, 102); // µm
            Assert.Equal(0, reading.State);
            Assert.Equal(reading.Value / 1000, block.ActualMeasurement.ActualReading.Value, 9); // shown in mm
        }

        [Fact]
        public void EditTheBlock_LotNumberLotSizeMissionNumberAndCommentAreStored()
        {
            var measurement = OpenNewApplication("Lack");
            // ControlButtons[1] is the edit button; it asks what to edit, here the block.
            measurement.ControlButtons[1].Command.Execute(null);
            _app.Choose(Resources.all_sub_batch);
            var edit = _app.Shown<EditBlockPageViewModel>();
            edit.Block.LotNumber = 12;
            edit.Block.LotSize = 500;
            edit.Block.MissionNumber = 7;
            edit.Block.Comment = "Charge 12";
            edit.NavigateBackCommand.Execute();

            var block = Resolve<IPersistenceService<Block>>().GetById(measurement.Product.ActualBlock.ID);
            // All four fields are read back from the database, not from the page.
            Assert.Equal((12, 500, 7, "Charge 12"), (block.LotNumber, block.LotSize, block.MissionNumber, block.Comment));
        }

        [Fact]
        public void EditAValue_ItsCommentIsStored_ReMeasuringReplacesIt_DeletingRemovesIt()
        {
            var measurement = ConnectAndOpenNewApplication();
            measurement.EditToleranceCommand.Execute(null);
            var application = _app.ViewModel<EditApplicationPageViewModel>();
            application.FixedBlockSize = true;
            // The block is already full when the first value is measured again, so the new reading
            // must replace that value in place.
            application.Product.BlockSize = 2; // the block is full after two readings: re-measuring stays in it
            application.NavigateBackCommand.Execute();
            var block = measurement.Product.ActualBlock;
            Measure(DebugHelper.MeasureOnFe, () => block.MeasurementCount == 1);
            Measure(DebugHelper.MeasureOnFe, () => block.MeasurementCount == 2);
            var first = (MeasurementUi)block.Measurements.First();

            measurement.SelectedMeasurement = first;
            var edit = _app.ViewModel<EditMeasurementValuePageViewModel>();
            // "#1/2": the first of the block's two values.
            Assert.Equal(Resources.all_sub_batch + " 1 #1/2", edit.BlockInfo);
            first.Comment = "Kante";
            // The first button of the value page measures the value again; the page waits for a
            // new reading until TextWaitForNewValueIsVisible turns false.
            edit.MeasurementValueButtonBarItems[0].Command.Execute(null);
            var nf = Measure(DebugHelper.MeasureOnNf, () => !edit.TextWaitForNewValueIsVisible);
            Assert.Equal(Resources.all_sub_batch + " 1 #1/2", edit.BlockInfo);
            edit.NavigateBackCommand.Execute();

            Assert.Equal(2, block.MeasurementCount);
            Assert.Same(block, Assert.Single(measurement.Product.Blocks));
            // The list shows the first value as taken on aluminium and the second as taken on
            // steel.
            Assert.Equal(new[] { "#1", "NF", "#2", "Fe" }, Texts<MeasurementsList>().Where(t => t == "Fe" || t == "NF" || t.StartsWith("#")));
            var stored = Resolve<IPersistenceService<Measurement>>().GetById(first.ID);
            var reading = StoredReading(first.ID);
            // The comment stays, and the reading is the aluminium value from AValues[1] with state
            // 1.
            Assert.Equal(("Kante", nf.AValues.ElementAt(1), 1), (stored.Comment, reading.Value, reading.State));

            // re-measuring asked for and left without a reading: the next reading is a new one
            measurement.SelectedMeasurement = first;
            _app.ViewModel<EditMeasurementValuePageViewModel>().MeasurementValueButtonBarItems[0].Command.Execute(null);
            _app.ViewModel<EditMeasurementValuePageViewModel>().NavigateBackCommand.Execute();
            // Because the block is full, this reading starts a new block, which holds one reading,
            // and the first value keeps its aluminium state.
            Measure(DebugHelper.MeasureOnFe, () => measurement.Product.ActualBlock.MeasurementCount == 1);
            Assert.Equal(1, StoredReading(first.ID).State);

            measurement.SelectedMeasurement = first;
            // The OK answers the confirmation of the delete button,
            // MeasurementValueButtonBarItems[2], after which the measurement page is shown again.
            PageDialogService.Tap(Resources.ok);
            _app.ViewModel<EditMeasurementValuePageViewModel>().MeasurementValueButtonBarItems[2].Command.Execute(null);
            Assert.Same(measurement, _app.ViewModel<MeasurementPageViewModel>());
            Assert.Equal(1, block.MeasurementCount);
            Assert.DoesNotContain(StoredMeasurements(block.ID), m => m.ID == first.ID);
        }

        [Fact]
        public void PicturesOfTheApplicationTheBlockAndAValue_AreStoredAndShown()
        {
            var measurement = ConnectAndOpenNewApplication();
            var product = measurement.Product;
            var block = product.ActualBlock;
            Measure(DebugHelper.MeasureOnFe, () => block.MeasurementCount == 1);

            // the application's camera button, then the image editor
            measurement.EditToleranceCommand.Execute(null);
            var edit = _app.ViewModel<EditApplicationPageViewModel>();
            // The camera control asks where the picture comes from; once loaded it offers editing.
            edit.CameraViewModel.Command.Execute(null);
            _app.Choose(Resources.all_photo_from_camera);
            WaitFor(() => edit.CameraViewModel.ImageLoaded, "the photo is shown");
            Assert.True(edit.CameraViewModel.ShowEditBtn);
            // The photo is read from the product after loading so that the stored pictures can be
            // compared with it.
            var photo = product.Picture;
            edit.CameraViewModel.EditImageCommand.Execute(null);
            var image = _app.Shown<ImageEditPageViewModel>();
            Assert.NotNull(image.Image);
            // Saving in the image editor without a change must keep the stored picture equal to
            // the photo.
            image.SaveCommand.Execute(null);
            image.NavigateBackCommand.Execute();
            edit.NavigateBackCommand.Execute();
            Assert.Equal(photo, Resolve<IPersistenceService<Product>>().GetById(product.ID).Picture);

            // the measurement page's picture button for the block and the value
            foreach (var option in new[] { Resources.all_sub_batch, Resources.measurement_act_measurement_value })
            {
                // ControlButtons[0] is the picture button; it asks whether the picture is for the
                // block or for the value.
                measurement.ControlButtons[0].Command.Execute(null);
                _app.Choose(option);
            }
            byte[] StoredPictureOfTheBlock() => Resolve<IPersistenceService<Block>>().GetById(block.ID).Picture;
            byte[] StoredPictureOfTheValue() => Resolve<IPersistenceService<Measurement>>().GetById(block.ActualMeasurement.Entity.ID).Picture;
            // The pictures are stored later, so both are polled before they are compared.
            WaitFor(() => StoredPictureOfTheBlock() != null && StoredPictureOfTheValue() != null, "the pictures are stored");
            Assert.Equal(photo, StoredPictureOfTheBlock());
            Assert.Equal(photo, StoredPictureOfTheValue());
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, photo.Take(2)); // the camera's JPEG

            // deleting each picture on the edit page of the application, the block and the value removes it from the database
            foreach (var option in new[] { Resources.batchaddoredit_act_default_name, Resources.all_sub_batch, Resources.measurement_act_measurement_value })
            {
                measurement.ControlButtons[1].Command.Execute(null);
                _app.Choose(option);
                // The edit page is awaited by its binding context leaving the measurement page.
                WaitFor(() => _app.Page.BindingContext != measurement, option);
                // dynamic: the application, block and value edit pages are different view models
                // that share a CameraViewModel and NavigateBackCommand.
                dynamic page = _app.Page.BindingContext;
                Assert.True(page.CameraViewModel.ImageLoaded);
                ((System.Windows.Input.ICommand)page.CameraViewModel.DeleteCommand).Execute(null);
                page.NavigateBackCommand.Execute();
            }
            Assert.Null(Resolve<IPersistenceService<Product>>().GetById(product.ID).Picture);
            Assert.Null(StoredPictureOfTheBlock());
            Assert.Null(StoredPictureOfTheValue());
        }

        [Fact]
        public void AfterTheEnergySavingMinutesWithoutAReading_ThePenIsSwitchedOff_NotInFreeRunningMode()
        {
            ConnectAndOpenNewApplication();
            var settings = MeasurementSettings();
            // Entry 4 sets the energy saving time, here one minute.
            Pick(settings, 4, string.Format(Resources.settingsmeasurement_act_after_x_minutes, 1));
            settings.NavigateBackCommand.Execute();

            // the timer of the pen's InactivityManager waits real minutes: its decision is driven here on a clock of the test
            var clock = new Clock();
            // Uses the connected pen and this clock; each call of After moves the clock, runs
            // CheckShutdown once, and the pen must still be connected.
            var inactivity = new InactivityManager(Resolve<IMessenger>(), Resolve<IDataManager>(), Resolve<IDeviceManager>().CurrentDevice, clock);
            void After(int seconds)
            {
                clock.Time = clock.Time.AddSeconds(seconds);
                inactivity.CheckShutdown();
                Assert.True(Resolve<IDeviceManager>().IsConnected);
            }
            // 59 s: under the minute.
            After(59);
            Measure(DebugHelper.MeasureOnFe, () => true);
            // 118 s after the start but only 59 s after the reading, so the pen stays on.
            After(59); // a reading starts the minute again

            settings = MeasurementSettings();
            Pick(settings, 1, Resources.settingsmeasurement_act_free_run_mode);
            settings.NavigateBackCommand.Execute();
            // In free-running mode, two minutes without a reading do not switch the pen off.
            After(120);

            settings = MeasurementSettings();
            Pick(settings, 1, Resources.settingsmeasurement_act_standard_mode);
            settings.NavigateBackCommand.Execute();
            // After standard mode returns, the test does not call CheckShutdown again: it only
            // waits for the menu to show no connection, and the log must show the switch-off
            // exactly once.
            WaitFor(() => ConnectionInfo.TextConnectedDevice == Resources.expert_act_no_connection, "the pen is switched off");
            Assert.Single(_app.Log("FakeDevice switched off"));
        }

        [Fact]
        public void WithTheLocationSettingOn_AReadingWithoutAFixIsStoredWithoutALocation()
        {
            var settings = MeasurementSettings();
            ((MenuItemViewModel)settings.MenuItems[5]).Command.Execute(null); // the GPS switch
            settings.NavigateBackCommand.Execute();
            // The switch is read back from the stored settings.
            Assert.True(Resolve<IDataManager>().GetSettings().UseGPS);

            var measurement = ConnectAndOpenNewApplication();
            var block = measurement.Product.ActualBlock;
            Measure(DebugHelper.MeasureOnFe, () => block.MeasurementCount == 1);

            // With no location fix the measurement is still stored, with no latitude or longitude.
            Assert.Null(LocationWorkerThread.Instance.LocationGps);
            // The count is read from the SQLite file named in VELNEVEL_DATABASE, not through the
            // persistence services.
            using (var database = new SQLiteConnection(Environment.GetEnvironmentVariable("VELNEVEL_DATABASE")))
            {
                Assert.Equal(1, database.ExecuteScalar<int>("SELECT COUNT(*) FROM Measurement WHERE Latitude IS NULL AND Longitude IS NULL"));
            }
            Assert.NotEmpty(_app.Log(Resources.location_not_available));
            // The location worker is one static instance, so it is stopped here rather than left
            // to outlive this test's harness.
            LocationWorkerThread.Instance.Cancel();
        }
    }
}
