/*
 * Drives the app through an AppHarness with the virtual pen, calibrating and normalizing it on the
 * calibration, normalization and standard pages. It checks what the data manager stores for the
 * application and pen. xUnit builds a new instance per test, so each test starts with a fresh
 * harness whose data policy is accepted and pen connected, and Dispose disconnects the pen before
 * the harness goes. The helpers run in page order: OpenNewApplication reaches a measurement page
 * with its air value set, AddAndStartFeCalibration opens the normalization page, and Measure and
 * EnterStandard alternate for the base and each standard.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using DeviceCommunication.Contract;
using DeviceCommunication.Contract.Messages;
using Pelnenix.VelneVel.Core.Controls;
using Pelnenix.VelneVel.Core.Measurements.ViewModels;
using Pelnenix.VelneVel.Core.Measurements.Views;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.Core.Settings.ViewModels;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.Tools.Contract;
using Prism.Services;
using VelneVel.Tests.App;
using static VelneVel.Tests.App.AppHarness;
using Xunit;

namespace VelneVel.Tests.Jobs
{
    // Calibrating and normalizing the virtual pen through the app's pages, and giving an application its calibration.
    public class CalibrationTests : IDisposable
    {
        private readonly AppHarness _app = new AppHarness();

        public CalibrationTests()
        {
            _app.AcceptDataPolicy();
            _app.ConnectPen("VirtualDevice").Wait();
        }

        public void Dispose()
        {
            // Pen resolves through the harness, so the disconnect has to come before the harness
            // is disposed; the null check covers the case where no device is current.
            Pen?.DisconnectAsync().Wait();
            _app.Dispose();
        }

        /// <summary>
        /// Read anew on each use, so it names whatever device the manager holds at that moment.
        /// </summary>
        private IPenDevice Pen => _app.Resolve<IDeviceManager>().CurrentDevice;

        /// <summary>
        /// The FE item's name on the edit page, matched by exact string in the lookups below.
        /// </summary>
        private static readonly string Fe = Resources.calibration_act_title + " FE";

        // Measure > add an application > back > select it > the pen's air value: its measurement page
        private MeasurementPageViewModel OpenNewApplication()
        {
            _app.Menu.MenuItems[1].Command.Execute(null);
            var select = _app.Shown<SelectApplicationPageViewModel>();
            select.ControlButtons[0].Command.Execute(null);
            _app.Shown<EditApplicationPageViewModel>().NavigateBackCommand.Execute();
            // The application just added is taken to be the last item of the list.
            select.SelectedItem = select.Items.Last();
            var frames = 0;
            var messenger = _app.Resolve<IMessenger>();
            // The counter subscribes before the OK so that only frames arriving after it are
            // counted. It is removed once the wait ends, since the lambda would otherwise keep
            // counting.
            var subscription = messenger.Subscribe<NewRawDataMessage>(m => frames++);
            _app.Choose(Resources.ok); // the page takes the pen's next reading as its air value: wait for it before the pen goes down
            WaitFor(() => frames > 3);
            messenger.UnSubscribe(subscription);
            return _app.Shown<MeasurementPageViewModel>();
        }

        // on the calibration page: a new calibration, its FE calibration begun with the given number of standards
        private (EditCalibrationPageViewModel, NormalizationPageViewModel) AddAndStartFeCalibration(int standards)
        {
            _app.Shown<CalibrationPageViewModel>().BottomBarButtons[0].Command.Execute(null);
            var edit = _app.Shown<EditCalibrationPageViewModel>();
            // Checking FE opens the choice of how many standards to measure. The option text is
            // built from the count and the step resource, so two standards chooses "2 - " followed
            // by that resource.
            edit.CalibrationItemViewModels.Single(i => i.Name == Fe).IsNormalized = true;
            _app.Choose($"{standards} - {Resources.calibrationaddoredit_act_step}");
            return (edit, _app.Shown<NormalizationPageViewModel>());
        }

        // the pen goes down and up, the page takes the value
        private static void Measure(NormalizationPageViewModel page, Action touchdown)
        {
            touchdown();
            // OK becomes enabled once the page holds a value from the touchdown, so callers may
            // press it as soon as this returns.
            WaitFor(() => page.IsOkEnabled);
        }

        // the standard's thickness on AskForStandardPage; the page then shows the step for it
        private void EnterStandard(NormalizationPageViewModel page, double value)
        {
            var standard = _app.Shown<AskForStandardPageViewModel>();
            var title = page.Title;
            standard.StandardValue = value;
            standard.NavigateBackCommand.Execute();
            // The title is captured before leaving the standard page. Waiting for it to change,
            // not just for the normalization page, keeps the next Measure from running against the
            // previous step.
            WaitFor(() => _app.Page is NormalizationPage && page.Title != title);
        }

        /// <summary>
        /// Single doubles as the check that exactly one calibration has that name.
        /// </summary>
        private CalibrationViewModel Listed(string name) => _app.Shown<CalibrationPageViewModel>().Calibrations.Single(c => c.Name == name);

        /// <summary>
        /// Null when the product has no calibration for this pen, which the deletion test relies
        /// on.
        /// </summary>
        private string CalibrationOf(MeasurementPageViewModel measurement) =>
            _app.Resolve<IDataManager>().GetCalibrationForProduct(measurement.Product.ID, Pen.Name)?.Name;

        [Fact]
        public void CalibrationWithTwoStandards_AssignedToAnApplication_ChangesItsReading()
        {
            var measurement = OpenNewApplication();
            // The third of the measurement page's buttons opens the calibration page.
            measurement.ChangeMeasurementButtons[2].Command.Execute(null);
            var (edit, normalization) = AddAndStartFeCalibration(2);
            Assert.Equal(Resources.calibration_act_title + " 1", edit.CalibrationName);

            // the virtual pen has no bare base: its touchdown on aluminium, a larger signal than coated steel, stands in for it
            Measure(normalization, DebugHelper.MeasureOnNf);
            normalization.OkCommand.Execute(null);
            EnterStandard(normalization, 110);
            Measure(normalization, DebugHelper.MeasureOnFe);
            normalization.OkCommand.Execute(null);
            EnterStandard(normalization, 130);
            Measure(normalization, DebugHelper.MeasureOnFe);
            normalization.OkCommand.Execute(null);

            // After the second standard the same edit page returns, showing the standards as a
            // range.
            Assert.Same(edit, _app.Shown<EditCalibrationPageViewModel>());
            Assert.Equal("110 µm - 130 µm", edit.CalibrationItemViewModels.Single(i => i.Name == Fe).CoatingThicknesses);
            edit.SaveCommand.Execute(null);
            edit.NavigateBackCommand.Execute();
            _app.Shown<CalibrationPageViewModel>().NavigateBackCommand.Execute();
            Assert.Same(measurement, _app.Shown<MeasurementPageViewModel>());
            var stored = _app.Resolve<IDataManager>().GetCalibrationForProduct(measurement.Product.ID, Pen.Name);
            Assert.Equal(Resources.calibration_act_title + " 1", stored.Name);
            Assert.Contains(stored.Data, b => b != 0); // what the algorithm wrote back through its callback

            // Subscribing before the touchdown catches its message. The wait also needs the
            // measurement page's reading, since the message can arrive before the page has taken
            // it.
            var messenger = _app.Resolve<IMessenger>();
            NewValuesFromDeviceMessage reading = null;
            var subscription = messenger.Subscribe<NewValuesFromDeviceMessage>(m => reading = m);
            DebugHelper.MeasureOnFe();
            WaitFor(() => reading != null && measurement.Product.ActualBlock.ActualMeasurement?.ActualReading != null);
            messenger.UnSubscribe(subscription);
            // the same count rates without a calibration: the stand-in's rule D = 100 µm * (10000 / r - 1)
            var x = reading.XValues.ToArray();
            // A magnitude of 5000 gives 100 * (10000 / 5000 - 1) = 100 µm uncalibrated. The
            // calibrated value, by contrast, lies between the two standards at 115 to 125 µm.
            Assert.InRange(100 * (10000 / Math.Sqrt((double)x[0] * x[0] + (double)x[1] * x[1]) - 1), 99, 101);
            Assert.InRange(reading.AValues.ElementAt(0), 115, 125);
            // The measurement page keeps the value in mm, so 120 µm shows as 0.12; the comparison
            // holds to six decimals.
            Assert.Equal(reading.AValues.ElementAt(0) / 1000, measurement.Product.ActualBlock.ActualMeasurement.ActualReading.Value, 6); // in mm

            // from the menu: the pen's calibrations; the stored one shows its standards again
            _app.Menu.MenuItems[3].Command.Execute(null);
            var listed = Listed(Resources.calibration_act_title + " 1");
            // The listed calibration names its FE part as C.FE.
            Assert.Contains("C.FE", listed.CalInfoNames);
            _app.Shown<CalibrationPageViewModel>().SelectedItem = listed;
            Assert.Equal("110 µm - 130 µm", _app.Shown<EditCalibrationPageViewModel>().CalibrationItemViewModels.Single(i => i.Name == Fe).CoatingThicknesses);
        }

        [Fact]
        public void ASecondCalibrationOfTheSameNameGetsItsNumber_TheChosenOneIsAssigned_DeletingItLeavesTheApplicationWithoutOne()
        {
            var measurement = OpenNewApplication();
            var first = Resources.calibration_act_title + " 1";
            measurement.ChangeMeasurementButtons[2].Command.Execute(null);
            var calibrations = _app.Shown<CalibrationPageViewModel>();
            // Leaving the first new edit page at once still keeps that calibration, which is why
            // the next one is proposed with 2.
            calibrations.BottomBarButtons[0].Command.Execute(null);
            _app.Shown<EditCalibrationPageViewModel>().NavigateBackCommand.Execute();
            calibrations.BottomBarButtons[0].Command.Execute(null);
            var second = _app.Shown<EditCalibrationPageViewModel>();
            Assert.Equal(Resources.calibration_act_title + " 2", second.CalibrationName);
            second.CalibrationName = first;
            // Only dialogs shown after this count are searched, so older ones cannot satisfy the
            // check.
            var dialogs = PageDialogService.Shown.Count;
            second.NavigateBackCommand.Execute();

            Assert.Contains(PageDialogService.Shown.Skip(dialogs), d => d.Contains(Resources.calibrationaddoredit_act_name_exists_changed));
            // Renaming to a taken name appends (1) rather than replacing the existing calibration.
            // The names are sorted so the check does not depend on list order.
            Assert.Equal(new[] { first, first + "(1)" }, _app.Shown<CalibrationPageViewModel>().Calibrations.Select(c => c.Name).OrderBy(n => n));
            Assert.Equal(first + "(1)", CalibrationOf(measurement)); // a calibration added for the application is its calibration

            // Selecting from the list assigns the calibration to the application and returns to
            // its measurement page.
            calibrations.SelectedItem = Listed(first);
            Assert.Same(measurement, _app.Shown<MeasurementPageViewModel>());
            Assert.Equal(first, CalibrationOf(measurement));
            Assert.NotNull(measurement.Calibration);

            measurement.ChangeMeasurementButtons[2].Command.Execute(null);
            calibrations = _app.Shown<CalibrationPageViewModel>();
            Listed(first).Selected = true;
            // Tap sets the answer for the coming confirmation before the delete button raises it;
            // without it the dialog is cancelled, as the data manager tests show.
            PageDialogService.Tap(Resources.ok);
            calibrations.BottomBarButtons[1].Command.Execute(null);
            Assert.Equal(first + "(1)", calibrations.Calibrations.Single().Name);
            // Deleting the assigned calibration leaves the product with none, even though another
            // calibration remains.
            Assert.Null(CalibrationOf(measurement));
            calibrations.NavigateBackCommand.Execute();
            Assert.Same(measurement, _app.Shown<MeasurementPageViewModel>());
            Assert.Null(measurement.Calibration);
        }

        [Fact]
        public void NormalizationPage_DeleteTakesBackAValue_AStandardBelowTheBaseIsAnError_SkipAndCancel_ANormalizationOnItsOwn()
        {
            OpenNewApplication().ChangeMeasurementButtons[2].Command.Execute(null);
            var (edit, normalization) = AddAndStartFeCalibration(2);
            // A new FE calibration shows no skip button; it appears later in this test, once the
            // FE normalization is set.
            Assert.False(normalization.ShowSkip);
            Measure(normalization, DebugHelper.MeasureOnFe);
            Assert.Equal(1, normalization.Count);
            // Delete takes back the one value: the count drops to zero, OK is disabled again and
            // the display returns to its placeholder.
            normalization.DeleteCommand.Execute(null);
            Assert.Equal(0, normalization.Count);
            Assert.False(normalization.IsOkEnabled);
            Assert.Equal("---", normalization.DisplayValue);
            Measure(normalization, DebugHelper.MeasureOnFe);
            normalization.OkCommand.Execute(null);

            // the first standard measures as thick as the base: the algorithm refuses it, the calibration ends
            EnterStandard(normalization, 50);
            Measure(normalization, DebugHelper.MeasureOnFe);
            normalization.OkCommand.Execute(null);
            WaitFor(() => _app.Log("Toast").Any(l => l.EndsWith(Resources.calibrationaddoredit_act_error_small)));
            // After the error the user is back on the same edit page. The FE calibration is unset,
            // but the FE normalization from the base measurement remains.
            Assert.IsType<EditCalibrationPage>(_app.Page);
            Assert.Same(edit, _app.Page.BindingContext);
            var fe = edit.CalibrationItemViewModels.Single(i => i.Name == Fe);
            Assert.False(fe.IsNormalized);
            Assert.True(edit.CalibrationItemViewModels.Single(i => i.Name == Resources.normalization_act_title + " FE").IsNormalized);

            // normalized now: the base may be skipped; cancelling the standard leaves FE uncalibrated
            fe.IsNormalized = true;
            _app.Choose($"1 - {Resources.calibrationaddoredit_act_step}");
            normalization = _app.Shown<NormalizationPageViewModel>();
            Assert.True(normalization.ShowSkip);
            normalization.SkipCommand.Execute(null);
            var standard = _app.Shown<AskForStandardPageViewModel>();
            // The entry is a private field of the page, reached by reflection, so its name has to
            // match the field on AskForStandardPage or this lookup fails.
            var entry = (EntryWithNumericKeyboard)typeof(AskForStandardPage).GetField("StandardValueEntry", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_app.Page);
            entry.Text = "12";
            entry.Text = "12x"; // not a number: refused
            Assert.Equal("12", entry.Text);
            // The refused text leaves both the entry and the bound value at 12.
            Assert.Equal(12, standard.StandardValue);
            EnterStandard(normalization, 12);
            // Cancel on a standard drops the calibration: FE is unchecked and shows no
            // thicknesses.
            normalization.CancelCommand.Execute(null);
            Assert.Same(edit, _app.Shown<EditCalibrationPageViewModel>());
            Assert.False(fe.IsNormalized);
            Assert.Equal("", fe.CoatingThicknesses);

            // the NF normalization on its own
            var nf = edit.CalibrationItemViewModels.Single(i => i.Name == Resources.normalization_act_title + " NF");
            // Checking a normalization item opens the normalization page directly, with no choice
            // of standards.
            nf.IsNormalized = true;
            normalization = _app.Shown<NormalizationPageViewModel>();
            Measure(normalization, DebugHelper.MeasureOnNf);
            normalization.OkCommand.Execute(null);
            Assert.Same(edit, _app.Shown<EditCalibrationPageViewModel>());
            Assert.True(nf.IsNormalized);
            // Once measured, the NF normalization stays set and its item is disabled.
            Assert.False(nf.IsEnabled);
        }
    }
}
