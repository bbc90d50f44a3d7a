// Stand-in for Xamarin.Essentials.FileSystem: the app data folder is the data folder, the cache
// folder is its cache/ subfolder.
namespace Xamarin.Essentials;

public static class FileSystem
{
    public static string AppDataDirectory => Platform.DataDirectory;

    public static string CacheDirectory => Directory.CreateDirectory(Path.Combine(Platform.DataDirectory, "cache")).FullName;
}
