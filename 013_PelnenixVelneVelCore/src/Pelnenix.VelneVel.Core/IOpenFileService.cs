/*
 * Opens a named file, and checks whether a named file exists.
 */
using System.Threading.Tasks;

namespace Pelnenix.VelneVel.Core
{
    public interface IOpenFileService
    {
        Task OpenFile(string fileName);
        bool DoesFileExists(string fileName);
    }
}
