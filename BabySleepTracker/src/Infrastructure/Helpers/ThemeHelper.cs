/*
 * Tells whether the OS version, per VersionHelper, is at least Android 10 or iOS 13, and which
 * theme the running app requests.
 */
using BabySleepTracker.Infrastructure.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class ThemeHelper
    {
        public static bool HasSystemDarkMode => (VersionHelper.IsEqualOrGreater(DeviceHelper.OnPlatform(android: 10, ios: 13)));

        public static bool IsLightTheme => !IsDarkTheme;

        /// <summary>
        /// Application.Current must be set before this is read.
        /// </summary>
        public static bool IsDarkTheme => Application.Current.RequestedTheme == OSAppTheme.Dark;
    }
}
