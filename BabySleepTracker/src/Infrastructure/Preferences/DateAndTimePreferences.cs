/*
 * Holds date, time and time-zone display settings in Xamarin.Essentials.Preferences through static
 * properties, with enums stored as their int values. Unlike the PreferencesBase classes, its
 * setters call no update hook. Only the three TimeZone_ entries for mode, default zone and editors
 * flag go through ToDictionary and FromDictionary; TimeFormat, DateFormat and
 * TimeZone_FirstSetupFired2 stay out of that exchange.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Enums;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Preferences;

public static class DateAndTimePreferences
{
    public static Dictionary<string, string> ToDictionary()
    {
        // The mode is cast to int before ToString, so a mode whose value is 2 becomes "2", which
        // FromDictionary reads with an int default and casts back to the enum.
        return new Dictionary<string, string>
        {
            [nameof(TimeZone_TimeZoneMode)] = ((int)TimeZone_TimeZoneMode).ToString(),
            [nameof(TimeZone_DefaultTimeZone)] = TimeZone_DefaultTimeZone,
            [nameof(TimeZone_EnabledInEditors)] = TimeZone_EnabledInEditors.ToString()
        };
    }

    public static void FromDictionary(IDictionary<string, string> dict)
    {
        // A null dictionary leaves all three settings unchanged.
        if (dict == null) return;

        TimeZone_TimeZoneMode = (TimeZoneModeEnum)DictionaryEntryParser.Get(dict, nameof(TimeZone_TimeZoneMode), 0);
        // TimeSpan.FromHours(3).ToString() gives "03:00:00", the same default the getter uses.
        TimeZone_DefaultTimeZone = DictionaryEntryParser.Get(dict, nameof(TimeZone_DefaultTimeZone), TimeSpan.FromHours(3).ToString());
        TimeZone_EnabledInEditors = DictionaryEntryParser.Get(dict, nameof(TimeZone_EnabledInEditors), false);
    }

    public static TimeFormatEnum TimeFormat
    {
        // The stored int is cast straight to the enum, so an int with no named member still casts
        // without error.
        get => (TimeFormatEnum)Xamarin.Essentials.Preferences.Get(nameof(TimeFormat), 0);
        set => Xamarin.Essentials.Preferences.Set(nameof(TimeFormat), (int)value);
    }
    public static DateFormatEnum DateFormat
    {
        get => (DateFormatEnum)Xamarin.Essentials.Preferences.Get(nameof(DateFormat), 0);
        set => Xamarin.Essentials.Preferences.Set(nameof(DateFormat), (int)value);
    }
    public static TimeZoneModeEnum TimeZone_TimeZoneMode
    {
        get => (TimeZoneModeEnum)Xamarin.Essentials.Preferences.Get(nameof(TimeZone_TimeZoneMode), 0);
        set => Xamarin.Essentials.Preferences.Set(nameof(TimeZone_TimeZoneMode), (int)value);
    }
    public static bool TimeZone_FirstSetupFired2
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(TimeZone_FirstSetupFired2), false);
        set => Xamarin.Essentials.Preferences.Set(nameof(TimeZone_FirstSetupFired2), value);
    }
    public static string TimeZone_DefaultTimeZone
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(TimeZone_DefaultTimeZone), TimeSpan.FromHours(3).ToString());
        set => Xamarin.Essentials.Preferences.Set(nameof(TimeZone_DefaultTimeZone), value);
    }
    public static bool TimeZone_EnabledInEditors
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(TimeZone_EnabledInEditors), false);
        set => Xamarin.Essentials.Preferences.Set(nameof(TimeZone_EnabledInEditors), value);
    }
}
