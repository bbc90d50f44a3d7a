/*
 * Reports whether the iOS device has a safe area.
 */
namespace BabySleepTracker.Infrastructure.PlatformServices
{
    public interface IIosDependencyService
    {
        bool IsDeviceWithSafeArea { get; }
    }
}
