/*
 * Keeps one shared worker that polls the device position in a background loop and stores the
 * latest fix for readers of LocationGps. Callers get the worker through LocationWorkerFactory or
 * Instance, then call Start with an interval and Cancel to stop. Start launches DoGeoLocation with
 * a fresh token source. The loop flips _started back to false once it sees cancellation, which
 * lets a later Start begin a new loop.
 */
using System;
using System.Threading;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;
using Plugin.Geolocator.Abstractions;
using Pelnenix.VelneVel.Core.ViewModels;
using Pelnenix.VelneVel.Core.Infrastructure;

namespace Pelnenix.VelneVel.Core
{
    public class LocationWorkerThread
    {
        // Lock for thread save singleton
        private static readonly object Padlock = new object();
        // Thread save singleton member
        static LocationWorkerThread _instance;
        // member variables
        private Location _locationGps;
        /// <summary>
        /// Replaced on every (re)start, so Cancel signals only the loop started most recently.
        /// </summary>
        private CancellationTokenSource _cancellationTokensrc;
        private readonly LocationHelper _locationHelper;
        // readable member variables
        public Location LocationGps => _locationGps;

        /// <summary>
        /// Static so the factory can store it before Instance first builds the object.
        /// </summary>
        private static Pelnenix.VelneVel.Core.Infrastructure.IPermissionChecker _permissionChecker;

        private bool _started = false;
        private long _intervallInSeconds;

        /// <summary>
        /// factory needed for parameterless Unitiy/Prism constructor injection
        /// </summary>
        public static LocationWorkerThread LocationWorkerFactory(Pelnenix.VelneVel.Core.Infrastructure.IPermissionChecker permissionchecker)
        {
            // Only the first creation uses this checker; later calls with another checker leave
            // the existing helper unchanged.
            _permissionChecker = permissionchecker;
            return Instance;
        }

        private LocationWorkerThread(Pelnenix.VelneVel.Core.Infrastructure.IPermissionChecker permissionChecker)
        {
            _locationHelper = new LocationHelper(permissionChecker);
        }

        public static LocationWorkerThread Instance
        {
            get
            {
                lock (Padlock)
                {
                    if (_instance == null)
                    {
                        // Created once under the lock; every later call returns this same object.
                        _instance = new LocationWorkerThread(_permissionChecker);
                    }
                    return _instance;
                }
            }

        }

        /// <summary>
        /// Does nothing if a loop is running with the same interval; with a different interval it
        /// cancels and restarts.
        /// </summary>
        public async void Start(int intervallInSecs)
        {
            LogManager.DebugWriteLine($"{this}.Start() called. Intervall in seconds: {intervallInSecs}");

            bool start = false;
            if (!_started)
            {
                start = true;
            }
            else if (intervallInSecs != _intervallInSeconds)
            {
                LogManager.DebugWriteLine($"{this}.Start() Intervall in seconds changed from {_intervallInSeconds} to {intervallInSecs}");
                Cancel();
                // Waits one full new interval, e.g. 10 s gives 10000 ms, before restarting.
                await Task.Delay(intervallInSecs * 1000);
                start = true;
            }
            
            if (start)
            {
                _cancellationTokensrc = new CancellationTokenSource();
                _intervallInSeconds = intervallInSecs;

                LogManager.DebugWriteLine($"{this} Start Thread GeoLocation, Intervall: {intervallInSecs}");

                // DoGeoLocation is async void, so this await completes once the loop is launched,
                // not when it ends.
                await Task.Run(() => DoGeoLocation(intervallInSecs, _cancellationTokensrc));

                _started = true;
                LogManager.DebugWriteLine(">>> >>> >>> GEO LOCATION STARTED <<< <<< <<<");
            }            
        }

        public void Cancel()
        {
            LogManager.DebugWriteLine($"{this}.Cancel() called");
            _cancellationTokensrc?.Cancel();
        }

        /// <summary>
        /// The token is checked only at the top of each pass, so a cancel takes effect after the
        /// current fetch and delay.
        /// </summary>
        private async void DoGeoLocation(int intervallInSecs, CancellationTokenSource cts)
        {
            while (!cts.IsCancellationRequested)
            {
                _locationGps = await _locationHelper.GetCurrentLocation2(intervallInSecs);
                // Pauses for half the interval, e.g. 10 s gives 5000 ms.
                await Task.Delay(intervallInSecs * 500);
                LogManager.DebugWriteLine($"DoGeoLocation loop, intervall: {intervallInSecs} sec");
            }

            LogManager.DebugWriteLine(">>>   >>>   >>>DOGEO CANCELED<<< <<< <<<");

            // Clears the flag so the next Start call launches a new loop.
            _started = false;
        }

    }
}
