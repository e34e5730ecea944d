/*
 * Shows a titled modal list of strings and returns a string asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public interface IModalPageService
    {
        Task<string> Show(string title, IEnumerable<string> items);
    }
}
