/*
 * Notification permission wrapper: checks or requests the Xamarin.Essentials PermissionStatus,
 * both asynchronously.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Permissions;

public interface IAllowNotificationsPermission
{
    Task<PermissionStatus> CheckStatusAsync();

    Task<PermissionStatus> RequestAsync();
}
