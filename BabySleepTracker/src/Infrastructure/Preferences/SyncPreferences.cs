/*
 * Keeps sync state and options directly in platform preferences under their property names. Unlike
 * the PreferencesBase classes, this static class has no JSON export, and its setters do not queue
 * the settings key. Changing these values therefore does not by itself mark settings for sync or
 * migration.
 */
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Models.Enums;

namespace BabySleepTracker.Infrastructure.Preferences;

using Preferences = Xamarin.Essentials.Preferences;

public static class SyncPreferences
{
    public static string Sync_KeysForSync
    {
        // Defaults to OtherConstant.NoData when nothing is stored, not to an empty string.
        get => Preferences.Get(nameof(Sync_KeysForSync), OtherConstant.NoData);
        set => Preferences.Set(nameof(Sync_KeysForSync), value);
    }

    public static string Sync_LastUpdate
    {
        get => Preferences.Get(nameof(Sync_LastUpdate), "");
        set => Preferences.Set(nameof(Sync_LastUpdate), value);
    }

    public static bool Sync_IsFirstSyncFired
    {
        get => Preferences.Get(nameof(Sync_IsFirstSyncFired), false);
        set => Preferences.Set(nameof(Sync_IsFirstSyncFired), value);
    }

    public static SyncAutomationTypeEnum Sync_SyncAutomation
    {
        // Stored as an int, so with nothing stored it reads as (SyncAutomationTypeEnum)0.
        get => (SyncAutomationTypeEnum)Preferences.Get(nameof(Sync_SyncAutomation), 0);
        set => Preferences.Set(nameof(Sync_SyncAutomation), (int)value);
    }

    public static bool Sync_SyncOnStartAllowed
    {
        get => Preferences.Get(nameof(Sync_SyncOnStartAllowed), false);
        set => Preferences.Set(nameof(Sync_SyncOnStartAllowed), value);
    }

    public static bool Sync_SyncOnMinimizeAllowed
    {
        get => Preferences.Get(nameof(Sync_SyncOnMinimizeAllowed), false);
        set => Preferences.Set(nameof(Sync_SyncOnMinimizeAllowed), value);
    }

    public static bool Sync_SyncInBackgroundAllowed
    {
        // This is the only flag in the class that defaults to true.
        get => Preferences.Get(nameof(Sync_SyncInBackgroundAllowed), true);
        set => Preferences.Set(nameof(Sync_SyncInBackgroundAllowed), value);
    }

    public static bool Sync_IsAutoSyncConfirmationFired
    {
        get => Preferences.Get(nameof(Sync_IsAutoSyncConfirmationFired), false);
        set => Preferences.Set(nameof(Sync_IsAutoSyncConfirmationFired), value);
    }
}
