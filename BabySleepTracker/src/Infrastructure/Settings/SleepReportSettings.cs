/*
 * Persists sleep-report options in Xamarin.Essentials Preferences under each property's name.
 * These are an Excel start-time flag and period in days (defaults false and 7), comment and
 * indicator flags (false and true), and two id strings for sleep and event stats.
 */
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class SleepReportSettings
    {
        public static bool ExcelReportWithStartTime
        {
            get => Preferences.Get(nameof(ExcelReportWithStartTime), false);
            set => Preferences.Set(nameof(ExcelReportWithStartTime), value);
        }
        
        public static int ExcelReportLastPeriodInDays
        {
            get => Preferences.Get(nameof(ExcelReportLastPeriodInDays), 7);
            set => Preferences.Set(nameof(ExcelReportLastPeriodInDays), value);
        }

        public static bool SleepReportWithComments
        {
            get => Preferences.Get(nameof(SleepReportWithComments), false);
            set => Preferences.Set(nameof(SleepReportWithComments), value);
        }
        
        /// <summary>
        /// The ids are held as a single string that stays empty until written; splitting and
        /// parsing are up to the reader, and the same holds for LastEventStatsIds.
        /// </summary>
        public static string LastSleepStatsIds
        {
            get => Preferences.Get(nameof(LastSleepStatsIds), string.Empty);
            set => Preferences.Set(nameof(LastSleepStatsIds), value);
        }
        
        public static bool WithSleepIndicators
        {
            get => Preferences.Get(nameof(WithSleepIndicators), true);
            set => Preferences.Set(nameof(WithSleepIndicators), value);
        }
        
        public static string LastEventStatsIds
        {
            get => Preferences.Get(nameof(LastEventStatsIds), string.Empty);
            set => Preferences.Set(nameof(LastEventStatsIds), value);
        }
    }
}
