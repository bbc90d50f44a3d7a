// Stand-in for Microsoft.AppCenter.Analytics: no network here; an event reaches it and changes
// nothing.
namespace Microsoft.AppCenter.Analytics;

public static class Analytics
{
    public static void TrackEvent(string name, IDictionary<string, string> properties = null)
    {
    }
}
