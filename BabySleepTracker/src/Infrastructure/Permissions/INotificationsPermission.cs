/*
 * Checks or requests notification permission, returning a Xamarin.Essentials PermissionStatus.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Permissions
{
    public interface INotificationsPermission
    {
        Task<PermissionStatus> CheckStatusAsync();
        Task<PermissionStatus> RequestAsync();
    }
}
