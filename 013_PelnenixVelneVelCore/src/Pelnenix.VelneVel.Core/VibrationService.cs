/*
 * Vibrates the device through the Vibrate plugin, but only when the settings from the injected
 * data manager have vibration switched on. The settings are read again on each call.
 */
using Pelnenix.VelneVel.DataAccess.Contract;
using Pelnenix.VelneVel.Tools.Contract;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Plugin.Vibrate;
using System;

namespace Pelnenix.VelneVel.Core
{
    public class VibrationService : Pelnenix.VelneVel.Tools.Contract.IVibrationService
    {
        private IDataManager _dataManager;

        public VibrationService(IDataManager dataManager)
        {
            _dataManager = dataManager;
        }

        public void Vibrate(int duration = 100)
        {
            // Because the check runs on each call, a settings change takes effect immediately.
            if (_dataManager.GetSettings().VibrationActive)
                CrossVibrate.Current.Vibration(TimeSpan.FromMilliseconds(100));
        }
    }
}
