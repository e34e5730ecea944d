// Stands in for Microsoft.AppCenter, .Analytics and .Crashes: nothing is sent, events and errors are written to the trace.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        /// <summary>
        /// The app secret is ignored and no service starts; only the service type names are traced.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
            Trace.WriteLine($"AppCenter start: {string.Join(", ", services.Select(s => s.Name))}");
        }

        internal static string Format(IDictionary<string, string> properties)
        {
            return properties == null ? string.Empty : string.Join(", ", properties.Select(p => $"{p.Key}={p.Value}"));
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            Trace.WriteLine($"AppCenter event {name} {AppCenter.Format(properties)}");
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            Trace.WriteLine($"AppCenter error {exception} {AppCenter.Format(properties)}");
        }
    }
}
