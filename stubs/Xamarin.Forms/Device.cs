// Stand-in for Xamarin.Forms.Device: there is one thread of UI here, so the main thread is the caller's; the platform is the head's, Android.
using System;

namespace Xamarin.Forms
{
    public static class Device
    {
        public const string iOS = "iOS";
        public const string Android = "Android";

        public static string RuntimePlatform => Android;

        public static bool IsInvokeRequired => false;

        public static void BeginInvokeOnMainThread(Action action) => action();
    }
}
