/*
 * Checks, and where asked requests, the runtime permissions the app needs: posting notifications
 * (through the platform's permission class) and reading or writing shared storage. Only Granted
 * counts as allowed.
 */
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.Permissions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class PermissionHelper
{
    /// <summary>
    /// Checks without asking. Without a permission passed in, the platform's notification
    /// permission is checked.
    /// </summary>
    public static async Task<bool> CheckNotificationsAsync(INotificationsPermission permission = null)
    {
        var status = permission is not null
            ? await permission.CheckStatusAsync()
            : await DependencyService.Get<IAllowNotificationsPermission>().CheckStatusAsync();
        return status == PermissionStatus.Granted;
    }

    /// <summary>
    /// Asks the user only when the permission is not granted yet.
    /// </summary>
    public static async Task<bool> CheckAndRequestNotificationsAsync()
    {
        var permission = DependencyService.Get<IAllowNotificationsPermission>();
        var status = await permission.CheckStatusAsync();
        if (status != PermissionStatus.Granted)
        {
            status = await permission.RequestAsync();
        }

        return status == PermissionStatus.Granted;
    }

    public static Task<bool> CheckAndRequestReadStorageAsync() => CheckAndRequestAsync<Xamarin.Essentials.Permissions.StorageRead>();

    public static Task<bool> CheckAndRequestWriteStorageAsync() => CheckAndRequestAsync<Xamarin.Essentials.Permissions.StorageWrite>();

    private static async Task<bool> CheckAndRequestAsync<T>() where T : Xamarin.Essentials.Permissions.BasePlatformPermission, new()
    {
        var permission = new T();
        var status = await permission.CheckStatusAsync();
        if (status != PermissionStatus.Granted)
        {
            status = await permission.RequestAsync();
        }

        return status == PermissionStatus.Granted;
    }
}
