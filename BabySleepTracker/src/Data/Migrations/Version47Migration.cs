/*
 * Moves sleep tags from the relation table into each sleep's Tags column, then empties the
 * relation table.
 */
using System.Linq;
using SQLite;
using BabySleepTracker.Data.Repositories.Base;
using BabySleepTracker.Data.Models.Db.Sleeps;

namespace BabySleepTracker.Data.Migrations
{
    public sealed class Version47Migration : SqliteMigrationBase
    {
        public override int DbVersion => 47;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            var groups = db.Table<SleepToSleepTagRelationDb>()
                .ToArray()
                .GroupBy(x => x.SleepId)
                .ToArray();

            foreach (var sleepTagGroup in groups)
            {
                var sleep = db.Find<SleepItemDb>(sleepTagGroup.Key);
                if (sleep != null)
                {
                    // Tag ids are joined in read order with Const.Separator and replace any
                    // existing Tags. For example, rows (5,1) and (5,3) give sleep 5 the ids 1 and
                    // 3 with one separator between them.
                    var tags = string.Join(Const.Separator, sleepTagGroup.Select(x => x.TagId));
                    sleep.Tags = tags;
                    db.Update(sleep, typeof(SleepItemDb));
                }
            }

            // This runs after the copy, so relations whose sleep no longer exists are discarded
            // here as well.
            db.DeleteAll<SleepToSleepTagRelationDb>();
        }
    }
}
