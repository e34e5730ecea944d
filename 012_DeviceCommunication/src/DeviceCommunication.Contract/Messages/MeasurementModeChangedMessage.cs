/*
 * Carries the newly selected measurement mode, an enum from the data model settings, fixed at
 * construction.
 */
using Pelnenix.VelneVel.DataModel.Impl.Settings;

namespace DeviceCommunication.Contract.Messages
{
    public class MeasurementModeChangedMessage
    {
        public MeasurementModeEnum MeasurementMode { get; }

        public MeasurementModeChangedMessage(MeasurementModeEnum measurementMode)
        {
            MeasurementMode = measurementMode;
        }
    }
}
