/*
 * Decides whether Bluetooth LE use may go ahead. On Android it asks the permission plugin whether
 * location permission is granted. Every other platform gets a completed task of true without any
 * check.
 */
using DeviceCommunication.Contract;
using Plugin.Permissions.Abstractions;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Pelnenix.VelneVel.Core.Infrastructure
{
    public class BlePermissionChecker : IBlePermissionChecker
    {
        private readonly IPermissionChecker _permissionChecker;

        public BlePermissionChecker(IPermissionChecker permissionChecker)
        {
            _permissionChecker = permissionChecker;
        }

        public Task<bool> Check()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                return _permissionChecker.PermissionsGrantedAsync(Permission.Location);
            }

            return Task.FromResult(true);
        }
    }
}
