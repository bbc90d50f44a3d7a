/*
 * Stores chart options in Xamarin.Essentials Preferences as static properties keyed by nameof of
 * the property, so renaming a property leaves its saved value under the old key and the getter
 * falls back to its default. Every getter supplies that default inline: the period reads 7 and
 * each visibility flag reads true until set. Sleep and wake series come in groups of three flags
 * (the series itself, its last-period variant and its labels), which are read and written
 * independently; nothing here ties one flag to another.
 */
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class ChartSettings
    {
        /// <summary>
        /// Kept as a plain int; 7 is returned until a setter writes a value, and any integer is
        /// accepted because nothing here checks the range.
        /// </summary>
        public static int LastSelectedPeriodForChart
        {
            get => Preferences.Get(nameof(LastSelectedPeriodForChart), 7);
            set => Preferences.Set(nameof(LastSelectedPeriodForChart), value);
        }
        
        /// <summary>
        /// Reads true on a fresh install; once false is written, the stored value is returned and
        /// the default no longer applies.
        /// </summary>
        public static bool ShowColorIndicatorsForChart
        {
            get => Preferences.Get(nameof(ShowColorIndicatorsForChart), true);
            set => Preferences.Set(nameof(ShowColorIndicatorsForChart), value);
        }

        public static bool IsTotalSleepVisible
        {
            get => Preferences.Get(nameof(IsTotalSleepVisible), true);
            set => Preferences.Set(nameof(IsTotalSleepVisible), value);
        }

        public static bool IsTotalSleepForLastPeriodVisible
        {
            get => Preferences.Get(nameof(IsTotalSleepForLastPeriodVisible), true);
            set => Preferences.Set(nameof(IsTotalSleepForLastPeriodVisible), value);
        }
        
        /// <summary>
        /// The labels flag is separate from IsTotalSleepVisible, so labels can be on while the
        /// series is hidden; callers must combine the two if that matters.
        /// </summary>
        public static bool IsTotalSleepLabelsVisible
        {
            get => Preferences.Get(nameof(IsTotalSleepLabelsVisible), true);
            set => Preferences.Set(nameof(IsTotalSleepLabelsVisible), value);
        }
        
        public static bool IsNightSleepVisible
        {
            get => Preferences.Get(nameof(IsNightSleepVisible), true);
            set => Preferences.Set(nameof(IsNightSleepVisible), value);
        }
        
        public static bool IsNightSleepLabelsVisible
        {
            get => Preferences.Get(nameof(IsNightSleepLabelsVisible), true);
            set => Preferences.Set(nameof(IsNightSleepLabelsVisible), value);
        }

        public static bool IsNightSleepForLastPeriodVisible
        {
            get => Preferences.Get(nameof(IsNightSleepForLastPeriodVisible), true);
            set => Preferences.Set(nameof(IsNightSleepForLastPeriodVisible), value);
        }
        
        public static bool IsDaySleepVisible
        {
            get => Preferences.Get(nameof(IsDaySleepVisible), true);
            set => Preferences.Set(nameof(IsDaySleepVisible), value);
        }

        public static bool IsDaySleepForLastPeriodVisible
        {
            get => Preferences.Get(nameof(IsDaySleepForLastPeriodVisible), true);
            set => Preferences.Set(nameof(IsDaySleepForLastPeriodVisible), value);
        }
        
        public static bool IsDaySleepLabelsVisible
        {
            get => Preferences.Get(nameof(IsDaySleepLabelsVisible), true);
            set => Preferences.Set(nameof(IsDaySleepLabelsVisible), value);
        }
        
        public static bool IsWakeVisible
        {
            get => Preferences.Get(nameof(IsWakeVisible), true);
            set => Preferences.Set(nameof(IsWakeVisible), value);
        }

        public static bool IsWakeForLastPeriodVisible
        {
            get => Preferences.Get(nameof(IsWakeForLastPeriodVisible), true);
            set => Preferences.Set(nameof(IsWakeForLastPeriodVisible), value);
        }
        
        public static bool IsWakeLabelsVisible
        {
            get => Preferences.Get(nameof(IsWakeLabelsVisible), true);
            set => Preferences.Set(nameof(IsWakeLabelsVisible), value);
        }
    }
}
