/*
 * Persists sleep-list display options in Xamarin.Essentials Preferences. Most keys equal the
 * property name, but ShowStatsAsTiles reads a "SleepList_" prefixed key with a fallback.
 * SleepNumberingType is stored as an int that defaults to 1 and is cast to the enum; the
 * sleep-list strategies read it when numbering.
 */
using BabySleepTracker.Models.Enums;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class SleepListPreferences
    {
        public static bool ShowStatsAsTiles
        {
            // The inner Get runs on every read. A value saved under the plain key is used until
            // the setter writes the prefixed key, which then wins; the plain key is left in place.
            get => Preferences.Get("SleepList_" + nameof(ShowStatsAsTiles), Preferences.Get(nameof(ShowStatsAsTiles), false));
            set => Preferences.Set("SleepList_" + nameof(ShowStatsAsTiles), value);
        }

        public static SleepNumberingTypeEnum SleepNumberingType
        {
            get => (SleepNumberingTypeEnum) Preferences.Get(nameof(SleepNumberingType), 1);
            set => Preferences.Set(nameof(SleepNumberingType), (int) value);
        }

        public static bool ShowLastSleepForYesterday
        {
            get => Preferences.Get(nameof(ShowLastSleepForYesterday), true);
            set => Preferences.Set(nameof(ShowLastSleepForYesterday), value);
        }

        public static bool ShowDayBorder
        {
            get => Preferences.Get(nameof(ShowDayBorder), true);
            set => Preferences.Set(nameof(ShowDayBorder), value);
        }
        
        public static bool SleepList_ShowFirstWakeForTomorrow
        {
            get => Preferences.Get(nameof(SleepList_ShowFirstWakeForTomorrow), true);
            set => Preferences.Set(nameof(SleepList_ShowFirstWakeForTomorrow), value);
        }
    }
}
