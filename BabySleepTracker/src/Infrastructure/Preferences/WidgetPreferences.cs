/*
 * Keeps widget and notification settings in platform preferences. Only WidgetSleepStats and the
 * two string category ids go into the JSON map and queue the settings key when set. The other
 * properties are stored in preferences only and mark nothing for sync: the hello flags, the
 * notification ids, the enabled flags, the battery flag and the two obsolete integer ids.
 */
using BabySleepTracker.Infrastructure.Preferences.Base;
using BabySleepTracker.Infrastructure.Helpers;
using System;
using System.Collections.Generic;

namespace BabySleepTracker.Infrastructure.Preferences;

using Preferences = Xamarin.Essentials.Preferences;

public sealed class WidgetPreferences : PreferencesBase
{
    /// <summary>
    /// This is a plain getter and setter with no UpdateSettingsEntry call, so writing it queues
    /// nothing and the value is not in the JSON map.
    /// </summary>
    public static bool IsCustomNotificationHelloFired
    {
        get => Preferences.Get(nameof(IsCustomNotificationHelloFired), false);
        set => Preferences.Set(nameof(IsCustomNotificationHelloFired), value);
    }

    public static bool IsCustomNotificationEnabled
    {
        get => Preferences.Get(nameof(IsCustomNotificationEnabled), false);
        set => Preferences.Set(nameof(IsCustomNotificationEnabled), value);
    }

    public static bool Widget_IsEventsNotificationEnabled
    {
        get => Preferences.Get(nameof(Widget_IsEventsNotificationEnabled), false);
        set => Preferences.Set(nameof(Widget_IsEventsNotificationEnabled), value);
    }

    public static bool Widget_IsEventsNotificationHelloFired
    {
        get => Preferences.Get(nameof(Widget_IsEventsNotificationHelloFired), false);
        set => Preferences.Set(nameof(Widget_IsEventsNotificationHelloFired), value);
    }

    /// <summary>
    /// Holds an id as a string, empty when none is stored, and it is not exported.
    /// </summary>
    public static string SleepNotificationId
    {
        get => Preferences.Get(nameof(SleepNotificationId), string.Empty);
        set => Preferences.Set(nameof(SleepNotificationId), value);
    }

    public static string Widget_EventsNotificationId
    {
        get => Preferences.Get(nameof(Widget_EventsNotificationId), string.Empty);
        set => Preferences.Set(nameof(Widget_EventsNotificationId), value);
    }

    protected override void OnSaveKeys(IDictionary<string, string> dict)
    {
        // WidgetSleepStats is already a string, and ToString on the two id strings returns the
        // same text.
        dict[nameof(WidgetSleepStats)] = WidgetSleepStats;
        dict[nameof(WidgetCategoryIdForActionNew)] = WidgetCategoryIdForActionNew.ToString();
        dict[nameof(WidgetCategoryIdForAction2New)] = WidgetCategoryIdForAction2New.ToString();
    }

    protected override void OnParseKeys(IDictionary<string, string> dict)
    {
        // The import defaults are the stats key for sleep stats and empty strings for both
        // category ids.
        WidgetSleepStats = dict.Get(nameof(WidgetSleepStats), "ss_sleep_and_wake_duration");
        WidgetCategoryIdForActionNew = dict.Get(nameof(WidgetCategoryIdForActionNew), "");
        WidgetCategoryIdForAction2New = dict.Get(nameof(WidgetCategoryIdForAction2New), "");
    }

    public static string WidgetSleepStats
    {
        // The default stats key must match the import default, so a block without this key
        // restores the default choice.
        get => Preferences.Get(nameof(WidgetSleepStats), "ss_sleep_and_wake_duration");
        set
        {
            Preferences.Set(nameof(WidgetSleepStats), value);
            UpdateSettingsEntry();
        }
    }

    public static bool IsWidgetCategoryIdForActionHelloFired
    {
        get => Preferences.Get(nameof(IsWidgetCategoryIdForActionHelloFired), false);
        set => Preferences.Set(nameof(IsWidgetCategoryIdForActionHelloFired), value);
    }

    /// <summary>
    /// The obsolete integer id can still be read, but it is neither exported nor imported, and its
    /// setter queues nothing.
    /// </summary>
    [Obsolete]
    public static int WidgetCategoryIdForAction
    {
        get => Preferences.Get(nameof(WidgetCategoryIdForAction), 0);
        set => Preferences.Set(nameof(WidgetCategoryIdForAction), value);
    }

    /// <summary>
    /// The exported string form of the category id, which is empty when nothing is stored.
    /// </summary>
    public static string WidgetCategoryIdForActionNew
    {
        get => Preferences.Get(nameof(WidgetCategoryIdForActionNew), "");
        set
        {
            Preferences.Set(nameof(WidgetCategoryIdForActionNew), value);
            UpdateSettingsEntry();
        }
    }

    [Obsolete]
    public static int WidgetCategoryIdForAction2
    {
        get => Preferences.Get(nameof(WidgetCategoryIdForAction2), 0);
        set => Preferences.Set(nameof(WidgetCategoryIdForAction2), value);
    }

    /// <summary>
    /// Works like WidgetCategoryIdForActionNew for the second id, with the same empty default and
    /// the same settings marking.
    /// </summary>
    public static string WidgetCategoryIdForAction2New
    {
        get => Preferences.Get(nameof(WidgetCategoryIdForAction2New), "");
        set
        {
            Preferences.Set(nameof(WidgetCategoryIdForAction2New), value);
            UpdateSettingsEntry();
        }
    }
    
    /// <summary>
    /// Like the other flags without UpdateSettingsEntry, this one is kept only in preferences and
    /// is not exported.
    /// </summary>
    public static bool Widget_IsBatteryConfirmationFired
    {
        get => Preferences.Get(nameof(Widget_IsBatteryConfirmationFired), false);
        set => Preferences.Set(nameof(Widget_IsBatteryConfirmationFired), value);
    }
}
