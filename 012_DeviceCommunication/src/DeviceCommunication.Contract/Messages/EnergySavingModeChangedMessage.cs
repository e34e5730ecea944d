/*
 * Carries the newly selected energy saving mode, an enum value from the data model settings, to
 * subscribers; the value is fixed at construction.
 */
using Pelnenix.VelneVel.DataModel.Impl.Settings;

namespace DeviceCommunication.Contract.Messages
{
    public class EnergySavingModeChangedMessage
    {
        public EnergySavingModeAfterMinutesEnum EnergySavingModeAfterMinutes { get; }

        public EnergySavingModeChangedMessage(EnergySavingModeAfterMinutesEnum energySavingModeAfterMinutes)
        {
            EnergySavingModeAfterMinutes = energySavingModeAfterMinutes;
        }
    }
}
