/*
 * Writes a PDF file with the given name for either a block or a product.
 */
using System.Threading.Tasks;
using Pelnenix.VelneVel.UIData.Measurements;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public interface IPdfExportBlockCreator
    {
        Task CreatePdf(IBlockUi blockUi, string fileName);
        Task CreatePdf(IProductUi productUi, string fileName);
    }
}
