/*
 * Saves a file to the phone's public Downloads folder through the Android platform service.
 */
using System.Threading.Tasks;
using BabySleepTracker.Infrastructure.PlatformServices;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Helpers;

public static class FileHelper
{
    public static Task<bool> SaveFileInDroidAsync(byte[] data, string fileName) =>
        DependencyService.Get<IDroidDependencyService>().SaveToDownloadsAsync(data, fileName);
}
