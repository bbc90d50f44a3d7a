/*
 * Records a screen view with its name and class.
 */
namespace BabySleepTracker.Infrastructure.PlatformServices
{
    public interface IFirebaseLogger
    {
        void TrackScreen(string screenName, string screenClass);
    }
}
