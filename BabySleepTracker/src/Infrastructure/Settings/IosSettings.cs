/*
 * Stores AppTrackingType as an int in Xamarin.Essentials Preferences and casts it back on read;
 * before any write, the default 0 becomes whichever enum member has that value.
 */
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class IosSettings
    {
        public static AppTrackingEnum AppTrackingType
        {
            get => (AppTrackingEnum)Preferences.Get(nameof(AppTrackingType), 0);
            set => Preferences.Set(nameof(AppTrackingType), (int)value);
        }
    }
}
