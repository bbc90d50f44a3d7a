/*
 * Keeps the event-list display settings as static properties stored in Xamarin.Essentials
 * Preferences, each under its own property name as the key. Enum settings are stored as their int
 * values. Each synced setter stores the value first and then calls UpdateSettingsEntry from the
 * base class. OnSaveKeys writes the synced values as strings into a dictionary, and OnParseKeys
 * reads them back through DictionaryEntryParser, assigning through the same setters.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences.Base;
using BabySleepTracker.Models.Enums;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Preferences;

/// <summary>
/// Event list display settings. All properties except the obsolete LastSelectedEventType are synced
/// through UpdateSettingsEntry and included in the dictionary round trip.
/// </summary>
public sealed class EventPreferences : PreferencesBase
{
    public static bool ShowSleepEvents
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(ShowSleepEvents), true);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(ShowSleepEvents), value);
            // Runs after Set, so the entry update happens once the new value is already in
            // Preferences.
            UpdateSettingsEntry();
        }
    }

    public static EventDayCalculationEnum EventDayCalculation
    {
        // The int is cast straight to the enum. A stored number with no matching member comes back
        // as that raw value, because C# enum casts do no range check.
        get => (EventDayCalculationEnum)Xamarin.Essentials.Preferences.Get(nameof(EventDayCalculation), 0);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(EventDayCalculation), (int)value);
            UpdateSettingsEntry();
        }
    }

    /// <summary>
    /// Still readable under its old key. It is left out of OnSaveKeys and OnParseKeys, and its
    /// setter does not call UpdateSettingsEntry.
    /// </summary>
    [System.Obsolete]
    public static int LastSelectedEventType
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(LastSelectedEventType), 2);
        set => Xamarin.Essentials.Preferences.Set(nameof(LastSelectedEventType), value);
    }

    public static string LastSelectedEventTypeNew
    {
        // Defaults to an empty string, and OnParseKeys uses the same fallback.
        get => Xamarin.Essentials.Preferences.Get(nameof(LastSelectedEventTypeNew), "");
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(LastSelectedEventTypeNew), value);
            UpdateSettingsEntry();
        }
    }

    public static bool ShowStatsAsTiles
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(ShowStatsAsTiles), false);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(ShowStatsAsTiles), value);
            UpdateSettingsEntry();
        }
    }

    public static EventNumberingTypeEnum EventNumberingType
    {
        // Defaults to enum value 1, not 0. The parse default below uses the same value.
        get => (EventNumberingTypeEnum)Xamarin.Essentials.Preferences.Get(nameof(EventNumberingType), 1);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(EventNumberingType), (int)value);
            UpdateSettingsEntry();
        }
    }

    public static bool ShowLastEventsForYesterday
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(ShowLastEventsForYesterday), false);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(ShowLastEventsForYesterday), value);
            UpdateSettingsEntry();
        }
    }

    public static bool ShowTimeFromSleepStartAndEnd
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(ShowTimeFromSleepStartAndEnd), true);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(ShowTimeFromSleepStartAndEnd), value);
            UpdateSettingsEntry();
        }
    }

    public static string EventSettings_EndInterval
    {
        // Stored as an "hh:mm" string, 30 minutes by default. Nothing here parses or validates it.
        get => Xamarin.Essentials.Preferences.Get(nameof(EventSettings_EndInterval), "00:30");
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(EventSettings_EndInterval), value);
            UpdateSettingsEntry();
        }
    }

    /// <summary>
    /// Uses the property names as keys, the same as the Preferences keys, and overwrites any
    /// existing entry for each of the eight keys. Booleans are written with bool.ToString as "True"
    /// or "False", enums as their int value (EventNumberingType 1 becomes "1"), and the two strings
    /// are copied as they are.
    /// </summary>
    protected override void OnSaveKeys(IDictionary<string, string> dict)
    {
        dict[nameof(ShowSleepEvents)] = ShowSleepEvents.ToString();
        dict[nameof(EventDayCalculation)] = ((int)EventDayCalculation).ToString();
        dict[nameof(LastSelectedEventTypeNew)] = LastSelectedEventTypeNew;
        dict[nameof(ShowStatsAsTiles)] = ShowStatsAsTiles.ToString();
        dict[nameof(EventNumberingType)] = ((int)EventNumberingType).ToString();
        dict[nameof(ShowLastEventsForYesterday)] = ShowLastEventsForYesterday.ToString();
        dict[nameof(ShowTimeFromSleepStartAndEnd)] = ShowTimeFromSleepStartAndEnd.ToString();
        dict[nameof(EventSettings_EndInterval)] = EventSettings_EndInterval;
    }

    /// <summary>
    /// Each line assigns through a property setter, so a full parse writes Preferences and calls
    /// UpdateSettingsEntry eight times. Every fallback matches its getter default, so a missing key
    /// restores the same value a fresh install reads.
    /// </summary>
    protected override void OnParseKeys(IDictionary<string, string> dict)
    {
        ShowSleepEvents = DictionaryEntryParser.Get(dict, nameof(ShowSleepEvents), true);
        // Reads the int that OnSaveKeys wrote and casts it back. For example, "0" becomes enum
        // value 0, which is also the fallback when the key is absent.
        EventDayCalculation = (EventDayCalculationEnum)DictionaryEntryParser.Get(dict, nameof(EventDayCalculation), 0);
        LastSelectedEventTypeNew = DictionaryEntryParser.Get(dict, nameof(LastSelectedEventTypeNew), "");
        // The fallback here is false, matching the getter default. A restore from a
        // dictionary without this key therefore leaves tiles off.
        ShowStatsAsTiles = DictionaryEntryParser.Get(dict, nameof(ShowStatsAsTiles), false);
        EventNumberingType = (EventNumberingTypeEnum)DictionaryEntryParser.Get(dict, nameof(EventNumberingType), 1);
        ShowLastEventsForYesterday = DictionaryEntryParser.Get(dict, nameof(ShowLastEventsForYesterday), false);
        ShowTimeFromSleepStartAndEnd = DictionaryEntryParser.Get(dict, nameof(ShowTimeFromSleepStartAndEnd), true);
        // The restored string is stored without a format check, just as the setter accepts any
        // value.
        EventSettings_EndInterval = DictionaryEntryParser.Get(dict, nameof(EventSettings_EndInterval), "00:30");
    }
}
