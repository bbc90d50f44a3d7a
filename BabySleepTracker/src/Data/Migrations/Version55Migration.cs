/*
 * Converts every stored sleep, event and planned-sleep time to UTC and records the device's
 * current UTC offset as a string beside each converted value. The offset is read and formatted
 * once, and the same string goes to every row in all three tables. Each table is read whole,
 * changed in memory and written back with one UpdateAll call, whose row count is logged.
 */
using System.Linq;
using SQLite;
using BabySleepTracker.Data.Models.Db.Events;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Infrastructure.Helpers;
using BabySleepTracker.Data.Infrastructure.Services;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Migrations
{
    public sealed class Version55Migration : SqliteMigrationBase
    {
        public override int DbVersion => 55;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            LogService.Current.Info("Migration 55");
            var currentOffset = NodaTimeHelper.GetCurrentTimeZoneOffset().timeSpanOffset;
            var currentOffsetString = TimeSpanHelper.ToString(currentOffset, false);
            
            ProcessSleeps(db, currentOffsetString);
            ProcessEvents(db, currentOffsetString);
            ProcessPlanningSleeps(db, currentOffsetString);
        }

        private static void ProcessSleeps(SQLiteConnection db, string currentOffsetString)
        {
            var sleeps = db.Table<SleepItemDb>().ToArray();
            foreach (var sleep in sleeps)
            {
                sleep.StartTime = TimeZoneHelper.DateToUtc(sleep.StartTime, null);
                sleep.StartOffset = currentOffsetString;

                // A null EndTime stays null and its EndOffset is not touched; only end times that
                // are present are converted.
                if (sleep.EndTime != null)
                {
                    sleep.EndTime = TimeZoneHelper.DateToUtc(sleep.EndTime.Value, null);
                    sleep.EndOffset = currentOffsetString;
                }
            }

            // The true argument runs all row updates in one transaction, so an exception partway
            // through rolls back this table's updates; the returned count is the number of rows
            // updated.
            var updatedCount = db.UpdateAll(sleeps, true);
            LogService.Current.Info($"Migration 55 result: {updatedCount} updated sleeps");
        }
        
        private static void ProcessEvents(SQLiteConnection db, string currentOffsetString)
        {
            // Events are read from SleepFoodDb and use StartDate and EndDate instead of StartTime
            // and EndTime.
            var events = db.Table<SleepFoodDb>().ToArray();
            foreach (var ev in events)
            {
                ev.StartDate = TimeZoneHelper.DateToUtc(ev.StartDate, null);
                ev.StartOffset = currentOffsetString;

                if (ev.EndDate != null)
                {
                    ev.EndDate = TimeZoneHelper.DateToUtc(ev.EndDate.Value, null);
                    ev.EndOffset = currentOffsetString;
                }
            }

            var updatedCount = db.UpdateAll(events, true);
            LogService.Current.Info($"Migration 55 result: {updatedCount} updated events");
        }
        
        private static void ProcessPlanningSleeps(SQLiteConnection db, string currentOffsetString)
        {
            // Planned sleeps have only a start, so there is no end-value branch.
            var planningSleeps = db.Table<PlanningSleepDb>().ToArray();
            foreach (var planningSleep in planningSleeps)
            {
                planningSleep.Start = TimeZoneHelper.DateToUtc(planningSleep.Start, null);
                planningSleep.StartOffset = currentOffsetString;
            }

            var updatedCount = db.UpdateAll(planningSleeps, true);
            LogService.Current.Info($"Migration 55 result: {updatedCount} updated planningSleeps");
        }
    }
}
