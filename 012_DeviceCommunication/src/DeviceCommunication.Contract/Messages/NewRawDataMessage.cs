/*
 * Carries a raw byte array received from a device, tagged with that device's name.
 */
namespace DeviceCommunication.Contract.Messages
{
    public class NewRawDataMessage
    {
        public byte[] Bytes { get; }

        public string DeviceName { get; }

        public NewRawDataMessage(string fromDeviceName, byte[] bytes)
        {
            Bytes = bytes;
            DeviceName = fromDeviceName;
        }
    }
}
