/*
 * Version 27 gives child rows whose Color or DarkColor is null or empty a default value for the
 * missing field only, then saves each changed child with its own Update.
 */
using System.Linq;

using SQLite;

using BabySleepTracker.Models.Dto.StatsSettings;
using BabySleepTracker.Infrastructure.Data.Migrations.Base;
using BabySleepTracker.Models.Db.StatsSettings;
using BabySleepTracker.Models.Db.Children;

namespace BabySleepTracker.Infrastructure.Data.Migrations
{
    public sealed class Version27Migration : SqliteMigrationBase
    {
        public override int DbVersion => (int)DbVersions.Version27;

        public override void Execute(SQLiteConnection db, int oldVersion, int newVersion)
        {
            // fill empty colors
            var emptyColor = db.Table<ChildItemDb>().ToArray().Where(x => string.IsNullOrEmpty(x.Color) || string.IsNullOrEmpty(x.DarkColor));
            foreach (var item in emptyColor)
            {
                if (string.IsNullOrEmpty(item.Color))
                    item.Color = "#F5F5F5";
                if (string.IsNullOrEmpty(item.DarkColor))
                    item.DarkColor = "#46406B";
                db.Update(item);
            }
        }
    }
}
