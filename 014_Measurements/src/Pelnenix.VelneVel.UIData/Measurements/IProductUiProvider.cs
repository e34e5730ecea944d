/*
 * Contract for looking up a product view model by its id.
 */
namespace Pelnenix.VelneVel.UIData.Measurements
{
    public interface IProductUiProvider
    {
        IProductUi GetProductById(int id);
    }
}
