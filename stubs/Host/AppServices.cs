/*
 * Stand-in for the platform services that the Android head registered for the app: toasts are
 * printed (and kept for tests), the country comes from the current culture, screen tracking and
 * the permission prompts answer as a device where the user allowed everything (exact alarms and
 * battery optimisation included); "Downloads" is a folder in the data folder.
 */
using System.Globalization;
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
        DependencyService.RegisterSingleton<IDroidDependencyService>(new DroidServices());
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

    private sealed class DroidServices : IDroidDependencyService
    {
        public bool CanUseExactsAlarms => true;

        public bool IsInPowerWhiteList => true;

        public void GoToExactAlarmSettings()
        {
        }

        public void GoToPowerSettings()
        {
        }

        public Task<bool> SaveToDownloadsAsync(string pathToData) =>
            SaveToDownloadsAsync(File.ReadAllBytes(pathToData), Path.GetFileName(pathToData));

        public async Task<bool> SaveToDownloadsAsync(byte[] data, string fileName)
        {
            var downloads = Directory.CreateDirectory(Path.Combine(FileSystem.AppDataDirectory, "Downloads")).FullName;
            await File.WriteAllBytesAsync(Path.Combine(downloads, fileName), data);
            return true;
        }
    }
}
