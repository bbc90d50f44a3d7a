/*
 * Keeps a queue of keys waiting for sync as one separator-joined string in SyncPreferences. Every
 * method splits that string again and drops empty entries, so the stored text is the only state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Preferences;

namespace BabySleepTracker.Infrastructure.Helpers
{
    public static class SyncKeysHelper
    {
        /// <summary>
        /// Appends without a duplicate check, after removing the NoData placeholder if present,
        /// then stamps Sync_LastUpdate with the current UTC time. Adding "b" to a stored "a" stores
        /// "a", the separator, then "b".
        /// </summary>
        public static void AddKey(string key)
        {
            var storedKeys = SyncPreferences.Sync_KeysForSync
                .Split(OtherConstant.Separator, StringSplitOptions.RemoveEmptyEntries)
                .ToList();

            if (storedKeys.Contains(OtherConstant.NoData))
            {
                storedKeys.Remove(OtherConstant.NoData);
            }

            storedKeys.Add(key);
            SyncPreferences.Sync_KeysForSync = string.Join(OtherConstant.Separator, storedKeys);

            SyncPreferences.Sync_LastUpdate = NodaTimeHelper.UtcNow.ToString(DateFormats.ddMMyyyy_HHmm);
        }

        public static string GetKeysCount()
        {
            var count = SyncPreferences.Sync_KeysForSync.Split(OtherConstant.Separator, StringSplitOptions.RemoveEmptyEntries).Length;
            // Duplicates are counted here but not in GetKeys; 150 entries show as "99+".
            return count > 99 ? "99+" : count.ToString();
        }

        public static IReadOnlyList<string> GetKeys()
        {
            // Distinct drops duplicates and keeps the order in which keys were first seen.
            return SyncPreferences.Sync_KeysForSync
                .Split(OtherConstant.Separator, StringSplitOptions.RemoveEmptyEntries)
                .Distinct()
                .ToArray();
        }

        /// <summary>
        /// Only the key list is emptied; Sync_LastUpdate keeps its last value.
        /// </summary>
        public static void Clear()
        {
            SyncPreferences.Sync_KeysForSync = string.Empty;
        }
    }
}
