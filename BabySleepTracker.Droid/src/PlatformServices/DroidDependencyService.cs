using System.IO;
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.PlatformServices;
using Xamarin.Essentials;

namespace BabySleepTracker.Droid.PlatformServices
{
    /// <summary>
    /// The Android head's platform service. The public Downloads folder is the Download folder of the
    /// app's data folder; exact alarms and battery optimisation are allowed, so their settings are not
    /// opened.
    /// </summary>
    public sealed class DroidDependencyService : IDroidDependencyService
    {
        private static string DownloadsDirectory => Directory.CreateDirectory(Path.Combine(Platform.DataDirectory, "Download")).FullName;

        public bool CanUseExactsAlarms => true;

        public void GoToExactAlarmSettings()
        {
        }

        public bool IsInPowerWhiteList => true;

        public void GoToPowerSettings()
        {
        }

        public Task<bool> SaveToDownloadsAsync(string pathToData)
        {
            File.Copy(pathToData, Path.Combine(DownloadsDirectory, Path.GetFileName(pathToData)), true);
            return Task.FromResult(true);
        }

        public async Task<bool> SaveToDownloadsAsync(byte[] data, string fileName)
        {
            await File.WriteAllBytesAsync(Path.Combine(DownloadsDirectory, fileName), data);
            return true;
        }
    }
}
