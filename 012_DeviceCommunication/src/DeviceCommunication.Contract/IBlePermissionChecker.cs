/*
 * Checks a permission asynchronously and yields true or false as the result.
 */
using System.Threading.Tasks;

namespace DeviceCommunication.Contract
{
    public interface IBlePermissionChecker
    {
        Task<bool> Check();
    }
}
