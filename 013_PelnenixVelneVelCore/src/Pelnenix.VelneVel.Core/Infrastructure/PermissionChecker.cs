/*
 * Checks one runtime permission and requests it when it is not yet granted, returning whether the
 * caller may go on.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Plugin.Permissions.Abstractions;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public class PermissionChecker : IPermissionChecker
    {
        private readonly IPermissions _permissions;

        public PermissionChecker(IPermissions permissions)
        {
            _permissions = permissions;
        }
        /// <summary>
        /// The result starts as true, so an already granted permission returns true without any
        /// request. After a request, the result is false only when the returned map is non-null and
        /// none of its entries is Granted; a null map leaves it true. Any exception is logged and
        /// gives false.
        /// </summary>
        public async Task<bool> PermissionsGrantedAsync(Permission permission)
        {
            var ret = true;
            try
            {
                LogManager.DebugWriteLine($"Check permission status for {permission}...");
                var status = await _permissions.CheckPermissionStatusAsync(permission);
                if (status != PermissionStatus.Granted)
                {
                    LogManager.DebugWriteLine($"Permission status: {status}");
                    LogManager.DebugWriteLine("Request permissions...");
                    var permissionStatuses = await _permissions.RequestPermissionsAsync(permission);
                    LogManager.DebugWriteLine($"Permissions returns {permissionStatuses?.Count} values");
                    if (permissionStatuses != null)
                    {
                        // A single granted entry in the map is enough.
                        if (!permissionStatuses.Any(p => p.Value == PermissionStatus.Granted))
                        {
                            ret = false;
                            LogManager.PermissionNotGrantedEvent(permission.ToString());
                            LogManager.DebugWriteLine($"{permission} permission denied!");
                            
                        }
                    }
                    if (ret)
                    {
                        LogManager.PermissionGrantedEvent(permission.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.TrackError(ex, $"Exception while checking {permission} permission!");
                ret = false;
            }
            return ret;
        }
    }
}
