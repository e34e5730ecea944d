using System;
using System.Diagnostics;
using Pelnenix.VelneVel.Core;
using Pelnenix.VelneVel.Core.Settings.ViewModels;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Droid
{
    // The start of the app on this machine, in place of the Android MainActivity.
    public static class Program
    {
        public static void Main()
        {
            Trace.Listeners.Add(new TextWriterTraceListener(Console.Out));
            var app = Start();
            Console.WriteLine($"Shown: {Describe(app.MainPage)}");
            while (Console.ReadLine() != null)
            {
            }
        }

        public static App Start()
        {
            var app = new App(new PlatformInitializer());
#if DEBUG
            // the Android head's test hooks: a virtual pen that a scan finds
            DebugHelper.Init(app.Container);
            DebugHelper.AddVirtualDevice();
#endif
            return app;
        }

        public static string Describe(Page page)
        {
            switch (page)
            {
                case MasterDetailPage masterDetail:
                    return $"{page.GetType().Name} > {Describe(masterDetail.Detail)}";
                case NavigationPage navigation:
                    return $"{page.GetType().Name} > {Describe(navigation.CurrentPage)}";
                default:
                    return page?.GetType().Name ?? "no page";
            }
        }
    }
}
