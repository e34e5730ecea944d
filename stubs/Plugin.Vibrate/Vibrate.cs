// Stands in for Plugin.Vibrate: there is no vibration motor here, so each vibration is written to the trace.
using System;
using System.Diagnostics;
using Plugin.Vibrate.Abstractions;

namespace Plugin.Vibrate.Abstractions
{
    public interface IVibrate
    {
        void Vibration(TimeSpan? duration = null);
    }
}

namespace Plugin.Vibrate
{
    public static class CrossVibrate
    {
        public static IVibrate Current { get; } = new VibrateImplementation();

        private class VibrateImplementation : IVibrate
        {
            public void Vibration(TimeSpan? duration = null)
            {
                Trace.WriteLine($"Vibrate {(duration ?? TimeSpan.FromMilliseconds(500)).TotalMilliseconds} ms");
            }
        }
    }
}
