/*
 * Persists the RatioDiagramRemoveEmptyDays flag, default false, in Xamarin.Essentials.Preferences.
 * The setter calls UpdateSettingsEntry after writing, and the two overrides move the flag to and
 * from a settings dictionary as "True" or "False".
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences.Base;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Preferences;

public sealed class RatioDiagramPreferences : PreferencesBase
{
    public static bool RatioDiagramRemoveEmptyDays
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(RatioDiagramRemoveEmptyDays), false);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(RatioDiagramRemoveEmptyDays), value);
            UpdateSettingsEntry();
        }
    }

    protected override void OnSaveKeys(IDictionary<string, string> dict)
    {
        dict[nameof(RatioDiagramRemoveEmptyDays)] = RatioDiagramRemoveEmptyDays.ToString();
    }

    protected override void OnParseKeys(IDictionary<string, string> dict)
    {
        // The default false passed here matches the getter's default, and the setter's
        // UpdateSettingsEntry call runs once more.
        RatioDiagramRemoveEmptyDays = DictionaryEntryParser.Get(dict, nameof(RatioDiagramRemoveEmptyDays), false);
    }
}
