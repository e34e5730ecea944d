// Starts the app the way the head does (Program.Start: App with its PlatformInitializer, the virtual pen),
// on a temporary database and export folder; restarts it on the same files.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DeviceCommunication.Contract;
using Pelnenix.VelneVel.Core;
using Pelnenix.VelneVel.Core.Settings.ViewModels;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataAccess.SqLite.Impl;
using Pelnenix.VelneVel.Droid;
using Prism.Ioc;
using Prism.Services;
using Xamarin.Forms;

namespace VelneVel.Tests.App
{
    public sealed class AppHarness : IDisposable
    {
        /// <summary>
        /// A fresh folder per harness, so each test starts on an empty database and export folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), $"velnevel-app-{Guid.NewGuid():N}");
        private readonly TraceLines _trace = new TraceLines();

        public AppHarness()
        {
            // Added before the first Start so lines written while the app starts are kept too;
            // Trace.Listeners is process-wide.
            Trace.Listeners.Add(_trace);
            Directory.CreateDirectory(ExportFolder);
            Environment.SetEnvironmentVariable("VELNEVEL_DATABASE", Path.Combine(_folder, "app.db3"));
            Environment.SetEnvironmentVariable("VELNEVEL_EXPORTS", ExportFolder);
            Environment.SetEnvironmentVariable("VELNEVEL_DISPLAY_UNIT", "127.0.0.1");
            Start();
        }

        public string ExportFolder => Path.Combine(_folder, "exports");

        public Pelnenix.VelneVel.Core.App App { get; private set; }

        // The page on top: a modal page, else the detail of the menu, else the main page.
        public Page Page
        {
            get
            {
                // A modal page covers the main page, so it is looked at first.
                var page = App.MainPage.Navigation.ModalStack.LastOrDefault() ?? App.MainPage;
                // Unwraps nested menu and navigation pages until a plain page remains.
                while (true)
                {
                    if (page is MasterDetailPage masterDetail) page = masterDetail.Detail;
                    else if (page is NavigationPage navigation) page = navigation.CurrentPage;
                    else return page;
                }
            }
        }

        public T ViewModel<T>() => (T)Page.BindingContext;

        // The view model of the page on top, once that page shows.
        public T Shown<T>()
        {
            WaitFor(() => Page.BindingContext is T, typeof(T).Name);
            return ViewModel<T>();
        }

        // What the app and the stand-ins wrote to the log since the start, the lines that hold the part.
        public List<string> Log(string part) => _trace.Lines.Where(l => l.Contains(part)).ToList();

        // Polls for up to 10 s a condition that another thread (the pen's reading loop, an import) makes true.
        public static void WaitFor(Func<bool> condition, string what = null)
        {
            for (var watch = Stopwatch.StartNew(); ; Thread.Sleep(20))
            {
                try
                {
                    if (condition()) return;
                }
                catch (Exception) when (watch.ElapsedMilliseconds < 10000)
                {
                    continue;
                }
                // A condition still false after 10 s fails with the description as the message.
                if (watch.ElapsedMilliseconds >= 10000) throw new TimeoutException(what);
            }
        }

        public T Resolve<T>() => App.Container.Resolve<T>();

        // The main menu, once the data policy is accepted.
        public MainMasterDetailPageViewModel Menu => (MainMasterDetailPageViewModel)App.MainPage.BindingContext;

        public MainMasterDetailPageViewModel AcceptDataPolicy()
        {
            ViewModel<DataPolicyPageViewModel>().DataPolicyAcceptedCommand.Execute(null);
            return Menu;
        }

        // The user's choice on the app's option list (ModalPage).
        public void Choose(string option)
        {
            var modal = Shown<ModalPageViewModel>();
            modal.SelectItemCommand.Execute(modal.Items.Single(i => i.Name == option));
        }

        // Connects the pen that the device manager knows by the name, as the head's test hooks do.
        public async Task ConnectPen(string name)
        {
            await DebugHelper.ConnectTo(name);
            WaitFor(() => Resolve<IDeviceManager>().IsConnected, "the pen is connected");
        }

        // Two applications of two blocks with two readings each (µm, shown in the first reading type: mm), made by the
        // service menu's "generate test data" (settings > expert mode, password 159).
        public void GenerateData()
        {
            // Index 5 is the settings entry, the last in the menu's order.
            Menu.MenuItems[5].Command.Execute(null);
            ViewModel<ChangeSettingsPageViewModel>().MenuItems.OfType<MenuItemViewModel>().Single(m => m.AutomationId == "settings_act_expert_mode").Command.Execute(null);
            var password = ViewModel<ServiceMenuPasswordValidationPageViewModel>();
            password.ServiceMenuPassword = "159";
            password.NavigateBackCommand.Execute();
            PageDialogService.Tap("2");
            ViewModel<ServiceMenuPageViewModel>().GenerateDataCommand.Execute(null);
        }

        public void Start()
        {
            App = Program.Start();
            // Repeated on every start, Restart included.
            DebugHelper.SetUnittestMode();
        }

        public void Restart()
        {
            // The database is closed first so the new start opens the same file again.
            Close();
            Start();
        }

        private void Close() => ((Database)Resolve<IDatabase>()).Close();

        public void Dispose()
        {
            // Trace.Listeners is shared by the whole process, so the listener must not outlive the
            // harness.
            Trace.Listeners.Remove(_trace);
            Close();
            // Recursive: takes the database file and the export folder with it; runs after Close.
            Directory.Delete(_folder, true);
        }

        private sealed class TraceLines : TraceListener
        {
            /// <summary>
            /// A concurrent queue, since trace lines can come from the app's other threads too.
            /// </summary>
            public readonly ConcurrentQueue<string> Lines = new ConcurrentQueue<string>();
            /// <summary>
            /// Every Write becomes a line of its own, so a message split over several calls is kept
            /// in pieces.
            /// </summary>
            public override void Write(string message) => WriteLine(message);
            public override void WriteLine(string message) => Lines.Enqueue(message);
        }
    }
}
