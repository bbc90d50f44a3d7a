/*
 * Persists one flag for norms, default true, in Xamarin.Essentials.Preferences. The setter calls
 * UpdateSettingsEntry after writing, and OnSaveKeys and OnParseKeys carry the flag as "True" or
 * "False" text.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences.Base;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Preferences;

public sealed class NormsPreferences : PreferencesBase
{
    public static bool IsNormsEnabled
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(IsNormsEnabled), true);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(IsNormsEnabled), value);
            UpdateSettingsEntry();
        }
    }

    protected override void OnSaveKeys(IDictionary<string, string> dict)
    {
        dict[nameof(IsNormsEnabled)] = IsNormsEnabled.ToString();
    }

    protected override void OnParseKeys(IDictionary<string, string> dict)
    {
        // Assigning through the setter calls UpdateSettingsEntry again during a parse.
        IsNormsEnabled = DictionaryEntryParser.Get(dict, nameof(IsNormsEnabled), true);
    }
}
