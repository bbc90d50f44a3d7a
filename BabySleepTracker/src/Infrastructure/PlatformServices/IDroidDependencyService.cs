/*
 * Android-only platform calls: each flag (exact alarms, power whitelist) is paired with a call
 * that opens the matching settings. SaveToDownloadsAsync takes either a file path or raw bytes
 * with a file name and returns a bool.
 */
using System.Threading.Tasks;

namespace BabySleepTracker.Infrastructure.PlatformServices
{
    public interface IDroidDependencyService
    {
        bool CanUseExactsAlarms { get; }

        void GoToExactAlarmSettings();

        bool IsInPowerWhiteList { get; }

        void GoToPowerSettings();

        Task<bool> SaveToDownloadsAsync(string pathToData);

        Task<bool> SaveToDownloadsAsync(byte[] data, string fileName);
    }
}
