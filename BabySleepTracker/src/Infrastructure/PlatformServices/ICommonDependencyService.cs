/*
 * Platform service exposing a device UUID string.
 */
namespace BabySleepTracker.Infrastructure.PlatformServices
{
    public interface ICommonDependencyService
    {
        string DeviceUuid { get; }
    }
}
