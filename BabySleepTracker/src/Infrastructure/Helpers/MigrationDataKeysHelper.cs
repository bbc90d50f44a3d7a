/*
 * Keeps the migration keys as one Separator-joined string in BackupPreferences.KeysForMigration;
 * each method splits that string into a list, works on it and joins it back when it changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Preferences;
using Xamarin.Forms;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class MigrationDataKeysHelper
    {
        public static void AddKey(string key)
        {
            var allKeysList = BackupPreferences.KeysForMigration.Split(OtherConstant.Separator, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Drops the OtherConstant.NoData entry so it never sits beside real keys; this removal
            // is saved only when a new key is also added.
            if (allKeysList.Contains(OtherConstant.NoData)) allKeysList.Remove(OtherConstant.NoData);

            // A key that is already present leaves the stored string unchanged.
            if (!allKeysList.Contains(key))
            {
                allKeysList.Add(key);
                BackupPreferences.KeysForMigration = string.Join(OtherConstant.Separator, allKeysList);
            }
        }

        public static List<string> GetKeys()
        {
            // Empty segments are skipped, so a cleared value gives an empty list, and Distinct
            // drops repeated entries already in the stored string.
            return BackupPreferences.KeysForMigration.Split(OtherConstant.Separator, StringSplitOptions.RemoveEmptyEntries).Distinct().ToList();
        }

        public static void Clear()
        {
            BackupPreferences.KeysForMigration = string.Empty;
        }
    }
}
