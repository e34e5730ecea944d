/*
 * Carries a calibration count as a single byte, so it ranges from 0 to 255.
 */
namespace DeviceCommunication.Contract.Messages
{
    public class FidlGetCalibrationCountMessage
    {
        public byte Value { get; }

        public FidlGetCalibrationCountMessage(byte value)
        {
            Value = value;
        }
    }
}
