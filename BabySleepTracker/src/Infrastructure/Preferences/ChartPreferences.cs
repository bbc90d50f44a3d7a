/*
 * Keeps the chart's settings, one period count and thirteen on/off flags, in
 * Xamarin.Essentials.Preferences, each under the key produced by nameof of its own property. Every
 * setter writes the value and then calls UpdateSettingsEntry from PreferencesBase, so one change
 * to any setting both persists it and passes through the base class hook. OnSaveKeys copies all
 * fourteen current values into a string dictionary. OnParseKeys reads them back by assigning
 * through the same setters, so a restore writes to Preferences and calls UpdateSettingsEntry once
 * per key.
 */
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences.Base;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Preferences;

/// <summary>
/// Every property is static, so all callers share one set of values held in Preferences; the two
/// overrides are the only instance members, and instances carry no state of their own.
/// </summary>
public sealed class ChartPreferences : PreferencesBase
{
    /// <summary>
    /// Stored as an int that reads as 7 while the key has never been set; the getter reads
    /// Preferences on each access, so nothing is cached in this class.
    /// </summary>
    public static int LastSelectedPeriodForChart
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(LastSelectedPeriodForChart), 7);
        set
        {
            // The value is written before UpdateSettingsEntry runs, so any read of this property
            // made from that call already returns the new value.
            Xamarin.Essentials.Preferences.Set(nameof(LastSelectedPeriodForChart), value);
            UpdateSettingsEntry();
        }
    }

    /// <summary>
    /// Defaults to true, like every flag below, so on a fresh install all thirteen flags read as
    /// true.
    /// </summary>
    public static bool ShowColorIndicatorsForChart
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(ShowColorIndicatorsForChart), true);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(ShowColorIndicatorsForChart), value);
            UpdateSettingsEntry();
        }
    }

    /// <summary>
    /// The total, night, day and wake groups each have three flags (plain Visible, ForLastPeriod
    /// and Labels) that follow the same write-then-UpdateSettingsEntry pattern. The key is the
    /// property name, so renaming a property leaves any value stored under the old name unread.
    /// </summary>
    public static bool IsTotalSleepVisible
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(IsTotalSleepVisible), true);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(IsTotalSleepVisible), value);
            UpdateSettingsEntry();
        }
    }

    public static bool IsTotalSleepForLastPeriodVisible
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(IsTotalSleepForLastPeriodVisible), true);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(IsTotalSleepForLastPeriodVisible), value);
            UpdateSettingsEntry();
        }
    }

    public static bool IsTotalSleepLabelsVisible
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(IsTotalSleepLabelsVisible), true);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(IsTotalSleepLabelsVisible), value);
            UpdateSettingsEntry();
        }
    }

    public static bool IsNightSleepVisible
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(IsNightSleepVisible), true);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(IsNightSleepVisible), value);
            UpdateSettingsEntry();
        }
    }

    public static bool IsNightSleepLabelsVisible
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(IsNightSleepLabelsVisible), true);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(IsNightSleepLabelsVisible), value);
            UpdateSettingsEntry();
        }
    }

    public static bool IsNightSleepForLastPeriodVisible
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(IsNightSleepForLastPeriodVisible), true);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(IsNightSleepForLastPeriodVisible), value);
            UpdateSettingsEntry();
        }
    }

    public static bool IsDaySleepVisible
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(IsDaySleepVisible), true);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(IsDaySleepVisible), value);
            UpdateSettingsEntry();
        }
    }

    public static bool IsDaySleepForLastPeriodVisible
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(IsDaySleepForLastPeriodVisible), true);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(IsDaySleepForLastPeriodVisible), value);
            UpdateSettingsEntry();
        }
    }

    public static bool IsDaySleepLabelsVisible
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(IsDaySleepLabelsVisible), true);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(IsDaySleepLabelsVisible), value);
            UpdateSettingsEntry();
        }
    }

    public static bool IsWakeVisible
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(IsWakeVisible), true);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(IsWakeVisible), value);
            UpdateSettingsEntry();
        }
    }

    public static bool IsWakeForLastPeriodVisible
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(IsWakeForLastPeriodVisible), true);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(IsWakeForLastPeriodVisible), value);
            UpdateSettingsEntry();
        }
    }

    public static bool IsWakeLabelsVisible
    {
        get => Xamarin.Essentials.Preferences.Get(nameof(IsWakeLabelsVisible), true);
        set
        {
            Xamarin.Essentials.Preferences.Set(nameof(IsWakeLabelsVisible), value);
            UpdateSettingsEntry();
        }
    }

    protected override void OnSaveKeys(IDictionary<string, string> dict)
    {
        // bool.ToString writes "True" or "False" and the int is written as decimal text, so every
        // entry is a string whatever its type. Indexer assignment replaces an existing key instead
        // of throwing on a duplicate.
        dict[nameof(LastSelectedPeriodForChart)] = LastSelectedPeriodForChart.ToString();
        dict[nameof(ShowColorIndicatorsForChart)] = ShowColorIndicatorsForChart.ToString();
        dict[nameof(IsTotalSleepVisible)] = IsTotalSleepVisible.ToString();
        dict[nameof(IsTotalSleepForLastPeriodVisible)] = IsTotalSleepForLastPeriodVisible.ToString();
        dict[nameof(IsTotalSleepLabelsVisible)] = IsTotalSleepLabelsVisible.ToString();
        dict[nameof(IsNightSleepVisible)] = IsNightSleepVisible.ToString();
        dict[nameof(IsNightSleepLabelsVisible)] = IsNightSleepLabelsVisible.ToString();
        dict[nameof(IsNightSleepForLastPeriodVisible)] = IsNightSleepForLastPeriodVisible.ToString();
        dict[nameof(IsDaySleepVisible)] = IsDaySleepVisible.ToString();
        dict[nameof(IsDaySleepForLastPeriodVisible)] = IsDaySleepForLastPeriodVisible.ToString();
        dict[nameof(IsDaySleepLabelsVisible)] = IsDaySleepLabelsVisible.ToString();
        dict[nameof(IsWakeVisible)] = IsWakeVisible.ToString();
        dict[nameof(IsWakeForLastPeriodVisible)] = IsWakeForLastPeriodVisible.ToString();
        dict[nameof(IsWakeLabelsVisible)] = IsWakeLabelsVisible.ToString();
    }

    protected override void OnParseKeys(IDictionary<string, string> dict)
    {
        // Each assignment goes through the public setter, so it writes to Preferences and calls
        // UpdateSettingsEntry; a full restore makes fourteen such calls. The defaults passed here,
        // 7 and true, are the same as the getters' defaults.
        LastSelectedPeriodForChart = DictionaryEntryParser.Get(dict, nameof(LastSelectedPeriodForChart), 7);
        ShowColorIndicatorsForChart = DictionaryEntryParser.Get(dict, nameof(ShowColorIndicatorsForChart), true);
        IsTotalSleepVisible = DictionaryEntryParser.Get(dict, nameof(IsTotalSleepVisible), true);
        IsTotalSleepForLastPeriodVisible = DictionaryEntryParser.Get(dict, nameof(IsTotalSleepForLastPeriodVisible), true);
        IsTotalSleepLabelsVisible = DictionaryEntryParser.Get(dict, nameof(IsTotalSleepLabelsVisible), true);
        IsNightSleepVisible = DictionaryEntryParser.Get(dict, nameof(IsNightSleepVisible), true);
        IsNightSleepLabelsVisible = DictionaryEntryParser.Get(dict, nameof(IsNightSleepLabelsVisible), true);
        IsNightSleepForLastPeriodVisible = DictionaryEntryParser.Get(dict, nameof(IsNightSleepForLastPeriodVisible), true);
        IsDaySleepVisible = DictionaryEntryParser.Get(dict, nameof(IsDaySleepVisible), true);
        IsDaySleepForLastPeriodVisible = DictionaryEntryParser.Get(dict, nameof(IsDaySleepForLastPeriodVisible), true);
        IsDaySleepLabelsVisible = DictionaryEntryParser.Get(dict, nameof(IsDaySleepLabelsVisible), true);
        IsWakeVisible = DictionaryEntryParser.Get(dict, nameof(IsWakeVisible), true);
        IsWakeForLastPeriodVisible = DictionaryEntryParser.Get(dict, nameof(IsWakeForLastPeriodVisible), true);
        IsWakeLabelsVisible = DictionaryEntryParser.Get(dict, nameof(IsWakeLabelsVisible), true);
    }
}
