/*
 * Persists two automatic-backup values in Xamarin.Essentials Preferences, each under its own
 * property name as key: an on/off flag that reads false until set, and a last-backup timestamp
 * that reads DateTime.MinValue until one is stored.
 */
using System;
using Xamarin.Essentials;

namespace BabySleepTracker.Infrastructure.Settings
{
    using Preferences = Xamarin.Essentials.Preferences;

    public static class BackupSettings
    {
        public static bool BackupSettings_IsAutoBackupEnabled
        {
            get => Preferences.Get(nameof(BackupSettings_IsAutoBackupEnabled), false);
            set => Preferences.Set(nameof(BackupSettings_IsAutoBackupEnabled), value);
        }
        
        public static DateTime BackupSettings_LastAutoBackupDate
        {
            get => Preferences.Get(nameof(BackupSettings_LastAutoBackupDate), DateTime.MinValue);
            set => Preferences.Set(nameof(BackupSettings_LastAutoBackupDate), value);
        }
    }
}
