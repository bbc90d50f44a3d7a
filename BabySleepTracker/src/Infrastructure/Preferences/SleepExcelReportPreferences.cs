/*
 * Keeps report export settings in platform preferences: the period length, two content switches,
 * and two saved selections held as plain strings. Each setter stores the value and queues the
 * shared settings key. OnSaveKeys and OnParseKeys carry all five through the JSON map, and the
 * import defaults are the getter defaults.
 */
using BabySleepTracker.Infrastructure.Preferences.Base;
using BabySleepTracker.Infrastructure.Helpers;
using System.Collections.Generic;

namespace BabySleepTracker.Infrastructure.Preferences;

using Preferences = Xamarin.Essentials.Preferences;

public sealed class SleepExcelReportPreferences : PreferencesBase
{
    public static int ExcelReportLastPeriodInDays
    {
        // Defaults to 7 days, the same value used on import.
        get => Preferences.Get(nameof(ExcelReportLastPeriodInDays), 7);
        set
        {
            Preferences.Set(nameof(ExcelReportLastPeriodInDays), value);
            UpdateSettingsEntry();
        }
    }

    public static bool SleepReportWithComments
    {
        get => Preferences.Get(nameof(SleepReportWithComments), false);
        set
        {
            Preferences.Set(nameof(SleepReportWithComments), value);
            UpdateSettingsEntry();
        }
    }

    public static string LastSleepStatsIds
    {
        // Stored as one string with an empty default, and its inner format is not parsed here.
        get => Preferences.Get(nameof(LastSleepStatsIds), string.Empty);
        set
        {
            Preferences.Set(nameof(LastSleepStatsIds), value);
            UpdateSettingsEntry();
        }
    }

    public static bool WithSleepIndicators
    {
        get => Preferences.Get(nameof(WithSleepIndicators), true);
        set
        {
            Preferences.Set(nameof(WithSleepIndicators), value);
            UpdateSettingsEntry();
        }
    }

    public static string LastEventStatsIds
    {
        get => Preferences.Get(nameof(LastEventStatsIds), string.Empty);
        set
        {
            Preferences.Set(nameof(LastEventStatsIds), value);
            UpdateSettingsEntry();
        }
    }

    protected override void OnSaveKeys(IDictionary<string, string> dict)
    {
        dict[nameof(ExcelReportLastPeriodInDays)] = ExcelReportLastPeriodInDays.ToString();
        dict[nameof(SleepReportWithComments)] = SleepReportWithComments.ToString();
        // String values go into the map as they are, and the other three are converted with
        // ToString.
        dict[nameof(LastSleepStatsIds)] = LastSleepStatsIds;
        dict[nameof(WithSleepIndicators)] = WithSleepIndicators.ToString();
        dict[nameof(LastEventStatsIds)] = LastEventStatsIds;
    }

    protected override void OnParseKeys(IDictionary<string, string> dict)
    {
        // A block that lacks a key resets that setting to its default instead of keeping the
        // current value.
        ExcelReportLastPeriodInDays = dict.Get(nameof(ExcelReportLastPeriodInDays), 7);
        SleepReportWithComments = dict.Get(nameof(SleepReportWithComments), false);
        LastSleepStatsIds = dict.Get(nameof(LastSleepStatsIds), string.Empty);
        WithSleepIndicators = dict.Get(nameof(WithSleepIndicators), true);
        LastEventStatsIds = dict.Get(nameof(LastEventStatsIds), string.Empty);
    }
}
