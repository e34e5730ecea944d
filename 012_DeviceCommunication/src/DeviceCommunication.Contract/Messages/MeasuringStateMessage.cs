/*
 * Reports a pen device's current measurement state, one of Air, MoveUp, MoveDown or Target, and
 * both values are fixed at construction.
 */
namespace DeviceCommunication.Contract.Messages
{
    public class MeasuringStateMessage
    {
        public MeasuringStateMessage(IPenDevice device, MeasurementState measurementState)
        {
            Device = device;
            MeasurementState = measurementState;
        }

        public IPenDevice Device { get; }

        public MeasurementState MeasurementState { get; }
    }
}
