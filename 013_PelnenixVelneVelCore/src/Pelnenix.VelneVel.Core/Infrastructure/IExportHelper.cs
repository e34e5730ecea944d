/*
 * Exports a block, a product or a measurement, optionally to the SD card, and reports success as a
 * bool asynchronously.
 */
using System.Threading.Tasks;
using Pelnenix.VelneVel.UIData.Measurements;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public interface IExportHelper
    {
        Task<bool> Export(IBlockUi block, bool saveOnSdCard);
        Task<bool> Export(IProductUi product, bool saveOnSdCard);
        Task<bool> Export(IMeasurementUi measurement, bool saveOnSdCard);
    }
}
