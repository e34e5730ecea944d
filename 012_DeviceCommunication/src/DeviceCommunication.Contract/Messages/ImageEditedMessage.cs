/*
 * Carries edited picture bytes together with a sender string; the constructor takes the sender
 * first and the picture second.
 */
namespace DeviceCommunication.Contract.Messages
{
    public class ImageEditedMessage
    {
        public byte[] Picture { get; }
        public string Sender { get; }

        public ImageEditedMessage(string sender, byte[] picture)
        {
            Picture = picture;
            Sender = sender;
        }
    }
}
