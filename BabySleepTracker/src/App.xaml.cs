/*
 * Exposes one shared Android and one iOS config object for the whole app, and the two backup
 * folder paths under the app data directory. The app starts on the loader page, which picks the
 * real main page through MainPageFactory; a one-second timer runs the registered timer tasks while
 * the app is in the foreground.
 */
using System.IO;
using BabySleepTracker.Features.AppStartup.Loader;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Interfaces;
using BabySleepTracker.Infrastructure.Navigation;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Models.Common;
using BabySleepTracker.Models.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace BabySleepTracker;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class App : Application
{
    private static bool _isTimerEnabled;
    private static bool _isTimerStarted;

    public static AndroidConfig AndroidConfig { get; } = new();
    public static IosConfig IosConfig { get; } = new();

#if DEBUG
    public static bool IsDebug => true;
#else
    public static bool IsDebug => false;
#endif

    public static AppTimerQueue TimerQueue { get; } = new();

    /// <summary>
    /// Screens that registered here are refreshed through ForceRefresh when the app comes back.
    /// </summary>
    public List<IUpdatable> Updatables { get; } = new();

    public App()
    {
        InitializeComponent();
        AppRoutes.Register();
        InitTheme();
        MainPage = new LoaderPage();
    }

    protected override void OnStart() => EnableTimer();

    protected override void OnSleep() => DisableTimer();

    protected override void OnResume()
    {
        EnableTimer();
        foreach (var updatable in Updatables.ToList())
        {
            updatable.ForceRefresh();
        }
    }

    public static void EnableTimer()
    {
        _isTimerEnabled = true;
        if (_isTimerStarted)
            return;

        _isTimerStarted = true;
        Device.StartTimer(TimeSpan.FromSeconds(1), () =>
        {
            if (_isTimerEnabled)
                _ = TimerQueue.ExecuteAllAsync();
            return true;
        });
    }

    public static void DisableTimer() => _isTimerEnabled = false;

    public static void InitTheme()
    {
        Current.UserAppTheme = AppPreferences.CurrentTheme switch
        {
            ThemeEnum.Light => OSAppTheme.Light,
            ThemeEnum.Dark => OSAppTheme.Dark,
            _ => OSAppTheme.Unspecified
        };
    }
}

public static class Folders
{
    /// <summary>
    /// Both paths are rebuilt on every read, and nothing here creates the folders.
    /// </summary>
    public static string InSyncBackups => Path.Combine(FileSystem.AppDataDirectory, "in_sync_backups");
    public static string BeforeSyncBackups => Path.Combine(FileSystem.AppDataDirectory, "before_sync_backups");
}
