using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Pelnenix.VelneVel.Tools.Contract.Logging
{
    public static class LogManager
    {
        private static readonly object _syncObjectForDebugWrite = new object();
        private static IEventTracker _eventTracker;

        public static void Init(IEventTracker eventTracker)
        {
            _eventTracker = eventTracker;
        }

        public static void DebugWriteLine(string message, string category = null)
        {
            DateTime now = DateTime.Now;
            lock (_syncObjectForDebugWrite)
            {
#if DEBUG
                Trace.WriteLine(now.ToString("dd.MM.yyyy - HH:mm:ss") + (category == null ? "" : "; " + category) + ": " + message);
#endif
            }
            

        }

        public static void TrackError(Exception exception, string info = null, IDictionary<string, string> properties = null)
        {
            lock (_syncObjectForDebugWrite)
            {
                if (info != null)
                {
                    Trace.WriteLine(info);
                }

                if (properties != null)
                {
                    foreach (var pair in properties)
                    {
                        Trace.WriteLine("Exception parameter " + pair.Key + "=" + pair.Value);
                    }
                }
                Trace.WriteLine(exception);
                _eventTracker?.TrackException(exception, info, properties);
            }
        }

        public static void TrackError(string error, string info = null, IDictionary<string, string> properties = null)
        {
            if (info != null)
            {
                Trace.WriteLine(info);
            }

            if (properties != null)
            {
                foreach (var pair in properties)
                {
                    Trace.WriteLine("Error parameter " + pair.Key + "=" + pair.Value);
                }
            }
            Trace.WriteLine(error);
            _eventTracker?.LogEvent("Error", properties);
        }

        public static void DeviceConnectedEvent(string deviceName)
        {
            _eventTracker?.LogEvent("DeviceConnected", new Dictionary<string, string> { { "Device", deviceName } });
        }

        public static void BlockPdfEvent(string appName, int measCount)
        {
            var dict = new Dictionary<string, string>
            {
                { "App", appName },
                { "MeasurementCount", measCount.ToString() }
            };
            _eventTracker?.LogEvent("BlockPdf", dict);
        }

        public static void AppStartedEvent()
        {
            _eventTracker?.LogEvent("AppStarted");

        }

        public static void PermissionNotGrantedEvent(string permissionAsString)
        {
            var dict = new Dictionary<string, string>
            {
                { "Permission", permissionAsString }
            };
            _eventTracker?.LogEvent("PermissionNotGranted", dict);
        }

        public static void PermissionGrantedEvent(string permissionAsString)
        {
            var dict = new Dictionary<string, string>
            {
                { "Permission", permissionAsString }
            };
            _eventTracker?.LogEvent("PermissionGranted", dict);
        }
    }
}
