/*
 * Re-enables every sleep-list and event-list settings row when all rows of that table are
 * disabled. The two tables are checked and updated independently, so one table's state never
 * affects the other.
 */
using System.Linq;
using SQLite;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using BabySleepTracker.Models.Db.StatsSettings;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version45Migration : SqliteMigrationBase
    {
        public override int DbVersion => 46;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            // All is true on an empty table too; then the array below is empty and UpdateAll
            // writes nothing. If even one row is enabled, the table is left untouched.
            if (db.Table<SleepListSettingsDb>().All(x => !x.IsEnabled))
            {
                var settings = db.Table<SleepListSettingsDb>().ToArray();
                foreach (var setting in settings)
                {
                    setting.IsEnabled = true;
                }

                db.UpdateAll(settings);
            }


            if (db.Table<EventListSettingsDb>().All(x => !x.IsEnabled))
            {
                var settings = db.Table<EventListSettingsDb>().ToArray();
                foreach (var setting in settings)
                {
                    setting.IsEnabled = true;
                }

                db.UpdateAll(settings);
            }
        }
    }
}
