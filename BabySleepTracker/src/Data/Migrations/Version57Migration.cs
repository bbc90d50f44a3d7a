/*
 * Assigns a fixed light and dark color pair to each sleep tag by its Type, then writes all tags
 * back in one transaction.
 */
using System.Linq;
using BabySleepTracker.Data.Models.Db.Sleeps;
using BabySleepTracker.Data.Repositories.Base;
using SQLite;
using BabySleepTracker.Data.Infrastructure.Services;

namespace BabySleepTracker.Data.Migrations
{
    public sealed class Version57Migration : SqliteMigrationBase
    {
        public override int DbVersion => 57;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            LogService.Current.Info("Migration 56");
            var tags = db.Table<SleepTagDb>().ToArray();
            foreach (var tag in tags)
            {
                // Only types 0, 1 and 2 get colors; tags of any other type keep their values but
                // are still passed to UpdateAll.
                if (tag.Type == 0)
                {
                    // The same three pairs reappear for day statuses in Version58Migration.
                    tag.Color = "#E36109";
                    tag.ColorDark = "#FFAD74";
                }
                else if (tag.Type == 1)
                {
                    tag.Color = "#21863B";
                    tag.ColorDark = "#93F0A9";
                }
                else if (tag.Type == 2)
                {
                    tag.Color = "#CC2234";
                    tag.ColorDark = "#FF808E";
                }
            }

            db.UpdateAll(tags, true);
        }
    }
}
