// Stands in for Plugin.LocalNotifications: there is no notification area here, so notifications are written to the trace.
using System;
using System.Diagnostics;
using Plugin.LocalNotifications.Abstractions;

namespace Plugin.LocalNotifications.Abstractions
{
    public interface ILocalNotifications
    {
        void Show(string title, string body, int id, DateTime notifyTime);

        void Cancel(int id);
    }
}

namespace Plugin.LocalNotifications
{
    public static class CrossLocalNotifications
    {
        public static ILocalNotifications Current { get; } = new LocalNotificationsImplementation();

        private class LocalNotificationsImplementation : ILocalNotifications
        {
            /// <summary>
            /// notifyTime only goes into the trace; nothing is scheduled, while the plugin shows
            /// the notification at that time.
            /// </summary>
            public void Show(string title, string body, int id, DateTime notifyTime)
            {
                Trace.WriteLine($"Notification {id} at {notifyTime}: {title}: {body}");
            }

            public void Cancel(int id)
            {
                Trace.WriteLine($"Notification {id} cancelled");
            }
        }
    }
}
