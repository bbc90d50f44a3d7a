/*
 * Converts stored start and end times of sleeps, events and planned sleeps from local time to UTC
 * and records an offset string beside each converted value. Execute computes the offset once and
 * passes it to the three table passes, so every row gets the device's current offset whatever zone
 * it was recorded in. Each pass loads a whole table, rewrites it with UpdateAll and logs the count
 * returned.
 */
using System.Linq;
using SQLite;
using BabySleepTracker.Infrastructure.Helpers;
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using BabySleepTracker.Infrastructure.Services;
using BabySleepTracker.Models.Db.Events;
using BabySleepTracker.Models.Db.Sleeps;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version55Migration : SqliteMigrationBase
    {
        public override int DbVersion => 55;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            // Computed once, so all three tables receive an identical offset string.
            var currentOffsetString = TimeSpanHelper.TimeSpanToString(NodaTimeHelper.GetCurrentTimeZoneOffset());

            ProcessSleeps(db, currentOffsetString);

            ProcessEvents(db, currentOffsetString);

            ProcessPlanningSleeps(db, currentOffsetString);
        }

        private static void ProcessSleeps(ISQLiteConnection db, string currentOffsetString)
        {
            var sleeps = db.Table<SleepItemDb>().ToArray();
            foreach (var sleep in sleeps)
            {
                sleep.StartTime = TimeZoneHelper.FromLocalToUtc(sleep.StartTime);
                sleep.StartOffset = currentOffsetString;

                // Sleeps without an end time keep a null EndTime, and their EndOffset is left
                // unchanged.
                if (sleep.EndTime.HasValue)
                {
                    sleep.EndTime = TimeZoneHelper.FromLocalToUtc(sleep.EndTime.Value);
                    sleep.EndOffset = currentOffsetString;
                }
            }

            var updatedRowsCount = db.UpdateAll(sleeps);

            LogService.Current.Info($"Migration 55 result: {updatedRowsCount} updated sleeps");
        }

        private static void ProcessEvents(ISQLiteConnection db, string currentOffsetString)
        {
            var events = db.Table<SleepFoodDb>().ToArray();
            foreach (var sleepFoodDb in events)
            {
                sleepFoodDb.StartDate = TimeZoneHelper.FromLocalToUtc(sleepFoodDb.StartDate);
                sleepFoodDb.StartOffset = currentOffsetString;

                // Same rule as for sleeps: an event without EndDate keeps its EndOffset unchanged.
                if (sleepFoodDb.EndDate.HasValue)
                {
                    sleepFoodDb.EndDate = TimeZoneHelper.FromLocalToUtc(sleepFoodDb.EndDate.Value);
                    sleepFoodDb.EndOffset = currentOffsetString;
                }
            }

            var updatedRowsCount = db.UpdateAll(events);

            LogService.Current.Info($"Migration 55 result: {updatedRowsCount} updated events");
        }

        private static void ProcessPlanningSleeps(ISQLiteConnection db, string currentOffsetString)
        {
            // Planned sleeps only carry a start, so only Start and StartOffset change.
            var planningSleeps = db.Table<PlanningSleepDb>().ToArray();
            foreach (var planningSleep in planningSleeps)
            {
                planningSleep.Start = TimeZoneHelper.FromLocalToUtc(planningSleep.Start);
                planningSleep.StartOffset = currentOffsetString;
            }

            var updatedRowsCount = db.UpdateAll(planningSleeps);

            LogService.Current.Info($"Migration 55 result: {updatedRowsCount} updated planningSleeps");
        }
    }
}
