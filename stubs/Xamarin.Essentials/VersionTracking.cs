// Stand-in for Xamarin.Essentials.VersionTracking: the versions seen so far are kept in the
// Preferences store; a data folder without them is the first launch ever.
namespace Xamarin.Essentials;

public static class VersionTracking
{
    private const string VersionsKey = "VersionTracking.Versions";
    private static bool? _isFirstLaunchEver;

    public static bool IsFirstLaunchEver
    {
        get
        {
            Track();
            return _isFirstLaunchEver!.Value;
        }
    }

    public static string CurrentVersion => AppInfo.VersionString;

    internal static void Reset() => _isFirstLaunchEver = null;

    private static void Track()
    {
        if (_isFirstLaunchEver.HasValue)
            return;
        var versions = Preferences.Get(VersionsKey, string.Empty);
        _isFirstLaunchEver = versions.Length == 0;
        var seen = versions.Split('|', StringSplitOptions.RemoveEmptyEntries).ToList();
        if (!seen.Contains(CurrentVersion))
        {
            seen.Add(CurrentVersion);
            Preferences.Set(VersionsKey, string.Join("|", seen));
        }
    }
}
