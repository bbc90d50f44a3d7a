/*
 * Persists the selected report as an int, default 0, in Xamarin.Essentials.Preferences. The setter
 * calls UpdateSettingsEntry after writing, and the overrides carry the value through a settings
 * dictionary as decimal text.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences.Base;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Preferences;

public sealed class ReportsAndDiagramPreferences : PreferencesBase
{
    public static int Reports_SelectedReport
    {
        // No range check is made, so any int written is stored and read back unchanged.
        get => Xamarin.Essentials.Preferences.Get(nameof(Reports_SelectedReport), 0);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(Reports_SelectedReport), value);
            UpdateSettingsEntry();
        }
    }

    protected override void OnSaveKeys(IDictionary<string, string> dict)
    {
        dict[nameof(Reports_SelectedReport)] = Reports_SelectedReport.ToString();
    }

    protected override void OnParseKeys(IDictionary<string, string> dict)
    {
        Reports_SelectedReport = DictionaryEntryParser.Get(dict, nameof(Reports_SelectedReport), 0);
    }
}
