/*
 * Brings the statistics settings tables to version 68. Each row's TypeNew is computed from its
 * Type through StatsConverter, every row is written back, and the three matching sync keys are
 * registered. The sleep-stats widget preference, a separator-joined list of integer types, is
 * rewritten the same way into a list of converted strings.
 */
using System;
using System.Collections.Generic;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Preferences;
using BabySleepTracker.Infrastructure.Rest.Infrastructure.Converters;
using BabySleepTracker.Models.Db.StatsSettings;
using SQLite;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version68Migration : SqliteMigrationBase
    {
        public override int DbVersion => 68;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            var sleepStats = db.Table<SleepListSettingsDb>().ToArray();
            foreach (var sleepStat in sleepStats)
            {
                sleepStat.TypeNew = StatsConverter.SleepListStatsConvert(sleepStat.Type);
            }

            db.UpdateAll(sleepStats);

            var reviewStats = db.Table<ShortReviewSettingsDb>().ToArray();
            foreach (var reviewStat in reviewStats)
            {
                reviewStat.TypeNew = StatsConverter.ShortReviewStatsConvert(reviewStat.Type);
            }

            db.UpdateAll(reviewStats);

            var eventStats = db.Table<EventListSettingsDb>().ToArray();
            foreach (var eventStat in eventStats)
            {
                eventStat.TypeNew = StatsConverter.EventStatsConvert(eventStat.Type);
            }

            db.UpdateAll(eventStats);

            SyncKeysHelper.AddKey("sleep_stats");
            SyncKeysHelper.AddKey("review_stats");
            SyncKeysHelper.AddKey("event_stats");

            // A null or empty preference is left exactly as it is.
            if (!string.IsNullOrEmpty(WidgetPreferences.WidgetSleepStats))
            {
                var newList = new List<string>();

                var array = WidgetPreferences.WidgetSleepStats.Split(OtherConstant.Separator, StringSplitOptions.RemoveEmptyEntries);
                foreach (var id in array)
                {
                    // Entries that are not integers, or that convert to null or empty, are
                    // dropped; if none are left, the preference becomes an empty string. For
                    // example, from entries 2, x and 5, where only 2 converts to a non-empty
                    // value, just that value remains.
                    if (int.TryParse(id, out var type))
                    {
                        var newString = StatsConverter.SleepListStatsConvert(type);
                        if (!string.IsNullOrEmpty(newString))
                        {
                            newList.Add(newString);
                        }
                    }
                }

                WidgetPreferences.WidgetSleepStats = string.Join(OtherConstant.Separator, newList);
            }
        }
    }
}
