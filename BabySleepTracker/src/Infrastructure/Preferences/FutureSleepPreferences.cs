/*
 * Persists the last interval text entered for future sleep in Xamarin.Essentials.Preferences,
 * calls UpdateSettingsEntry on each set, and moves the value to and from a settings dictionary.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences.Base;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Preferences;

public sealed class FutureSleepPreferences : PreferencesBase
{
    public static string LastIntervalInput
    {
        // Kept as raw text with default "02:00"; nothing here parses it, so malformed input is
        // stored as given.
        get => Xamarin.Essentials.Preferences.Get(nameof(LastIntervalInput), "02:00");
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(LastIntervalInput), value);
            UpdateSettingsEntry();
        }
    }

    protected override void OnSaveKeys(IDictionary<string, string> dict)
    {
        dict[nameof(LastIntervalInput)] = LastIntervalInput;
    }

    protected override void OnParseKeys(IDictionary<string, string> dict)
    {
        LastIntervalInput = DictionaryEntryParser.Get(dict, nameof(LastIntervalInput), "02:00");
    }
}
