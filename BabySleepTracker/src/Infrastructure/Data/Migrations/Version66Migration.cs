/*
 * Registers migration data keys through MigrationDataKeysHelper. It adds the same eleven table
 * names that version 65 passes to SyncKeysHelper, then one key per month from the earliest to the
 * latest sleep, and likewise for events. Besides the first and last sleep and event, no rows are
 * read and none are changed.
 */
using System;
using System.Linq;
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Models.Db.DataSync;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Db.Sleeps;
using SQLite;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version66Migration : SqliteMigrationBase
    {
        public override int DbVersion => 66;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            MigrationDataKeysHelper.AddKey("children");
            MigrationDataKeysHelper.AddKey("planning_sleeps");
            MigrationDataKeysHelper.AddKey("places");
            MigrationDataKeysHelper.AddKey("tags");
            MigrationDataKeysHelper.AddKey("event_categories");
            MigrationDataKeysHelper.AddKey("day_notes");
            MigrationDataKeysHelper.AddKey("norms");
            MigrationDataKeysHelper.AddKey("sleep_stats");
            MigrationDataKeysHelper.AddKey("event_stats");
            MigrationDataKeysHelper.AddKey("review_stats");
            MigrationDataKeysHelper.AddKey("settings");

            // добавить все ключи - для месяцев сна и месяцев событий
            var firstSleep = db.Table<SleepItemDb>().OrderBy(x => x.StartTime).FirstOrDefault();
            var lastSleep = db.Table<SleepItemDb>().OrderByDescending(x => x.StartTime).FirstOrDefault();
            // Sorting ascending and then descending by StartTime picks the earliest and latest
            // sleep. Both are null only when there are no sleeps, and then no month keys are
            // added.
            if (firstSleep != null && lastSleep != null)
            {
                // current is pinned to day 1 so that successive AddMonths calls never clamp to a
                // shorter month's last day.
                var current = new DateTime(firstSleep.StartTime.Year, firstSleep.StartTime.Month, 1);
                while (DateHelper.IsLessOrEqualsByYearAndMonth(current, lastSleep.StartTime))
                {
                    MigrationDataKeysHelper.AddKey(DataSyncKeys.GetSleepsKey(current));
                    current = current.AddMonths(1);
                }
            }

            // Events repeat the walk over StartDate with GetEventsKey, so a month with events but
            // no sleeps still gets an events key.
            var firstEvent = db.Table<SleepFoodDb>().OrderBy(x => x.StartDate).FirstOrDefault();
            var lastEvent = db.Table<SleepFoodDb>().OrderByDescending(x => x.StartDate).FirstOrDefault();
            if (firstEvent != null && lastEvent != null)
            {
                var current = new DateTime(firstEvent.StartDate.Year, firstEvent.StartDate.Month, 1);
                while (DateHelper.IsLessOrEqualsByYearAndMonth(current, lastEvent.StartDate))
                {
                    MigrationDataKeysHelper.AddKey(DataSyncKeys.GetEventsKey(current));
                    current = current.AddMonths(1);
                }
            }
        }
    }
}
