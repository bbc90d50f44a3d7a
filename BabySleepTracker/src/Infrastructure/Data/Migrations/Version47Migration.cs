/*
 * Folds sleep-to-tag relation rows into a separator-joined tag string stored on each sleep, then
 * empties the relation table.
 */
using System.Linq;
using BabySleepTracker.Infrastructure.Const;
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using BabySleepTracker.Models.Db.Sleeps;
using SQLite;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version47Migration : SqliteMigrationBase
    {
        public override int DbVersion => 47;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            var allRelation = db.Table<SleepToSleepTagRelationDb>().ToArray();

            var group = allRelation.GroupBy(x => x.SleepId).ToArray();

            foreach (var grp in group)
            {
                var sleep = db.Find<SleepItemDb>(grp.Key);
                if (sleep != null)
                {
                    // Tag ids are joined in relation-row order and overwrite any existing Tags
                    // value; sleep 5 with relations to tags 2 and 7 gets "2", the separator, then
                    // "7".
                    var newStringTags = string.Join(OtherConstant.Separator, grp.Select(x => x.TagId));
                    sleep.Tags = newStringTags;
                    db.Update(sleep);
                }
            }

            // Runs for all relations, so rows pointing at a sleep that Find did not return are
            // dropped without being copied anywhere.
            db.DeleteAll<SleepToSleepTagRelationDb>();
        }
    }
}
