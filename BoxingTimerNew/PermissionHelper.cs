/*
 * Checks a permission and asks the user only when it is not already granted. It returns true only
 * when the final status is Granted.
 */
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System.Threading.Tasks;

namespace BoxingTimerNew
{
    public static class PermissionHelper
    {
        public static async Task<bool> Get(Permission permission)
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(permission);
            if (status != PermissionStatus.Granted)
            {
                var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { permission });
                // If the result lacks the permission, the earlier status stands.
                if (results.ContainsKey(permission))
                    status = results[permission];
            }
            return (status == PermissionStatus.Granted);
        }
    }
}
