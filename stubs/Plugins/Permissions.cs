// Stand-in for the Plugin.Permissions package (not served here): the shared part that the app
// calls. The platform part (stubs/Android, PermissionsImplementation) hands in Current and asks
// the user.
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Unknown,
        Storage
    }

    public enum PermissionStatus
    {
        Denied,
        Granted,
        Unknown
    }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);

        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        /// <summary>
        /// The platform's implementation, set when the platform starts.
        /// </summary>
        public static IPermissions Current { get; set; }
    }
}
