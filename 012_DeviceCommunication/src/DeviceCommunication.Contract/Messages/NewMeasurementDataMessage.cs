/*
 * Carries one measured double value and the name of the device it came from; the constructor takes
 * the name first.
 */
namespace DeviceCommunication.Contract.Messages
{
    public class NewMeasurementDataMessage
    {
        public double Value { get; }
        
        public string DeviceName { get; }

        public NewMeasurementDataMessage(string fromDeviceName, double value)
        {
            Value = value;
            DeviceName = fromDeviceName;
        }
    }
}
