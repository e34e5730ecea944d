/*
 * Empty marker message whose type alone signals the air value warning.
 */
namespace DeviceCommunication.Contract.Messages
{
    public class AirValueWarningMessage
    {

    }
}
