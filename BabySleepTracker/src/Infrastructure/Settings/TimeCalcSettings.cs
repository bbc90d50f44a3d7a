/*
 * Remembers the last time-calculator choice and inputs in Xamarin.Essentials Preferences under the
 * property names: an int selection that defaults to 0 and three raw input strings.
 */
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class TimeCalcSettings
    {
        public static int LastSelected
        {
            get => Preferences.Get(nameof(LastSelected), 0);
            set => Preferences.Set(nameof(LastSelected), value);
        }
        
        /// <summary>
        /// Inputs are saved as raw strings that stay empty until first written, so any parsing or
        /// validation happens where they are restored.
        /// </summary>
        public static string LastPeriodInput
        {
            get => Preferences.Get(nameof(LastPeriodInput), string.Empty);
            set => Preferences.Set(nameof(LastPeriodInput), value);
        }
        
        public static string LastDateAndTimeInput
        {
            get => Preferences.Get(nameof(LastDateAndTimeInput), string.Empty);
            set => Preferences.Set(nameof(LastDateAndTimeInput), value);
        }
        
        public static string LastTimeCalcInput
        {
            get => Preferences.Get(nameof(LastTimeCalcInput), string.Empty);
            set => Preferences.Set(nameof(LastTimeCalcInput), value);
        }
    }
}
