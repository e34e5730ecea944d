// Starts the app the way the head does (Program.Start: App with its PlatformInitializer, the virtual pen),
// on a temporary database and export folder; restarts it on the same files.
using System;
using System.IO;
using System.Linq;
using Pelnenix.VelneVel.Core;
using Pelnenix.VelneVel.Core.Settings.ViewModels;
using Pelnenix.VelneVel.DataAccess.SqLite.Contract;
using Pelnenix.VelneVel.DataAccess.SqLite.Impl;
using Pelnenix.VelneVel.Droid;
using Prism.Ioc;
using Xamarin.Forms;

namespace VelneVel.Tests.App
{
    public sealed class AppHarness : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), $"velnevel-app-{Guid.NewGuid():N}");

        public AppHarness()
        {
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
                var page = App.MainPage.Navigation.ModalStack.LastOrDefault() ?? App.MainPage;
                while (true)
                {
                    if (page is MasterDetailPage masterDetail) page = masterDetail.Detail;
                    else if (page is NavigationPage navigation) page = navigation.CurrentPage;
                    else return page;
                }
            }
        }

        public T ViewModel<T>() => (T)Page.BindingContext;

        public T Resolve<T>() => App.Container.Resolve<T>();

        public void Start()
        {
            App = Program.Start();
            DebugHelper.SetUnittestMode();
        }

        public void Restart()
        {
            Close();
            Start();
        }

        private void Close() => ((Database)Resolve<IDatabase>()).Close();

        public void Dispose()
        {
            Close();
            Directory.Delete(_folder, true);
        }
    }
}
