/*
 * Asynchronously reports whether a given plugin permission is granted.
 */
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public interface IPermissionChecker
    {
        Task<bool> PermissionsGrantedAsync(Permission permission);
    }
}
