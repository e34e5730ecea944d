/*
 * Writes a CSV file with the given name from a sequence of blocks, asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Pelnenix.VelneVel.UIData.Measurements;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public interface ICsvCreator
    {
        Task CreateCsv(IEnumerable<IBlockUi> blockUis, string fileName);
    }
}
