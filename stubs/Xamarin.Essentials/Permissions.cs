// Stand-in for Xamarin.Essentials.Permissions: nothing here asks the user, so a permission is
// granted; RequiredPermissions stays for the Android permission classes that override it.
namespace Xamarin.Essentials;

public enum PermissionStatus
{
    Unknown,
    Denied,
    Disabled,
    Granted,
    Restricted
}

public static class Permissions
{
    public abstract class BasePlatformPermission
    {
        public virtual (string androidPermission, bool isRuntime)[] RequiredPermissions => Array.Empty<(string, bool)>();

        public virtual Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(PermissionStatus.Granted);

        public virtual Task<PermissionStatus> RequestAsync() => Task.FromResult(PermissionStatus.Granted);
    }

    public sealed class StorageRead : BasePlatformPermission
    {
    }

    public sealed class StorageWrite : BasePlatformPermission
    {
    }
}
