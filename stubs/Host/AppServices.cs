/*
 * Stand-in for the platform services that the Android head registered for the app: toasts are
 * printed (and kept for tests), the country comes from the current culture, screen tracking and
 * the permission prompts answer as a device where the user allowed everything. The Android head's own
 * permission class and platform service are handed in, and its workers run at each start.
 */
using System.Globalization;
using Android.Content;
using AndroidX.Work;
using BabySleepTracker.Droid.Infrastructure.Workers;
using BabySleepTracker.Droid.PlatformServices;
using BabySleepTracker.Infrastructure;
using BabySleepTracker.Infrastructure.Data;
using BabySleepTracker.Infrastructure.Permissions;
using BabySleepTracker.Infrastructure.PlatformServices;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Host;

public static class AppServices
{
    /// <summary>Every toast the app showed, oldest first.</summary>
    public static List<string> Toasts { get; } = new();

    public static void Register()
    {
        DependencyService.RegisterSingleton<IToastService>(new ToastService());
        DependencyService.RegisterSingleton<ICountryService>(new CountryService());
        DependencyService.RegisterSingleton<IFirebaseLogger>(new FirebaseLogger());
        DependencyService.RegisterSingleton<INotificationsPermission>(new GrantedPermission());
        DependencyService.RegisterSingleton<IAllowNotificationsPermission>(new AllowNotificationsPermission());
        DependencyService.RegisterSingleton<IDroidDependencyService>(new DroidDependencyService());
    }


    /// <summary>Runs the Android head's workers once, as its work scheduler did at each start.</summary>
    public static void RunWorkers()
    {
        new LocalBackupWorker(new Context(), new WorkerParameters()).DoWork();
    }

    private sealed class ToastService : IToastService
    {
        public void ShowToast(ToastConfig config)
        {
            Toasts.Add(config.Text);
            Console.WriteLine($"toast: {config.Text}");
        }
    }

    private sealed class CountryService : ICountryService
    {
        public string GetCountryCode() => new RegionInfo(CultureInfo.CurrentCulture.Name is { Length: > 0 } name ? name : "en-US").TwoLetterISORegionName;
    }

    private sealed class FirebaseLogger : IFirebaseLogger
    {
        public void TrackScreen(string screenName, string screenClass)
        {
        }
    }

    private sealed class GrantedPermission : INotificationsPermission
    {
        public Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(PermissionStatus.Granted);

        public Task<PermissionStatus> RequestAsync() => Task.FromResult(PermissionStatus.Granted);
    }
}
