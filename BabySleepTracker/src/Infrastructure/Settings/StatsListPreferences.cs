/*
 * Persists stats-list options in Xamarin.Essentials Preferences under their property names: a
 * period in days, a bar-mode flag and two block-visibility flags.
 */
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class StatsListPreferences
    {
        /// <summary>
        /// Defaults to 6, unlike the 7-day defaults in the report and chart settings; any int is
        /// stored without a range check.
        /// </summary>
        public static int StatsList_LastPeriodInDays
        {
            get => Preferences.Get(nameof(StatsList_LastPeriodInDays), 6);
            set => Preferences.Set(nameof(StatsList_LastPeriodInDays), value);
        }

        /// <summary>
        /// Reads false until set, and the two block flags read true.
        /// </summary>
        public static bool StatsList_BarMode
        {
            get => Preferences.Get(nameof(StatsList_BarMode), false);
            set => Preferences.Set(nameof(StatsList_BarMode), value);
        }
        
        public static bool StatsList_CompareBlockVisible
        {
            get => Preferences.Get(nameof(StatsList_CompareBlockVisible), true);
            set => Preferences.Set(nameof(StatsList_CompareBlockVisible), value);
        }
        
        public static bool StatsList_MinMaxBlockVisible
        {
            get => Preferences.Get(nameof(StatsList_MinMaxBlockVisible), true);
            set => Preferences.Set(nameof(StatsList_MinMaxBlockVisible), value);
        }
    }
}
