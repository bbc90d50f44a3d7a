/*
 * Time-zone preferences kept in Xamarin.Essentials Preferences: the mode as an int, two setup
 * flags, and a default offset as a TimeSpan string. Each getter falls back to its default when the
 * key is absent.
 */
using System;
using BabySleepTracker.Data.Models.Enums;
using Xamarin.Essentials;

namespace BabySleepTracker.Data.Infrastructure.Settings
{
    public static class TimeZoneSettings
    {
        public static TimeZoneModeEnum TimeZone_TimeZoneMode
        {
            get => (TimeZoneModeEnum)Preferences.Get("TimeZone_TimeZoneMode", (int)TimeZoneModeEnum.Default);
            set => Preferences.Set("TimeZone_TimeZoneMode", (int)value);
        }
        
        public static bool TimeZone_FirstSetupFired2
        {
            get => Preferences.Get("TimeZone_FirstSetupFired2", false);
            set => Preferences.Set("TimeZone_FirstSetupFired2", value);
        }
        
        public static string TimeZone_DefaultTimeZone
        {
            // The default is TimeSpan.FromHours(3).ToString(), which is "03:00:00". It is stored
            // as a string and parsed by callers.
            get => Preferences.Get("TimeZone_DefaultTimeZone", TimeSpan.FromHours(3).ToString());
            set => Preferences.Set("TimeZone_DefaultTimeZone", value);
        }

        public static bool TimeZone_EnabledInEditors
        {
            // Stays false until it is explicitly set.
            get => Preferences.Get("TimeZone_EnabledInEditors", false);
            set => Preferences.Set("TimeZone_EnabledInEditors", value);
        }
    }
}
