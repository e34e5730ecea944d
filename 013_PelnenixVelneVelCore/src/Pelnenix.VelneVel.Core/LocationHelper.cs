/*
 * Reads the device position through the Geolocator plugin after checking permission and service
 * state, and returns it as an immutable Location. GetCurrentLocation2 uses the last known fix when
 * it is recent enough and otherwise requests a fresh one. It returns null whenever no position
 * within the allowed age can be obtained.
 */
using System;
using System.Threading.Tasks;
using Pelnenix.VelneVel.Core.Infrastructure;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Pelnenix.VelneVel.UIData;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Plugin.Permissions.Abstractions;

namespace Pelnenix.VelneVel.Core
{
    /// <summary>
    /// Immutable latitude and longitude pair copied from a plugin Position.
    /// </summary>
    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }
        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class LocationHelper
    {
        private readonly IPermissionChecker _permissionChecker;

        public LocationHelper(IPermissionChecker permissionChecker)
        {
            _permissionChecker = permissionChecker;
        }

        /// <summary>
        /// Checks run in order: permission, plugin support, hardware availability, then enabled
        /// state. The first failing check is logged and returns false.
        /// </summary>
        public async Task<bool> IsLocationAvailable()
        {
            var permissionGranted = await _permissionChecker.PermissionsGrantedAsync(Permission.Location);
            if (!permissionGranted)
            {
                LogManager.DebugWriteLine($"No location permission granted!");
                return false;
            }

            if (!CrossGeolocator.IsSupported)
            {
                LogManager.DebugWriteLine($"GeoLocator not supported!");
                return false;
            }

            if (!CrossGeolocator.Current.IsGeolocationAvailable)
            {
                LogManager.DebugWriteLine($"GeoLocatotion not available!");
                return false;
            }
            if (!CrossGeolocator.Current.IsGeolocationEnabled)
            {
                LogManager.DebugWriteLine($"GeoLocatotion not enabled!");
                return false;
            }
            return true;
        }

        public async Task<Location> GetCurrentLocation2(long intervallInSeconds)
        {
            Position data = null;
            try
            {
                var isLocationAvailable = await IsLocationAvailable();
                if(!isLocationAvailable)
                {
                    LogManager.DebugWriteLine($"Location is not available!");
                    return null;
                }
                var locator = CrossGeolocator.Current;
                if (locator == null)
                {
                    LogManager.DebugWriteLine($"CrossGeolocator.Current is null!");
                    return null;
                }
                
                // Desired accuracy, in meters, for the position request.
                locator.DesiredAccuracy = 100;
                data = await locator.GetLastKnownLocationAsync();
                if (data != null)
                {
                    LogManager.DebugWriteLine($"LocationOld: {data.Latitude} {data.Longitude} {data.Timestamp}");
                    // Age in whole seconds, truncated by long division and made absolute, so a
                    // future timestamp also counts. Example: with an interval of 60, a fix 45.9 s
                    // old gives 45, which is below 60, so the cached fix is returned without a new
                    // request.
                    var now = DateTime.Now.ToUniversalTime().Ticks;
                    var actual = data.Timestamp.ToUniversalTime().Ticks;
                    var diffInSeconds = Math.Abs(now - actual) / TimeSpan.TicksPerSecond;
                    if (diffInSeconds < intervallInSeconds)
                    {
                        return CreateLocationFromPosition(data);
                    }
                }

                // The timeout is half the interval but at least 5 s: an interval of 60 gives 30 s,
                // and 4 gives 2, raised to 5 s. The third argument also requests heading.
                data = await locator.GetPositionAsync(TimeSpan.FromSeconds(Math.Max(5, intervallInSeconds / 2)), null, true);
                if (data == null)
                {
                    LogManager.DebugWriteLine($"locator.GetPositionAsync() returns null!");
                    return null;
                }
                LogManager.DebugWriteLine($"Location: {data.Latitude} {data.Longitude}");
            }
            catch (Exception ex)
            {
                // If GetPositionAsync throws, data can still hold the last known fix, which then
                // goes through the age check below.
                LogManager.DebugWriteLine("Unable to get location: " + ex);
            }

            if (data == null)
            {
                LogManager.DebugWriteLine($"Position is null!");
                return null;
            }

            {
                var now = DateTime.Now.ToUniversalTime().Ticks;
                var actual = data.Timestamp.ToUniversalTime().Ticks;
                var diffInSeconds = Math.Abs(now - actual) / TimeSpan.TicksPerSecond;
                // Uses > where the cached check used <, so a fix exactly intervallInSeconds old is
                // rejected as cached above but accepted here.
                if (diffInSeconds > intervallInSeconds)
                {
                    return null;
                }
            }

            LogManager.DebugWriteLine($"Time: {data.Timestamp} \nLat: {data.Latitude} \nLong: {data.Longitude} \nAltitude: {data.Altitude} \nAltitude Accuracy: {data.AltitudeAccuracy} \nAccuracy: {data.Accuracy} \nHeading: {data.Heading} \nSpeed: {data.Speed}");

            return CreateLocationFromPosition(data);
        }

        private Location CreateLocationFromPosition(Position position)
        {
            var location = new Location(position.Latitude, position.Longitude);
            return location;
        }
    }
}
