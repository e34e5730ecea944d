/*
 * Decides whether a values message from a device can be used for measurement. It returns true only
 * when the message and its device are set, the device manager has a current device with the same
 * name, the group index is not negative, and AValues holds an entry at that index. Each failed
 * check writes a debug line under the "Meas" category and returns false.
 */
using System;
using System.Linq;
using DeviceCommunication.Contract;
using DeviceCommunication.Contract.Messages;
using Pelnenix.VelneVel.Tools.Contract.Logging;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
    internal class MeasurementValuesChecker
    {
        private readonly IDeviceManager _deviceManager;

        public MeasurementValuesChecker(IDeviceManager deviceManager)
        {
            _deviceManager = deviceManager;
        }

        public bool CheckValuesFromDeviceMessage(NewValuesFromDeviceMessage msg)
        {
            if (msg?.PenDevice == null)
            {
                LogManager.DebugWriteLine(typeof(MeasurementValuesChecker).Name + " message or device is null!", "Meas");
                return false;
            }

            // Checked separately so the name comparison below never reads a null current device.
            if (_deviceManager.CurrentDevice == null)
            {
                LogManager.DebugWriteLine(typeof(MeasurementValuesChecker).Name + " connected device not set!", "Meas");
                return false;
            }

            // Devices are matched by Name alone.
            if (msg.PenDevice.Name != _deviceManager.CurrentDevice.Name)
            {
                LogManager.DebugWriteLine(typeof(MeasurementValuesChecker).Name + " Message from wrong device " + msg.PenDevice.Name + "! Awaitet: " + _deviceManager.CurrentDevice?.Name, "Meas");
                return false;
            }

            if (msg.GroupIndex < 0)
            {
                LogManager.DebugWriteLine(typeof(MeasurementValuesChecker).Name + " No calculated values!", "Meas");
                return false;
            }

            // Null AValues counts as zero entries. For example, GroupIndex 2 needs at least 3
            // values, so 2 entries fail.
            if ((msg.AValues?.Count() ?? 0) < msg.GroupIndex + 1)
            {
                LogManager.DebugWriteLine(typeof(MeasurementValuesChecker).Name + " No AValues in Message!", "Meas");
                return false;
            }

            return true;
        }
    }
}
