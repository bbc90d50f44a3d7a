/*
 * Checks or requests app tracking transparency permission, returning a Xamarin.Essentials
 * PermissionStatus.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Permissions
{
    public interface IAppTransparencyPermission
    {
        Task<PermissionStatus> CheckStatusAsync();
        Task<PermissionStatus> RequestAsync();
    }
}
