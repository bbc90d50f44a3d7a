/*
 * Re-enables the sleep and event list settings when every row in a table is disabled, so no list
 * is left with nothing switched on. A table with at least one enabled row is left as it is.
 */
using System.Linq;
using SQLite;
using BabySleepTracker.Data.Models.Db.StatsSettings;
using BabySleepTracker.Data.Repositories.Base;

namespace BabySleepTracker.Data.Migrations
{
    public sealed class Version45Migration : SqliteMigrationBase
    {
        public override int DbVersion => 46;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            var sleepSettings = db.Table<SleepListSettingsDb>().ToArray();
            // All is true for an empty table, so the loop does nothing and UpdateAll receives no
            // rows. Example: flags false, false become true, true, while true, false stay
            // unchanged.
            var allSleepSettingsAreDisabled = sleepSettings.All(x => !x.IsEnabled);
            if (allSleepSettingsAreDisabled)
            {
                foreach (var setting in sleepSettings)
                {
                    setting.IsEnabled = true;
                }
                db.UpdateAll(sleepSettings);
            }
            
            var eventSettings = db.Table<EventListSettingsDb>().ToArray();
            var allEventSettingsAreDisabled = eventSettings.All(x => !x.IsEnabled);
            if (allEventSettingsAreDisabled)
            {
                foreach (var setting in eventSettings)
                {
                    setting.IsEnabled = true;
                }
                db.UpdateAll(eventSettings);
            }
        }
    }
}
