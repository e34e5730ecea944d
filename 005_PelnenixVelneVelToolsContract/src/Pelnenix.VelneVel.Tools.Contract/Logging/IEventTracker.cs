/*
 * Receives exceptions and named events, each with optional string properties; LogManager forwards
 * its exception reports to TrackException and its other events to LogEvent.
 */
using System;
using System.Collections.Generic;

namespace Pelnenix.VelneVel.Tools.Contract.Logging
{
    public interface IEventTracker
    {
        void TrackException(Exception exception, string info = null, IDictionary<string, string> properties = null);


        void LogEvent(string eventName, IDictionary<string, string> properties = null);
    }
}
