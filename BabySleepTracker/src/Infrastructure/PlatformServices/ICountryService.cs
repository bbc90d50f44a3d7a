/*
 * Platform service returning a country code string.
 */
namespace BabySleepTracker.Infrastructure.PlatformServices
{
    public interface ICountryService
    {
        string GetCountryCode();
    }
}
