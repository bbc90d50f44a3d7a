/*
 * Keeps the time calculator's last selected index and three text inputs in device preferences, and
 * each setter marks settings as changed through the base class. OnSaveKeys turns the four values
 * into strings for ToJson. OnParseKeys writes them back during FromJson, which pauses that marking
 * until all four are set.
 */
using BabySleepTracker.Infrastructure.Preferences.Base;
using BabySleepTracker.Infrastructure.Helpers;
using System.Collections.Generic;

namespace BabySleepTracker.Infrastructure.Preferences;

using Preferences = Xamarin.Essentials.Preferences;

/// <summary>
/// Remembers the last inputs in the time calculator so they are restored on the next visit.
/// </summary>
public sealed class TimeCalcPreferences : PreferencesBase
{
    public static int LastSelected
    {
        get => Preferences.Get(nameof(LastSelected), 0);
        set
        {
            Preferences.Set(nameof(LastSelected), value);
            UpdateSettingsEntry();
        }
    }

    public static string LastPeriodInput
    {
        get => Preferences.Get(nameof(LastPeriodInput), string.Empty);
        set
        {
            Preferences.Set(nameof(LastPeriodInput), value);
            UpdateSettingsEntry();
        }
    }

    public static string LastDateAndTimeInput
    {
        get => Preferences.Get(nameof(LastDateAndTimeInput), string.Empty);
        set
        {
            Preferences.Set(nameof(LastDateAndTimeInput), value);
            UpdateSettingsEntry();
        }
    }

    public static string LastTimeCalcInput
    {
        get => Preferences.Get(nameof(LastTimeCalcInput), string.Empty);
        set
        {
            Preferences.Set(nameof(LastTimeCalcInput), value);
            UpdateSettingsEntry();
        }
    }

    protected override void OnSaveKeys(IDictionary<string, string> dict)
    {
        // The int is written with ToString, so a selection of 2 is exported as "2" and read back
        // through dict.Get with 0 as its default.
        dict[nameof(LastSelected)] = LastSelected.ToString();
        dict[nameof(LastPeriodInput)] = LastPeriodInput;
        dict[nameof(LastDateAndTimeInput)] = LastDateAndTimeInput;
        dict[nameof(LastTimeCalcInput)] = LastTimeCalcInput;
    }

    protected override void OnParseKeys(IDictionary<string, string> dict)
    {
        // Each setter here calls UpdateSettingsEntry, which does nothing while FromJson has
        // marking off, so these four assignments queue no key until FromJson marks settings once.
        LastSelected = dict.Get(nameof(LastSelected), 0);
        // An import default of null differs from the getter default of string.Empty, so a missing
        // key stores null.
        LastPeriodInput = dict.Get<string>(nameof(LastPeriodInput), null);
        LastDateAndTimeInput = dict.Get<string>(nameof(LastDateAndTimeInput), null);
        LastTimeCalcInput = dict.Get<string>(nameof(LastTimeCalcInput), null);
    }
}
