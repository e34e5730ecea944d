/*
 * Empty marker message whose type alone signals a switch to USB mode.
 */
namespace DeviceCommunication.Contract.Messages
{
    public class SetToUsbModeMessage
    {

    }
}
