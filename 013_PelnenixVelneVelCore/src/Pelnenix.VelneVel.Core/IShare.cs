/*
 * Shares the file at a path, with a title and a subject.
 */
using System.Threading.Tasks;

namespace Pelnenix.VelneVel.Core
{
    public interface IShare
    {
         Task ShareFile(string title, string subject, string filePath);
    }
}
