/*
 * Keeps four statistics-list view settings in platform preferences under their property names.
 * Each setter stores the value and then queues the shared settings key for sync. OnSaveKeys
 * exports all four as strings, and OnParseKeys reads them back with the same defaults the getters
 * use, so a missing key resets that setting to its default.
 */
using BabySleepTracker.Infrastructure.Preferences.Base;
using BabySleepTracker.Infrastructure.Helpers;
using System.Collections.Generic;

namespace BabySleepTracker.Infrastructure.Preferences;

using Preferences = Xamarin.Essentials.Preferences;

public sealed class ShortReviewPreferences : PreferencesBase
{
    public static int StatsList_LastPeriodInDays
    {
        // Reads as 6 when nothing is stored, and the same 6 is the import default.
        get => Preferences.Get(nameof(StatsList_LastPeriodInDays), 6);
        set
        {
            Preferences.Set(nameof(StatsList_LastPeriodInDays), value);
            UpdateSettingsEntry();
        }
    }

    public static bool StatsList_BarMode
    {
        get => Preferences.Get(nameof(StatsList_BarMode), false);
        set
        {
            Preferences.Set(nameof(StatsList_BarMode), value);
            UpdateSettingsEntry();
        }
    }

    public static bool StatsList_CompareBlockVisible
    {
        get => Preferences.Get(nameof(StatsList_CompareBlockVisible), true);
        set
        {
            Preferences.Set(nameof(StatsList_CompareBlockVisible), value);
            UpdateSettingsEntry();
        }
    }

    public static bool StatsList_MinMaxBlockVisible
    {
        get => Preferences.Get(nameof(StatsList_MinMaxBlockVisible), true);
        set
        {
            Preferences.Set(nameof(StatsList_MinMaxBlockVisible), value);
            UpdateSettingsEntry();
        }
    }

    protected override void OnSaveKeys(IDictionary<string, string> dict)
    {
        // Numbers and bools are written with ToString, so a true flag is exported as "True".
        dict[nameof(StatsList_LastPeriodInDays)] = StatsList_LastPeriodInDays.ToString();
        dict[nameof(StatsList_BarMode)] = StatsList_BarMode.ToString();
        dict[nameof(StatsList_CompareBlockVisible)] = StatsList_CompareBlockVisible.ToString();
        dict[nameof(StatsList_MinMaxBlockVisible)] = StatsList_MinMaxBlockVisible.ToString();
    }

    protected override void OnParseKeys(IDictionary<string, string> dict)
    {
        // Each assignment goes through the setter, but FromJson has marking turned off while this
        // runs.
        StatsList_LastPeriodInDays = dict.Get(nameof(StatsList_LastPeriodInDays), 6);
        StatsList_BarMode = dict.Get(nameof(StatsList_BarMode), false);
        StatsList_CompareBlockVisible = dict.Get(nameof(StatsList_CompareBlockVisible), true);
        StatsList_MinMaxBlockVisible = dict.Get(nameof(StatsList_MinMaxBlockVisible), true);
    }
}
