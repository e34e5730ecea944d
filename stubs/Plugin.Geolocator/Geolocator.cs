// Stands in for Plugin.Geolocator: this machine has no GPS receiver, so there is never a position fix.
using System;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public DateTimeOffset Timestamp { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Altitude { get; set; }
        public double Accuracy { get; set; }
        public double AltitudeAccuracy { get; set; }
        public double Heading { get; set; }
        public double Speed { get; set; }
    }

    public interface IGeolocator
    {
        double DesiredAccuracy { get; set; }
        bool IsGeolocationAvailable { get; }
        bool IsGeolocationEnabled { get; }

        Task<Position> GetLastKnownLocationAsync();

        Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false);
    }
}

namespace Plugin.Geolocator
{
    public static class CrossGeolocator
    {
        public static bool IsSupported => true;
        public static IGeolocator Current { get; } = new GeolocatorImplementation();

        private class GeolocatorImplementation : IGeolocator
        {
            public double DesiredAccuracy { get; set; } = 100;
            public bool IsGeolocationAvailable => false;
            public bool IsGeolocationEnabled => false;

            public Task<Position> GetLastKnownLocationAsync()
            {
                return Task.FromResult<Position>(null);
            }

            /// <summary>
            /// Timeout, token and includeHeading are ignored, and null comes back at once, whereas
            /// the plugin waits for a fix until the timeout.
            /// </summary>
            public Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
            {
                return Task.FromResult<Position>(null);
            }
        }
    }
}
