/*
 * Wraps a Bluetooth-related text, and ToString returns that text unchanged so the message can be
 * displayed directly.
 */
namespace DeviceCommunication.Contract.Messages
{
    public class BluetoothInfoMessage
    {
        public string Message { get; }

        public BluetoothInfoMessage(string message)
        {
            Message = message;
        }

        public override string ToString()
        {
            return Message;
        }
    }
}
