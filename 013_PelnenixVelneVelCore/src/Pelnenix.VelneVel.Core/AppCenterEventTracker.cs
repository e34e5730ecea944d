/*
 * Sends diagnostics to App Center. The constructor starts the SDK with the Analytics and Crashes
 * services, passing one key string made of per-platform `name=value;` entries. After that, the
 * instance methods send handled exceptions to Crashes and named events to Analytics. A static
 * method reports an unhandled-exception object as an Analytics event.
 */
using System;
using System.Collections.Generic;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Prism;
using Prism.Ioc;

namespace Pelnenix.VelneVel.Core
{
    public class AppCenterEventTracker : IEventTracker
    {
        /// <summary>
        /// Static so it can be called without an instance; it relies on AppCenter.Start having run
        /// already. For an Exception it records message, stack trace and type name; any other
        /// object contributes only its ToString text. A null argument makes ToString throw.
        /// </summary>
        public static void TrackUnhandledexception(object exceptionObject)
        {
            var properties = new Dictionary<string, string>();
            if (exceptionObject is Exception ex)
            {
                properties.Add("Message", ex.Message);
                properties.Add("StackTrace", ex.StackTrace);
                properties.Add("Type", ex.GetType().Name);
            }
            else
            {
                properties.Add("Message", exceptionObject.ToString());
            }

            Analytics.TrackEvent("UnhandledException", properties);
        }

        public void TrackException(System.Exception exception, string info = null, IDictionary<string, string> properties = null)
        {
            if (info != null)
            {
                if (properties == null)
                {
                    properties = new Dictionary<string, string>();
                }

                // The entry is added to the caller's own dictionary. If that dictionary already
                // holds an "Additional Info" key, Add throws ArgumentException.
                properties.Add("Additional Info", info);
            }
            Crashes.TrackError(exception, properties);
        }

        public void LogEvent(string eventName, IDictionary<string, string> properties = null)
        {
            Analytics.TrackEvent(eventName, properties);
        }

        public AppCenterEventTracker()
        {

            var iosStr = "ios=YOUR_IOS_APP_SECRET;";
            var uwpStr = "uwp=YOUR_UWP_APP_SECRET;";
            var andStr = "android=YOUR_ANDROID_APP_SECRET;";
            AppCenter.Start($"{iosStr}{uwpStr}{andStr}", typeof(Analytics), typeof(Crashes));
        }
    }
}
