/*
 * Stores the events report settings in Xamarin.Essentials.Preferences, keyed by property name: a
 * period length in days, two flags and a string of ids. Each setter writes and then calls
 * UpdateSettingsEntry from PreferencesBase. The OnSaveKeys and OnParseKeys overrides move the four
 * values to and from a string dictionary through the same properties.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences.Base;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Preferences;

public sealed class EventExcelReportPreferences : PreferencesBase
{
    public static int EventsReportLastPeriodInDays
    {
        // Reads as 7 days while the key is absent.
        get => Xamarin.Essentials.Preferences.Get(nameof(EventsReportLastPeriodInDays), 7);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(EventsReportLastPeriodInDays), value);
            UpdateSettingsEntry();
        }
    }

    public static bool EventsReportWithComments
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(EventsReportWithComments), false);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(EventsReportWithComments), value);
            UpdateSettingsEntry();
        }
    }

    public static bool EventsReportWithGaps
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(EventsReportWithGaps), true);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(EventsReportWithGaps), value);
            UpdateSettingsEntry();
        }
    }

    /// <summary>
    /// Kept as one string; this class neither splits nor validates it, so its format is whatever
    /// callers write.
    /// </summary>
    public static string EventsReportEventStatsIds
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(EventsReportEventStatsIds), string.Empty);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(EventsReportEventStatsIds), value);
            UpdateSettingsEntry();
        }
    }

    protected override void OnSaveKeys(IDictionary<string, string> dict)
    {
        dict[nameof(EventsReportLastPeriodInDays)] = EventsReportLastPeriodInDays.ToString();
        dict[nameof(EventsReportWithComments)] = EventsReportWithComments.ToString();
        dict[nameof(EventsReportWithGaps)] = EventsReportWithGaps.ToString();
        // Already a string, so it is stored without conversion, unlike the int and bools above
        // that go through ToString.
        dict[nameof(EventsReportEventStatsIds)] = EventsReportEventStatsIds;
    }

    protected override void OnParseKeys(IDictionary<string, string> dict)
    {
        // The defaults passed here (7, false, true and string.Empty) match the getters', and each
        // assignment runs the setter's UpdateSettingsEntry call.
        EventsReportLastPeriodInDays = DictionaryEntryParser.Get(dict, nameof(EventsReportLastPeriodInDays), 7);
        EventsReportWithComments = DictionaryEntryParser.Get(dict, nameof(EventsReportWithComments), false);
        EventsReportWithGaps = DictionaryEntryParser.Get(dict, nameof(EventsReportWithGaps), true);
        EventsReportEventStatsIds = DictionaryEntryParser.Get(dict, nameof(EventsReportEventStatsIds), string.Empty);
    }
}
