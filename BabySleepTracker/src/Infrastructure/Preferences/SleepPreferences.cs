/*
 * Keeps sleep list display settings in platform preferences, and each setter queues the shared
 * settings key. OnSaveKeys and OnParseKeys carry all five through the JSON map. The numbering type
 * is stored as its integer value, and ShowStatsAsTiles is read from a prefixed key with a fallback
 * to an unprefixed one.
 */
using BabySleepTracker.Infrastructure.Preferences.Base;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Enums;
using System.Collections.Generic;

namespace BabySleepTracker.Infrastructure.Preferences;

using Preferences = Xamarin.Essentials.Preferences;

public sealed class SleepPreferences : PreferencesBase
{
    protected override void OnSaveKeys(IDictionary<string, string> dict)
    {
        dict[nameof(ShowStatsAsTiles)] = ShowStatsAsTiles.ToString();
        // The enum is exported as its int, so it round-trips through the same cast the getter
        // uses.
        dict[nameof(SleepNumberingType)] = ((int)SleepNumberingType).ToString();
        dict[nameof(ShowLastSleepForYesterday)] = ShowLastSleepForYesterday.ToString();
        dict[nameof(ShowDayBorder)] = ShowDayBorder.ToString();
        dict[nameof(SleepList_ShowFirstWakeForTomorrow)] = SleepList_ShowFirstWakeForTomorrow.ToString();
    }

    protected override void OnParseKeys(IDictionary<string, string> dict)
    {
        ShowStatsAsTiles = dict.Get(nameof(ShowStatsAsTiles), false);
        SleepNumberingType = (SleepNumberingTypeEnum)dict.Get(nameof(SleepNumberingType), (int)SleepNumberingTypeEnum.EndToEnd);
        ShowLastSleepForYesterday = dict.Get(nameof(ShowLastSleepForYesterday), true);
        // The import default here matches the getter default of true; a block without
        // this key keeps the border on.
        ShowDayBorder = dict.Get(nameof(ShowDayBorder), true);
        SleepList_ShowFirstWakeForTomorrow = dict.Get(nameof(SleepList_ShowFirstWakeForTomorrow), true);
    }

    public static bool ShowStatsAsTiles
    {
        // The prefixed key comes first; when it is absent, the unprefixed key is read, and then
        // false. For example, an unprefixed true with no prefixed value reads as true, and once
        // the setter stores false under the prefixed key it reads as false.
        get => Preferences.Get("SleepList_" + nameof(ShowStatsAsTiles), Preferences.Get(nameof(ShowStatsAsTiles), false));
        set
        {
            // Only the prefixed key is written, so the unprefixed one is never updated here.
            Preferences.Set("SleepList_" + nameof(ShowStatsAsTiles), value);
            UpdateSettingsEntry();
        }
    }

    public static SleepNumberingTypeEnum SleepNumberingType
    {
        get => (SleepNumberingTypeEnum)Preferences.Get(nameof(SleepNumberingType), (int)SleepNumberingTypeEnum.EndToEnd);
        set
        {
            // Stored as an int and cast back by the getter, with EndToEnd as the default when
            // nothing is stored.
            Preferences.Set(nameof(SleepNumberingType), (int)value);
            UpdateSettingsEntry();
        }
    }

    public static bool ShowLastSleepForYesterday
    {
        get => Preferences.Get(nameof(ShowLastSleepForYesterday), true);
        set
        {
            Preferences.Set(nameof(ShowLastSleepForYesterday), value);
            UpdateSettingsEntry();
        }
    }

    public static bool ShowDayBorder
    {
        // The getter default of true matches the import default in OnParseKeys.
        get => Preferences.Get(nameof(ShowDayBorder), true);
        set
        {
            Preferences.Set(nameof(ShowDayBorder), value);
            UpdateSettingsEntry();
        }
    }

    public static bool SleepList_ShowFirstWakeForTomorrow
    {
        get => Preferences.Get(nameof(SleepList_ShowFirstWakeForTomorrow), true);
        set
        {
            Preferences.Set(nameof(SleepList_ShowFirstWakeForTomorrow), value);
            UpdateSettingsEntry();
        }
    }
}
