/*
 * Saves an in-memory stream under a file name and returns a string asynchronously.
 */
using System.IO;
using System.Threading.Tasks;

namespace Pelnenix.VelneVel.Core
{
    public interface ISaveFileService
    {
         Task<string> SaveFile(string filename, MemoryStream stream);
    }
}
