/*
 * Hands out product view models by ID, asking the UI factory for a ProductUi on every lookup.
 */
using Pelnenix.VelneVel.UIData.Base;

namespace Pelnenix.VelneVel.UIData.Measurements
{
    public class ProductUiProvider : IProductUiProvider
    {
        private readonly IUiFactory _uiFactory;

        public ProductUiProvider(IUiFactory uiFactory)
        {
            _uiFactory = uiFactory;
        }

        public IProductUi GetProductById(int id)
        {
            return _uiFactory.Create<ProductUi>(id);
        }
    }
}
