/*
 * Marks view models that expose a picture as a settable byte array.
 */
namespace Pelnenix.VelneVel.UIData.Base
{
    public interface IHaveAPictureViewModel
    {
        byte[] Picture { get; set; }
    }
}
