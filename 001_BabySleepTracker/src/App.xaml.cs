/*
 * Exposes one shared Android and one iOS config object for the whole app, and the two backup
 * folder paths under the app data directory.
 */
using System.IO;
using BabySleepTracker.Models.Common;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace BabySleepTracker;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class App
{
    public static AndroidConfig AndroidConfig { get; } = new();
    public static IosConfig IosConfig { get; } = new();
}

public static class Folders
{
    /// <summary>
    /// Both paths are rebuilt on every read, and nothing here creates the folders.
    /// </summary>
    public static string InSyncBackups => Path.Combine(FileSystem.AppDataDirectory, "in_sync_backups");
    public static string BeforeSyncBackups => Path.Combine(FileSystem.AppDataDirectory, "before_sync_backups");
}
