/*
 * Empty marker message whose type alone signals that the air value warning is cancelled.
 */
namespace DeviceCommunication.Contract.Messages
{
    public class AirValueWarningCancelMessage
    {
    }
}
