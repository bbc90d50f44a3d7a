// Stand-in for Microsoft.AppCenter.Crashes: no network here; an error report reaches it and
// changes nothing (the app's own log keeps the error).
namespace Microsoft.AppCenter.Crashes;

public static class Crashes
{
    public static void TrackError(Exception exception)
    {
    }
}
