/*
 * End-to-end tests of the settings pages, driven through AppHarness. Each test opens settings from
 * the main menu and changes entries by executing their menu commands. A dialog answer is queued
 * with PageDialogService.Tap before the command that shows the dialog. The test then calls Restart
 * and reads the stored settings back through the data manager, or checks how the next start uses
 * them. Settings entries are found by AutomationId, while main-menu entries are addressed by
 * index. The static Main is the entry point of a separate process that the data-policy test starts
 * on the same database.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DeviceCommunication.Contract;
using DeviceCommunication.Contract.Messages;
using Pelnenix.VelneVel.Core.DataManager.ViewModels;
using Pelnenix.VelneVel.Core.Infrastructure;
using Pelnenix.VelneVel.Core.Measurements.ViewModels;
using Pelnenix.VelneVel.Core.Properties;
using Pelnenix.VelneVel.Core.Settings.ViewModels;
using Pelnenix.VelneVel.Core.Settings.Views;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.Core.Views;
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.DataModel.Contract;
using Pelnenix.VelneVel.DataModel.Contract.Settings;
using Pelnenix.VelneVel.DataModel.Impl;
using Pelnenix.VelneVel.DataModel.Impl.Settings;
using Pelnenix.VelneVel.Tools.Contract;
using Prism.Services;
using VelneVel.Tests.App;
using static VelneVel.Tests.App.AppHarness;
using Xunit;

namespace VelneVel.Tests.Jobs
{
    public class SettingsTests : IDisposable
    {
        // The app sets the culture of all its threads from the stored language: give them back the machine's.
        public void Dispose()
        {
            // xUnit creates this class anew for each test and disposes it afterwards, so every
            // test starts from the default thread cultures.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = null;
        }

        // The test assembly's entry point, for the test that declines the data policy: the app started as the head
        // starts it, on the database that the test set, and the policy declined.
        private static void Main()
        {
            // On this start the data policy page is shown, so its binding context is the policy
            // view model whose CancelCommand declines.
            var app = Pelnenix.VelneVel.Droid.Program.Start();
            ((DataPolicyPageViewModel)app.MainPage.BindingContext).CancelCommand.Execute(null);
            // This is printed only if the process survives declining; the calling test asserts
            // that it is absent from the output.
            Console.WriteLine("still running");
        }

        // The settings page opened from the main menu, the data policy accepted first if it is asked for.
        private static ChangeSettingsPageViewModel OpenSettings(AppHarness app)
        {
            // A fresh database starts on the data policy page, which has to be accepted before the
            // menu can be used.
            if (app.Page is DataPolicyPage) app.AcceptDataPolicy();
            // The sixth main-menu entry opens the settings page read back below.
            app.Menu.MenuItems[5].Command.Execute(null);
            return app.ViewModel<ChangeSettingsPageViewModel>();
        }

        /// <summary>
        /// Single throws when no entry or more than one entry carries the id, so a renamed or
        /// duplicated AutomationId fails the test here.
        /// </summary>
        private static MenuItemViewModel Item(System.Collections.Generic.IEnumerable<ListViewItemViewModelBase> items, string automationId) =>
            items.OfType<MenuItemViewModel>().Single(m => m.AutomationId == automationId);

        /// <summary>
        /// The settings as persisted, read after Restart to check what survived a new start.
        /// </summary>
        private static Settings Stored(AppHarness app) => app.Resolve<IDataManager>().GetSettings();

        // Connects the virtual pen and waits until its reading loop runs (its first frame comes).
        private static async Task Connect(AppHarness app)
        {
            var frames = 0;
            // The counter is subscribed before connecting so that the very first frame is counted.
            app.Resolve<IMessenger>().Subscribe<NewRawDataMessage>(_ => frames++, false);
            await app.ConnectPen("VirtualDevice");
            WaitFor(() => frames > 0, "the virtual pen is connected and measures");
        }

        [Fact]
        public void UserNameIsStoredAndNewBlocksTakeItAsTesterName()
        {
            using var app = new AppHarness();
            Item(OpenSettings(app).MenuItems, "settings_act_user").Command.Execute(null);
            var user = app.ViewModel<ChangeUserPageViewModel>();
            user.UserName = "Erika Muster";
            user.OkCommand.Execute(null);
            // The entry's Detail shows the saved name as soon as OK is executed, before any
            // restart.
            Assert.Equal("Erika Muster", Item(app.ViewModel<ChangeSettingsPageViewModel>().MenuItems, "settings_act_user").Detail);

            app.Restart();
            Assert.Equal("Erika Muster", Item(OpenSettings(app).MenuItems, "settings_act_user").Detail);
            // The second main-menu entry and the first control button of the application selection
            // create a new application. The single block stored for it must carry the stored user
            // name as its tester name.
            app.Menu.MenuItems[1].Command.Execute(null);
            app.ViewModel<SelectApplicationPageViewModel>().ControlButtons[0].Command.Execute(null);
            Assert.Equal("Erika Muster", Assert.Single(app.Resolve<IPersistenceService<Block>>().Query()).TesterName);
        }

        [Fact]
        public void TheChosenLanguageSwitchesTextsAndNumbersAtOnce_IsOfferedFromTheResources_AndStoredForTheNextStart()
        {
            // The phone's culture is set before the app starts, to show that the stored language,
            // not the phone's, decides on the first start.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.GetCultureInfo("en-GB"); // the phone's
            using var app = new AppHarness();
            Assert.Equal("de", CultureInfo.CurrentUICulture.Name); // the stored "DE" of the first start
            string[] names = { CultureInfo.GetCultureInfo("de").DisplayName, CultureInfo.GetCultureInfo("en").DisplayName, CultureInfo.GetCultureInfo("en-GB").DisplayName };
            // The answer is queued before the language sheet opens: English is chosen.
            PageDialogService.Tap(names[1]);
            var settings = OpenSettings(app);
            Item(settings.MenuItems, "settings_language").Command.Execute(null);
            // offered: the languages of the resources (the neutral German ones and the English satellite) and the phone's
            var offered = PageDialogService.Shown.Last().Split('[', ']')[1].Split('|').Skip(1).OrderBy(l => l);
            Assert.Equal(names.OrderBy(l => l), offered);
            // The choice takes effect at once in three places: the stored key, the localisation
            // service and the entry's Detail.
            Assert.Equal(("en", "en", "en"), (Stored(app).LanguageKey, app.Resolve<ILocalisationService>().CurrentLanguage.CultureName,
                Item(settings.MenuItems, "settings_language").Detail));

            // the page shown next speaks English, and its numbers too
            string ProcessStatistics()
            {
                // The fifth main-menu entry opens the process statistics calculator.
                app.Menu.MenuItems[4].Command.Execute(null);
                var page = app.ViewModel<PelnenixProcessStatisticsPageViewModel>();
                (page.X, page.S, page.LSL, page.USL) = ("100", "10", "80", "125");
                // With x 100, s 10 and limits 80 and 125, the log-normal Cp is 0.7457, which the
                // second message shows rounded to two decimals. Its wording and decimal separator
                // therefore reveal both the text language and the number culture.
                page.DoMathCommand.Execute(null);
                return page.SList[1];
            }
            Assert.Contains("production tolerance: 0.75", ProcessStatistics());

            // The phone's culture is changed before the restart, so the English seen next can only
            // come from the stored key.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.GetCultureInfo("fr-FR");
            app.Restart();
            Assert.Equal("en", CultureInfo.CurrentCulture.Name);
            Assert.Equal("Measure", app.Menu.MenuItems[1].Caption);
            // German is queued as the next answer and chosen without restarting.
            PageDialogService.Tap(CultureInfo.GetCultureInfo("de").DisplayName);
            Item(OpenSettings(app).MenuItems, "settings_language").Command.Execute(null);
            // German text and a decimal comma appear at once, showing that both languages switch
            // without a restart.
            Assert.Contains("Fertigungstoleranz: 0,75", ProcessStatistics());
        }

        [Fact]
        public async Task MeasurementSettingsAreStoredAndSentToThePenInactivityAndGps()
        {
            using var app = new AppHarness();
            // Opening settings first accepts the data policy that a fresh app shows, before the
            // pen is connected.
            var settings = OpenSettings(app);
            await Connect(app);
            var devices = app.Resolve<IDeviceManager>();
            Item(settings.MenuItems, "settings_act_measurement").Command.Execute(null);
            var measurement = app.ViewModel<ChangeMeasurementSettingsPageViewModel>();
            MenuItemViewModel Entry(string id) => Item(measurement.MenuItems, id);

            PageDialogService.Tap(Resources.settingsmeasurement_act_free_run_mode);
            // Choosing free-run mode is sent to the connected pen; the pen's flag changes
            // asynchronously, so it is awaited.
            Entry("settingsmeasurement_act_measurement_mode").Command.Execute(null);
            WaitFor(() => devices.CurrentDevice.FreerunningMode, "the pen measures free-running");
            PageDialogService.Tap(Resources.Mils);
            Entry("settingsmeasurement_act_measurement_unit").Command.Execute(null);
            PageDialogService.Tap(string.Format(Resources.settingsmeasurement_act_after_x_minutes, 5));
            Entry("settingsmeasurement_act_energy_saving_mode").Command.Execute(null);
            // The energy-saving choice reaches the inactivity manager, as its log line shows.
            Assert.True(app.Log("InactivityManager received EnergySavingModeChangedMessage. New value: Five").Any());
            PageDialogService.Tap(string.Format(Resources.settingsmeasurement_act_after_x_seconds, 20));
            // The 20-second interval is chosen before GPS is switched on, and the log shows the
            // location worker started with that interval.
            Entry("settingslocation_act_gps_intervall").Command.Execute(null);
            Entry("settingslocation_act_gps").Command.Execute(null);
            Assert.True(app.Log("start _locationWorker with intervall 20 seconds").Any());
            // Sound and vibration are plain switches without a dialog; one execute each turns them
            // on, as asserted below.
            Entry("settingsmeasurement_act_sound").Command.Execute(null);
            Entry("settingsmeasurement_act_vibrator").Command.Execute(null);
            Assert.Equal((Resources.Mils, Resources.settingsmeasurement_act_free_run_mode, true, true),
                (Entry("settingsmeasurement_act_measurement_unit").Detail, Entry("settingsmeasurement_act_measurement_mode").Detail,
                 Entry("settingsmeasurement_act_sound").SwitchState, Entry("settingsmeasurement_act_vibrator").SwitchState));
            measurement.NavigateBackCommand.Execute();
            await devices.CurrentDevice.DisconnectAsync();

            app.Restart();
            var stored = Stored(app);
            // After the restart, the free-run choice is stored as the continuous measurement mode,
            // next to the other values chosen above.
            Assert.Equal((MeasurementModeEnum.Continuous, MeasurementUnitEnum.Mil, EnergySavingModeAfterMinutesEnum.Five, true, MeasurementGPSIntervallEnum.Twenty, true, true),
                (stored.MeasurementMode, stored.MeasurementUnit, stored.EnergySavingModeAfterMinutes, stored.UseGPS, stored.GPSIntervall_s, stored.ToneActive, stored.VibrationActive));

            // where they act: a new application shows its readings in mils, the vibration service vibrates
            app.Menu.MenuItems[1].Command.Execute(null);
            app.ViewModel<SelectApplicationPageViewModel>().ControlButtons[0].Command.Execute(null);
            // A new application created after the restart takes the stored unit, so its reading
            // map shows "mils".
            Assert.Equal("mils", app.ViewModel<EditApplicationPageViewModel>().Product.FirstProductReadingTypeMap.UnitName);
            app.Resolve<IVibrationService>().Vibrate();
            // The vibration service logs its call, which shows that the stored vibration setting
            // is in effect.
            Assert.True(app.Log("Vibrate 100 ms").Any());
        }

        [Fact]
        public void ExportSettingsAndLogoAreStoredAndTheCsvUsesThem()
        {
            using var app = new AppHarness();
            var settings = OpenSettings(app);
            Item(settings.MenuItems, "all_export").Command.Execute(null);
            var export = app.ViewModel<ChangeExportSettingsPageViewModel>();
            PageDialogService.Tap(Resources.batchaddoredit_act_high);
            // The display precision is set to high, stored as EnumDecimalPlaces.High.
            Item(export.SettingsItems, "export_settings_display_precision").Command.Execute(null);
            PageDialogService.Tap(Resources.Tabulator);
            Item(export.SettingsItems, "csv_separator").Command.Execute(null);
            // The histogram switch is turned on, while the detailed description stays off, as the
            // stored values below show.
            Item(export.SettingsItems, "settingsexport_act_histogram").Command.Execute(null);
            PageDialogService.Tap(Resources.logo_alignment_right);
            Item(export.SettingsItems, "set_logo_position").Command.Execute(null);
            Item(export.SettingsItems, "set_logo").Command.Execute(null);
            app.ViewModel<SetLogoPageViewModel>().CameraViewModel.Command.Execute(null); // picked from the gallery
            app.ViewModel<SetLogoPageViewModel>().NavigateBackCommand.Execute();
            // The picked picture is shown on the entry before the export page is left.
            Assert.True(Item(export.SettingsItems, "set_logo").HasPicture);
            export.NavigateBackCommand.Execute();

            app.Restart();
            var stored = Stored(app).ExportSettings;
            Assert.Equal((EnumDecimalPlaces.High, "\t", true, false, Resources.logo_alignment_right),
                (stored.DecimalPlaces, stored.CsvSeparator, stored.Histogram, stored.ValuesWithDetailedDescription, stored.LogoPosition));
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, stored.Logo.Take(2)); // a JPEG

            // the logo is removed again
            Item(OpenSettings(app).MenuItems, "all_export").Command.Execute(null);
            export = app.ViewModel<ChangeExportSettingsPageViewModel>();
            // After the restart, the page shows the stored separator as its Detail.
            Assert.Equal(Resources.Tabulator, Item(export.SettingsItems, "csv_separator").Detail);
            Item(export.SettingsItems, "set_logo").Command.Execute(null);
            // Deleting the picture and leaving both pages stores a null logo, which shows after
            // the next restart.
            app.ViewModel<SetLogoPageViewModel>().CameraViewModel.DeleteCommand.Execute(null);
            app.ViewModel<SetLogoPageViewModel>().NavigateBackCommand.Execute();
            export.NavigateBackCommand.Execute();
            app.Restart();
            Assert.Null(Stored(app).ExportSettings.Logo);

            // the CSV of two blocks of generated data (in mm): separated by tabs, tolerances with three decimals
            app.GenerateData();
            // The third main-menu entry lists the applications; the first one is opened and two
            // block-list buttons are pressed, in this order, to write the CSV.
            app.Menu.MenuItems[2].Command.Execute(null);
            var applications = app.ViewModel<ApplicationListPageViewModel>();
            applications.SelectApplicationCommand.Execute(applications.Items[0]);
            var blocks = app.ViewModel<BlockListPageViewModel>();
            blocks.ControlButtons[1].Command.Execute(null);
            blocks.ControlButtons[5].Command.Execute(null);
            var csv = Path.Combine(app.ExportFolder, Resources.measurement_act_export_default_file_name + ".csv");
            // The file is written asynchronously, so its existence is awaited before reading.
            WaitFor(() => File.Exists(csv), "the CSV is written");
            var lines = File.ReadAllLines(csv);
            // The third line is the header row, starting with the sub-batch and timestamp columns,
            // separated by a tab.
            Assert.StartsWith($"{Resources.all_sub_batch}\t{Resources.csv_timestamp}\t", lines[2]);
            // F3 formats in the test thread's current culture, so the CSV is expected to use that
            // culture for its three decimals; each row ends with a trailing tab.
            Assert.EndsWith($"\t{0.124:F3}\t{0.122:F3}\t", lines[3]);
        }

        // Settings > expert mode > the password entered and confirmed.
        private static void EnterServiceMenu(AppHarness app, ChangeSettingsPageViewModel settings, string password)
        {
            Item(settings.MenuItems, "settings_act_expert_mode").Command.Execute(null);
            var validation = app.ViewModel<ServiceMenuPasswordValidationPageViewModel>();
            validation.ServiceMenuPassword = password;
            // Navigating back from the validation page submits the password entered.
            validation.NavigateBackCommand.Execute();
        }

        [Fact]
        public void InformationPagesShowImprintAndVersionWithLicences()
        {
            using var app = new AppHarness();
            var settings = OpenSettings(app);
            Item(settings.MenuItems, "imprint_act_title").Command.Execute(null);
            var html = app.ViewModel<HtmlPageViewModel>();
            Assert.Equal(Resources.imprint_act_title, html.HtmlInfoTitle);
            // The imprint text is the resource format filled with the store entry.
            Assert.Contains(string.Format(Resources.imprint_act_large_text, Resources.settings_play_store), html.HtmlInfo.Html);
            html.NavigateBackCommand.Execute();

            Item(settings.MenuItems, "settings_act_system_software").Command.Execute(null);
            html = app.ViewModel<HtmlPageViewModel>();
            // Version.ToString(3) gives major, minor and build of the core assembly, the form the
            // system software page shows.
            Assert.Contains($"{Resources.systemsoftware_act_version} {typeof(Resources).Assembly.GetName().Version.ToString(3)}", html.HtmlInfo.Html);
            // The page also lists third-party licences, each library name in bold.
            Assert.Contains("<b>sqlite-net-pcl</b>", html.HtmlInfo.Html);
            Assert.Contains(Resources.Licenses, html.HtmlInfo.Html);
        }

        [Fact]
        public void DecliningTheDataPolicyStoresNothingAndTheNextStartAsksAgain()
        {
            using var app = new AppHarness();
            var policy = app.ViewModel<DataPolicyPageViewModel>();
            var text = policy.HtmlInfo.Html;
            // The app starts in German from the stored key, so the German privacy text is shown;
            // its first 40 characters identify it.
            Assert.Contains(Resources.PrivacyTextDede.Substring(0, 40), text);
            // declining closes the app, so it is declined in a process of its own on the same database
            using (var declining = Process.Start(new ProcessStartInfo("dotnet", $"exec \"{typeof(SettingsTests).Assembly.Location}\"") { RedirectStandardOutput = true }))
            {
                // The output is read to its end before waiting, so a full output pipe cannot block
                // the child process from exiting.
                var output = declining.StandardOutput.ReadToEnd();
                declining.WaitForExit();
                // The missing marker proves that declining ended the child process before Main
                // could go on.
                Assert.DoesNotContain("still running", output);
            }
            // Declining in the child stored nothing: the shared database still has the policy
            // unaccepted.
            Assert.False(Stored(app).IsDataPolicyAccepted);

            app.Restart();
            // Because the policy was not accepted, the next start shows the data policy page
            // again.
            Assert.IsType<DataPolicyPage>(app.Page);
            // accepted now, the privacy text can be read again from the settings
            Item(OpenSettings(app).MenuItems, "privacy_policy_act_title").Command.Execute(null);
            // The privacy page under settings shows the same HTML as the policy page did.
            Assert.Equal(text, app.ViewModel<HtmlPageViewModel>().HtmlInfo.Html);
        }

        [Fact]
        public async Task ServiceMenuRefusesAWrongPasswordGeneratesDataAndSetsThePenToUsb()
        {
            using var app = new AppHarness();
            var settings = OpenSettings(app);
            EnterServiceMenu(app, settings, "951");
            // A wrong password leaves the app on the settings page instead of opening the service
            // menu.
            Assert.IsType<ChangeSettingsPage>(app.Page);
            EnterServiceMenu(app, settings, "159");
            PageDialogService.Tap(null); // the number of applications: the sheet closed without a choice
            app.ViewModel<ServiceMenuPageViewModel>().GenerateDataCommand.Execute(null);
            // Generation without a chosen number still reports that it finished, but creates no
            // products.
            Assert.Contains(Resources.settings_data_generation_finished, PageDialogService.Shown.Last());
            Assert.Empty(app.Resolve<IPersistenceService<Product>>().Query());

            // The harness's GenerateData answers the sheet, unlike the cancelled run above.
            app.GenerateData();
            Assert.Contains(Resources.settings_data_generation_finished, PageDialogService.Shown.Last());
            app.Menu.MenuItems[2].Command.Execute(null);
            // Two applications are generated, each with two blocks and four measurements.
            Assert.Equal(new[] { (2, 4), (2, 4) }, app.ViewModel<ApplicationListPageViewModel>().Items.Select(i => (i.BlockCount, i.MeasurementCount)));
            // The eight readings equal 2 applications × 4 measurements, one reading per
            // measurement.
            Assert.Equal(8, app.Resolve<IPersistenceService<Reading>>().Query().Count());

            await Connect(app);
            EnterServiceMenu(app, OpenSettings(app), "159");
            app.ViewModel<ServiceMenuPageViewModel>().SetToUsbModeCommand.Execute(null);
            // The pen reports the switch in its log and leaves the Bluetooth connection; both are
            // awaited together.
            WaitFor(() => app.Log("FakeDevice talks over USB now").Any() && !app.Resolve<IDeviceManager>().IsConnected, "the pen switches to USB and leaves Bluetooth");
        }
    }
}
