/*
 * Holds the default sleep place setting in platform preferences. Only the string
 * DefaultSleepPlaceNew, which defaults to "last", is exported and imported. The obsolete integer
 * DefaultSleepPlace is left out of the JSON map, although its setter still queues the settings
 * key.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Preferences.Base;
using BabySleepTracker.Infrastructure.Helpers;

namespace BabySleepTracker.Infrastructure.Preferences;

using Preferences = Xamarin.Essentials.Preferences;

public sealed class SleepPlacesPreferences : PreferencesBase
{
    [Obsolete]
    public static int DefaultSleepPlace
    {
        get => Preferences.Get(nameof(DefaultSleepPlace), 0);
        set
        {
            Preferences.Set(nameof(DefaultSleepPlace), value);
            UpdateSettingsEntry();
        }
    }

    public static string DefaultSleepPlaceNew
    {
        get => Preferences.Get(nameof(DefaultSleepPlaceNew), "last");
        set
        {
            Preferences.Set(nameof(DefaultSleepPlaceNew), value);
            UpdateSettingsEntry();
        }
    }

    protected override void OnSaveKeys(IDictionary<string, string> dict)
    {
        dict[nameof(DefaultSleepPlaceNew)] = DefaultSleepPlaceNew;
    }

    protected override void OnParseKeys(IDictionary<string, string> dict)
    {
        // An import without this key sets the value back to "last".
        DefaultSleepPlaceNew = dict.Get(nameof(DefaultSleepPlaceNew), "last");
    }
}
