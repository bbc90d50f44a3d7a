/*
 * Declares POST_NOTIFICATIONS as a runtime permission so Xamarin.Essentials can check and request
 * it through the shared notifications-permission interface.
 */
using BasePlatformPermission = Xamarin.Essentials.Permissions.BasePlatformPermission;

namespace BabySleepTracker.Droid.PlatformServices
{
    public sealed class AllowNotificationsPermission : BasePlatformPermission, BabySleepTracker.Infrastructure.Permissions.IAllowNotificationsPermission
    {
        public override (string androidPermission, bool isRuntime)[] RequiredPermissions
        {
            get
            {
                return new[]
                {
                    ("android.permission.POST_NOTIFICATIONS", true)
                };
            }
        }
    }
}
